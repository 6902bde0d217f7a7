/*
 * Serializable HP embedded copier; its two overrides return a constant true for remote
 * registration and automatic serial numbering.
 */
using System;

namespace BrareTra.RALNOTEC.Embedded
{
    [Serializable]
    public class HPEmbeddedCopier : EmbeddedCopier
    {
        public override bool CanRemoteRegister
        {
            get
            {
                return true;
            }
        }

        public override bool AutoSerialNumber
        {
            get
            {
                return true;
            }
        }
    }
}

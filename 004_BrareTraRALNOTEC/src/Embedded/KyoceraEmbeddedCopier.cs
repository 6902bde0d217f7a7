/*
 * Serializable Kyocera copier type; it declares no members, so everything is inherited.
 */
using System;

namespace BrareTra.RALNOTEC.Embedded
{
    [Serializable]
    public class KyoceraEmbeddedCopier : EmbeddedCopier
    {

    }
}

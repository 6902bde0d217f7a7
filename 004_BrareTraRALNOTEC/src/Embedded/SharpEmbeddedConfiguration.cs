/*
 * Configuration that only overrides Type, reporting PACopierType.Sharp; everything else is
 * inherited.
 */
using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.Embedded
{
    public class SharpEmbeddedConfiguration : EmbeddedConfiguration
    {
        public override PACopierType Type { get { return PACopierType.Sharp; } }
    }
}

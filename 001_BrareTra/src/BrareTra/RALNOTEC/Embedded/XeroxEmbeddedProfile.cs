using System.Xml.Serialization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Embedded {
    /// <summary>
    /// Adds nothing to the base profile; the concrete type is what Create returns for Xerox
    /// copiers.
    /// </summary>
    public class XeroxEmbeddedProfile : EmbeddedProfile {
        public XeroxEmbeddedProfile() { }
    }
}

using System.Xml.Serialization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Embedded {
    /// <summary>
    /// The base profile with a Xerox configuration; the concrete type is what Create returns for
    /// Xerox copiers.
    /// </summary>
    public class XeroxEmbeddedProfile : EmbeddedProfile {
        public XeroxEmbeddedProfile() { Configuration = new XeroxEmbeddedConfiguration(); }
    }
}

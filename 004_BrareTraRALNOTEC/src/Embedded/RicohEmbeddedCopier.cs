using System.Xml.Serialization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Embedded
{
    /// <summary>
    /// Ricoh copier with no behaviour beyond the base embedded copier.
    /// </summary>
    public class RicohEmbeddedCopier : EmbeddedCopier
    {
    }
}

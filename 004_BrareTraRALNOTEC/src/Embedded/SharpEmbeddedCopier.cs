/*
 * A copier subclass adding no members; all behavior comes from EmbeddedCopier.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Embedded
{
    public class SharpEmbeddedCopier : EmbeddedCopier
    {
    }
}

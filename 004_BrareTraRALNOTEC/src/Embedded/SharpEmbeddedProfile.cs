/*
 * A profile subclass adding no members; everything is inherited from EmbeddedProfile.
 */
namespace BrareTra.RALNOTEC.Embedded
{
    public class SharpEmbeddedProfile : EmbeddedProfile
    {
    }
}

/*
 * A profile subclass adding no members; everything comes from EmbeddedProfile.
 */
namespace BrareTra.RALNOTEC.Embedded
{
    public class KonicaEmbeddedProfile : EmbeddedProfile
    {
    }
}

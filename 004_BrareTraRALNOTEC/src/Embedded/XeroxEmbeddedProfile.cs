/*
 * Xerox embedded profile that adds nothing to the base profile.
 */
namespace BrareTra.RALNOTEC.Embedded
{
    public class XeroxEmbeddedProfile : EmbeddedProfile
    {
    }
}

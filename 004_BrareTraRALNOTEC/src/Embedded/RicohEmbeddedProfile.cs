/*
 * Ricoh profile type that adds only an empty public parameterless constructor.
 */
namespace BrareTra.RALNOTEC.Embedded
{
    public class RicohEmbeddedProfile : EmbeddedProfile
    {
        public RicohEmbeddedProfile() { }
    }
}

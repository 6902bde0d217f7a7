/*
 * One row of a profile list, holding only the profile's id, copier type and name.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedProfile
{
    public class ProfileListItemViewModel
    {
        public int ProfileId { get; set; }
        public PACopierType Type { get; set; }
        public string Name { get; set; }
    }

}

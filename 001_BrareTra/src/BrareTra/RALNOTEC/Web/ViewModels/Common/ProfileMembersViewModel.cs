/*
 * Holds a profile's id and name as two settable properties, with no logic.
 */
using BrareTra.RALNOTEC.Common;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Common
{
    public class ProfileMembersViewModel
    {
        public int ProfileId { get; set; }
        public string ProfileName { get; set; }
    }
}

/*
 * Holds one profile row for a list, where ProfileName and SecurityProfileID read through to Name
 * and Id.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.SecurityProfile
{
    public class SecurityProfileListItemViewModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsDefault { get; set; }

        public string ProfileName { get { return Name; } set { Name = value; } }

        /// <summary>
        /// Read-only alias, so Id can only be changed through Id itself.
        /// </summary>
        public int SecurityProfileID { get { return Id; } }
    }
}

namespace BrareTra.RALNOTEC.Web.ViewModels.User
{
    /// <summary>
    /// User select list view model
    /// </summary>
    public class UserSelectListViewModel
    {
        /// <summary>
        /// Lightweight entry for user pickers; carries only the identifier and the two names shown
        /// to the operator.
        /// </summary>
        private int userId;
        private string displayName;
        /// <summary>
        /// Kept beside the display name so two users with the same display name can still be told
        /// apart in a list.
        /// </summary>
        private string networkName;

        /// <summary>
        /// User ID
        /// </summary>
        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        /// <summary>
        /// Display name
        /// </summary>
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        /// <summary>
        /// Network name
        /// </summary>
        public string NetworkName
        {
            get { return networkName; }
            set { networkName = value; }
        }
    }
}

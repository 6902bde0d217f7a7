namespace BrareTra.RALNOTEC.Authentication
{
    /// <summary>
    /// The signed-in user a web API request, a release or a delete acts for.
    /// </summary>
    public class AuthenticatedUser
    {
        public int UserId { get; set; }

        public string NetworkName { get; set; }

        /// <summary>
        /// The user's account (its network name, DOMAIN\name).
        /// </summary>
        public string UserID => NetworkName;

        public override string ToString()
        {
            return NetworkName;
        }
    }
}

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

        // A Windows sign-in's account (the client web API's Windows grant).
        public System.Security.Principal.IIdentity WindowsPrincipalToken { get; set; }
        public string AuthenticationMethod { get; set; }
        public string Roles { get; set; }
        public string ApiServerValue { get; set; }
        public string ServerId { get; set; }
        public string Site { get; set; }
        public string GroupSid { get; set; }
        public string DisplayName { get; set; }
        public string Surname { get; set; }
        public string GivenName { get; set; }
        public string Email { get; set; }

        public override string ToString()
        {
            return NetworkName;
        }
    }
}

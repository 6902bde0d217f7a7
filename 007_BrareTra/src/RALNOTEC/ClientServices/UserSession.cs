namespace BrareTra.RALNOTEC.ClientServices
{
	using Models;

	/// <summary>
	/// Groups the user's base details with their additional information.
	/// </summary>
	public class UserSession
    {
        /// <summary>
        /// Base user details
        /// </summary>
        public User User { get; set; }
        /// <summary>
        /// Additional information about the user
        /// </summary>
        public UserInfo ExtendedInfo { get; set; }
    }
}

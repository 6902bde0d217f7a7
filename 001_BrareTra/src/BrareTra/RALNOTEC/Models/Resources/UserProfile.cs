namespace BrareTra.RALNOTEC.Models.Resources
{
    /// <summary>
    /// Messages of the user profile form.
    /// </summary>
    public class UserProfile
    {
        public static string ValidSecureJobsExpire
        {
            get { return "Secure jobs expire after 0 to 365 days."; }
        }
    }
}

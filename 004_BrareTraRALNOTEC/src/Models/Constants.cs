namespace BrareTra.RALNOTEC.Models
{
    public static class Constants
    {
        /// <summary>
        /// The 'anonymous' user identifier.
        /// </summary>
        public static int AnonymousUserId
        {
            // Fixed identifier for the anonymous user.
            get { return 1; }
        }

        /// <summary>
        /// The 'all users' user identifier.
        /// </summary>
        public static int AllUsersGroup
        {
            // The all-users group and the all-printers group use different fixed identifiers, 3
            // and 2.
            get { return 3; }
        }

        /// <summary>
        /// The 'all printers' user identifier.
        /// </summary>
        public static int AllPrintersGroup
        {
            get { return 2; }
        }
    }
}

using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// A wrapper class that holds a User object returned from the server.
    /// This will also contain the UserInfo object for extended properties such as Roles and Groups
    /// </summary>
    public class UserSession
    {
        /// <summary>
        /// Gets or sets the User object.
        /// </summary>
        public User User { get; set; }

        /// <summary>
        /// Gets or sets the user meta info.  Extended user information; groups, roles, etc
        /// </summary>
        public UserInfo ExtendedInfo { get;set;}
    }
}

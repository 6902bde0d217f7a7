using System.Web;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Anonymous or lockdown user.
    /// </summary>
    public class AnonymousUser
    {
        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public static int Id { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public static string Name { get; }

        /// <summary>
        /// Gets the unique key.
        /// </summary>
        /// <value>
        /// The unique key.
        /// </value>
        public static string UniqueKey { get; }
    }
}

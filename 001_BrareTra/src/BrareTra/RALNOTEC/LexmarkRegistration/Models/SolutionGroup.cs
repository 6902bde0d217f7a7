/*
 * Group with a name, an all-users flag kept as a string, and its permissions.
 */
namespace BrareTra.RALNOTEC.LexmarkRegistration.Models
{
    public class SolutionGroup
    {
        public string name { get; set; }
        public string is_all_users_group { get; set; }
        public Permissions permissions { get; set; }
    }
}

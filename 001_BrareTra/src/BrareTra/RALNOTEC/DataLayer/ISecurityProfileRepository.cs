using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Interface for the Security Profile Repository.
    /// </summary>
    public interface ISecurityProfileRepository
    {
        /// <summary>
        /// Returns the security profile with the given id.
        /// </summary>
        SecurityProfile Get(int securityProfileId);
        /// <summary>
        /// Returns the profile currently marked as the default, the one new users fall back to.
        /// </summary>
        SecurityProfile GetDefault();

        /// <summary>
        /// Retrieves the first security profile with admin role.
        /// If none is found, the default security profile is returned.
        /// </summary>
        /// <returns></returns>
        SecurityProfile GetFirstAdminProfile();

        List<SecurityProfile> ListAll();

        void Create(SecurityProfile toCreate);

        void Update(SecurityProfile toUpdate);

        void Delete(SecurityProfile toDelete);

        /// <summary>
        /// Marks the given profile as the default; callers expect exactly one default profile to
        /// exist.
        /// </summary>
        void SetDefault(int securityProfileId);

        /// <summary>
        /// Counts profiles with this name other than the one with the given id, so an existing
        /// profile can keep its own name on update.
        /// </summary>
        int CountNameOccurances(string name, int id);

        /// <summary>
        /// True when the given profile is an admin profile that still has users assigned.
        /// </summary>
        bool AdminProfileWithUsersExists(int id);
    }
}

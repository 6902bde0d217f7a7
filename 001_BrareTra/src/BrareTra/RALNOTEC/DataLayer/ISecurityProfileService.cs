/*
 * Declares the service contract for security profiles: list, fetch, create, update, delete, choose
 * the default, and count or move their users, with most changes answering with a ValidateResult.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Interface for the Security Profile Service
    /// </summary>
    public interface ISecurityProfileService
    {
        List<SecurityProfile> GetAll();
        /// <summary>
        /// This count takes no profile id, unlike GetNumberOfUsersInProfile.
        /// </summary>
        int UserCount { get; }
        ValidateResult Create(SecurityProfile toCreate);
        SecurityProfile GetById(int id);
        ValidateResult Update(SecurityProfile toUpdate);
        SecurityProfile GetDefault();
        void SetDefault(int id);
        ValidateResult Delete(int id);
        bool CheckDuplicateName(string name, int id);
        int GetNumberOfUsersInProfile(int id);
        void MoveUsersToNewProfile(int currentProfileId, int newProfileId, string userModifid);
    }
}

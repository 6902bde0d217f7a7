using BrareTra.RALNOTEC.CopyAuditModels;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using System.Collections.Generic;
using System.Threading.Tasks;
using Copier = BrareTra.RALNOTEC.CopyAuditModels.Copier;

namespace BrareTra.RALNOTEC.CopyAudit
{
    /// <summary>
    /// The copy audit service provides the connection between the server
    /// and network connected copiers that are capable of being tracked and billed.
    /// </summary>
    public interface ICopyAuditService
    {
        /// <summary>
        /// Creates a new Copier
        /// </summary>
        /// <param name="newCopier">Validated Copier object to create</param>
        /// <param name="programNCA">Tells whether to program NCA or not</param>
        /// <returns>Validation result</returns>
        Task<ValidateResult> CreateCopierAsync(Copier newCopier, bool programNCA = true);

        /// <summary>
        /// Updates an existing copier
        /// </summary>
        /// <param name="toUpdate">validated copier object to update</param>
        /// <param name="programNCA">Tells whether to program NCA or not</param>
        /// <returns>Validation result</returns>
        Task<ValidateResult> UpdateCopierAsync(Copier toUpdate, bool programNCA = true);

        /// <summary>
        /// Updates the settings of an add activity
        /// </summary>
        /// <param name="copierId">ID of the copier</param>
        /// <param name="toUpdate">the Add activity object</param>
        /// <param name="programNCA">Tells whether to program NCA or not</param>
        /// <returns>Validation result</returns>
        Task<ValidateResult> ChangeAddActivityAsync(int copierId, Activity toUpdate, bool programNCA = true);

        /// <summary>
        /// Updates a copier; microfinish version
        /// </summary>
        /// <param name="toUpdate">the copier to update</param>
        ValidateResult UpdateCopier(Copier toUpdate);

        /// <summary>
        /// disables single factor auth on a copier
        /// </summary>
        ValidateResult DisableSingleFactorAuth();

        /// <summary>
        /// Deletes a copier
        /// This will also delete copy, fax, scan, postal, and other optional activities
        /// </summary>
        /// <param name="copierId">ID of the copier to delete</param>
        /// <returns>Validation result</returns>
        ValidateResult DeleteCopier(int copierId);

        /// <summary>
        /// Gets a specific copier using its identifier
        /// </summary>
        /// <param name="copierId">ID of the copier to get</param>
        /// <returns>Copier object</returns>
        Copier GetCopier(int copierId);

        /// <summary>
        /// Gets a specific copier activity using its identifier and activity type
        /// </summary>
        /// <param name="copierId">ID of the copier whose activity we want</param>
        /// <param name="activityType">the type of activity we want</param>
        /// <returns>Activity object or null if the activity with the specified ID was not found</returns>
        Activity GetActivity(int copierId, ActivityTypes activityType);

        // GetCopierListItems
        /// <summary>
        /// Gets all copiers
        /// </summary>
        /// <param name="terminal">(optional) may filter by specific terminal</param>
        /// <returns>List of CopierListItem objects</returns>
        List<CopierListItem> GetCopierListItems(string terminal = "");

        /// <summary>
        /// Gets all terminals
        /// </summary>
        /// <returns>List of terminal strings with their copier counts</returns>
        List<string> GetTerminals();

        /// <summary>
        /// When the clean-up task last reported on a run
        /// </summary>
        System.DateTime GetCleanupTaskLastUpdated();
    }
}

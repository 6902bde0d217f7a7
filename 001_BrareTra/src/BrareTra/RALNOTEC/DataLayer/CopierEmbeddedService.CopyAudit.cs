using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.CopyAudit;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.UserImportExport;
using Activity = BrareTra.RALNOTEC.CopyAuditModels.Activity;
using ActivityTypes = BrareTra.RALNOTEC.CopyAuditModels.ActivityTypes;
using CopyAuditCopier = BrareTra.RALNOTEC.CopyAuditModels.Copier;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The copy audit service of the network settings page: the copiers it names are the rows of
    /// table Copier this service keeps (001's CopyAuditService, which programs audit terminals, is
    /// another design; see README). As elsewhere in this class, the members nothing in the build
    /// calls answer NotSupportedException.
    /// </summary>
    public partial class EmbeddedService : ICopyAuditService
    {
        /// <summary>
        /// When the directory clean-up task (ActiveDirectoryCleanupTask) last reported on a run: its
        /// newest run's update time (its start while it has none); DateTime.MinValue when it never ran.
        /// </summary>
        public DateTime GetCleanupTaskLastUpdated()
        {
            return new PATaskService(_unitOfWorkFactory, _repositoryFactory).ListWithStatus(PATaskClass.System)
                .Where(t => t.Task is ActiveDirectoryCleanupTask && t.Status != null)
                .Select(t => t.Status.UpdateTimeStamp ?? t.Status.StartTimeStamp)
                .DefaultIfEmpty(DateTime.MinValue)
                .Max();
        }

        public Task<ValidateResult> CreateCopierAsync(CopyAuditCopier newCopier, bool programNCA = true) { throw new NotSupportedException(); }
        public Task<ValidateResult> UpdateCopierAsync(CopyAuditCopier toUpdate, bool programNCA = true) { throw new NotSupportedException(); }
        public Task<ValidateResult> ChangeAddActivityAsync(int copierId, Activity toUpdate, bool programNCA = true) { throw new NotSupportedException(); }
        public ValidateResult UpdateCopier(CopyAuditCopier toUpdate) { throw new NotSupportedException(); }
        public ValidateResult DeleteCopier(int copierId) { throw new NotSupportedException(); }
        public CopyAuditCopier GetCopier(int copierId) { throw new NotSupportedException(); }
        public Activity GetActivity(int copierId, ActivityTypes activityType) { throw new NotSupportedException(); }
        public List<CopierListItem> GetCopierListItems(string terminal = "") { throw new NotSupportedException(); }
        public List<string> GetTerminals() { throw new NotSupportedException(); }
    }
}

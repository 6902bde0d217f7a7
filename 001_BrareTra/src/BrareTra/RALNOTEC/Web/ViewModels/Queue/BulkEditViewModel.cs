/*
 * Carries the bulk-edit form for queues. Each Change property holds one requested change, and its
 * matching select list supplies the choices. ShowGoogle and ShowRemotePrint decide whether those
 * sections are offered. Message holds the status after a change.
 */
using System.Net.Http;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;

using BrareTra.RALNOTEC.WebResources.Queue;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    public class BulkEditViewModel
    {
        #region Attributes
        public BulkEditViewModel() {
        }
        #endregion

        #region Properties
        public int ChangeQueueType { get; set; }
        public List<SelectListItem> QueueTypeList { get; set; }
        public bool ShowGoogle { get; set; }
        public bool ShowRemotePrint { get; set; }
        public BulkChangeRemotePrintService ChangeRemotePrintService { get; set; }
        public BulkChangeGoogleRegister ChangeGoogleRegister { get; set; }
        public BulkChangeOffline ChangeOffline { get; set; }
        public int ChangeCompatibilityGroupId { get; set; }
        public List<SelectListItem> CompatibilityGroupList { get; set; }
        public int ChangeLoadBalanceGroupId { get; set; }
        public List<SelectListItem> LoadBalanceGroupList { get; set; }
        /// <summary>The queue servers' names, the remote print user types, the message after a change.</summary>
        public List<string> ServerNames { get; } = new List<string>();
        public List<SelectListItem> RemotePrintServiceUsersTypes { get; set; }
        /// <summary>
        /// Built again on each read from ChangeGoogleRegister. Update is true for any value except
        /// NoChange, so the Google registration setting is only applied when the user picked an
        /// actual change.
        /// </summary>
        public BulkChange.BulkChangeSetting BulkChangeRegisterGoogle => new BulkChange.BulkChangeSetting { Update = ChangeGoogleRegister != BulkChangeGoogleRegister.NoChange };
        public UI.StatusMessageViewModel Message { get; set; }
        #endregion
    }
}

/*
 * Form model for a queue's mobile settings, filled and read back by MobileSettingsMapper.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    public class MobileSettingsViewModel
    {
        public int QueueId { get; set; }

        public PAQueueAnonymousOption OnAnonymousOption { get; set; }

        public bool RequireCustomFieldEntry { get; set; }

        /// <summary>
        /// Global integration switch, separate from the per-queue GoogleEnabled.
        /// </summary>
        public bool GoogleIntegrationEnabled { get; set; }

        public bool GoogleEnabled { get; set; }

        public string GoogleCloudPrinterPublicLink { get; set; }

        public List<SelectListItem> AnonymousOptionList { get; set; }
    }
}

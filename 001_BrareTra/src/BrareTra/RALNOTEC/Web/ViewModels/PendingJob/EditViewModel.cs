/*
 * Holds a pending job's editable fields as flat properties; the mapper fills Copies, IsDuplex and
 * both base unit costs from the job's CostDrivers, and the other members by matching name.
 */
using System;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.PendingJob
{
    public class EditViewModel
    {
        /// <summary>
        /// Sets nothing, so CustomFields stays null and numbers stay zero until mapping fills them.
        /// </summary>
        public EditViewModel()
        {

        }

        public int PendingJobId { get; set; }
        public int DeviceId { get; set; }
        public string DeviceDisplayName { get; set; }

        public int UserId { get; set; }
        public string UserDisplayName { get; set; }

        public string DocumentName { get; set; }
        public int Copies { get; set; }
        public bool IsDuplex { get; set; }
        public decimal BaseBWUnitCost { get; set; }
        public decimal BaseColorUnitCost { get; set; }
        public ChangeCustomFieldsViewModel CustomFields { get; set; }
        public DateTime DatePrinted { get; set; }
    }
}

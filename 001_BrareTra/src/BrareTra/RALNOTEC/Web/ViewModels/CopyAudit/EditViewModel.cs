/*
 * Holds a copier edit form. Name and Terminal are required, and GlobalInactivity is bounded to 1
 * through 43200. The select lists and the activity and restriction collections supply what the
 * form renders next to the chosen ids.
 */
using BrareTra.RALNOTEC.CopyAuditModels.Resources;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.CopyAudit
{
    public class EditViewModel
    {
        public int DeviceId { get; set; }
        [Required(ErrorMessageResourceName = "ValidName", ErrorMessageResourceType = typeof(Copier))]
        public string Name { get; set; }
        [Required(ErrorMessageResourceName = "ValidTerminal", ErrorMessageResourceType = typeof(Copier))]
        public string Terminal { get; set; }
        /// <summary>
        /// ReportAsPrinterId holds the chosen value and ReportAsPrinter holds the options, the same
        /// way Terminal pairs with TerminalList.
        /// </summary>
        public int ReportAsPrinterId { get; set; }
        public List<SelectListItem> ReportAsPrinter { get; set; }
        /// <summary>
        /// Range is inclusive: 43200 passes, while 0 or 43201 fails with the ValidGlobalTimeout
        /// message.
        /// </summary>
        [Range(1, 43200, ErrorMessageResourceName = "ValidGlobalTimeout", ErrorMessageResourceType = typeof(Copier))]
        public int GlobalInactivity { get; set; }
        public List<SelectListItem> TerminalList { get; set; }
        public List<ActivityListItemViewModel> Activities { get; set; }
        public bool RestrictionsAllow { get; set; }
        public List<RestrictionViewModel> Restrictions { get; set; }

    }
}

/*
 * Form model for adding a copier. Name and Terminal are both required, with validation messages
 * taken from the Copier resource entries ValidName and ValidTerminal. TerminalList supplies the
 * terminal drop-down choices.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BrareTra.RALNOTEC.CopyAuditModels.Resources;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Web.ViewModels.CopyAudit;

namespace BrareTra.RALNOTEC.Web.ViewModels.CopyAudit
{
    public class CreateViewModel
    {
        [Required(ErrorMessageResourceType = typeof(Copier), ErrorMessageResourceName = "ValidName")]
        public string Name { get; set; }

        [Required(ErrorMessageResourceType = typeof(Copier), ErrorMessageResourceName = "ValidTerminal")]
        public string Terminal { get; set; }

        public List<SelectListItem> TerminalList { get; set; }
    }
}

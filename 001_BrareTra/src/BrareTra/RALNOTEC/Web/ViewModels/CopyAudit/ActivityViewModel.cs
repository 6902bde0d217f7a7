/*
 * Carries one copier's activity settings between controller and view: device id and name, the
 * chosen activity and authentication type with the authentication types offered, the default paper
 * size id with its drop-down items, and prompts. It holds no logic.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BrareTra.RALNOTEC.CopyAuditModels;
using BrareTra.RALNOTEC.CopyAuditModels.Resources;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Web.ViewModels.CopyAudit;

namespace BrareTra.RALNOTEC.Web.ViewModels.CopyAudit
{
    public class ActivityViewModel
    {
        public int DeviceId { get; set; }
       
        public string Name { get; set; }

        public ActivityTypes ActivityType { get; set; }

        public AuthentTypes AuthentType { get; set; }

        public List<AuthentTypes> AvailableAuthenticationTypes { get; set; }

        public int DefaultPaperSizeId { get; set; }

        public List<SelectListItem> PaperSizeList { get; set; }

        public Prompts Prompts { get; set; }
    }
}

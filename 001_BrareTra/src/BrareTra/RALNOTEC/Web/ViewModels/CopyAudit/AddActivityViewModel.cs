/*
 * View model for the add-activity form. It extends ActivityViewModel with the items for the
 * activity-type dropdown and the NCA settings sub-model, and callers assign both.
 */
using BrareTra.RALNOTEC.CopyAuditModels;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.CopyAudit
{
    public class AddActivityViewModel : ActivityViewModel
    {
        List<SelectListItem> availableActivityTypes;
        NCASettingsViewModel ncaSettings;

        public AddActivityViewModel()
        {
        }

        /// <summary>
        /// Stays null until a caller assigns it.
        /// </summary>
        public List<SelectListItem> AvailableActivityTypes
        {
            get => availableActivityTypes;
            set => availableActivityTypes = value;
        }

        public NCASettingsViewModel NCASettings
        {
            get => ncaSettings;
            set => ncaSettings = value;
        }

        public void BuildSelectLists(Copier copier = null)
        {
        }
    }
}

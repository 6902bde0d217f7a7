using BrareTra.Entities.Server;
using System.Collections.Generic;
using System.Web.Mvc;
using BrareTra.Web.Extensions;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Resources;
using BrareTra.RALNOTEC.Web.Extensions;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserProfile
{
    /// <summary>
    /// Holds the options for the default-profile picker and the value chosen from them.
    /// </summary>
    public class IndexViewModel
    {
        #region Properties

        public IEnumerable<SelectListItem> DefaultUserProfile { get; set; }

        /// <summary>
        /// Stays 0 when nothing is posted for this field, since int cannot be null.
        /// </summary>
        public int SelectedDefaultProfile { get; set; }

        /// <summary>
        /// The texts the page hands its scripts; this program gives them none.
        /// </summary>
        public IDictionary<string, string> Translations { get; set; } = new Dictionary<string, string>();

        public IndexMenuViewModel Menu { get; set; } = new IndexMenuViewModel();

        /// <summary>
        /// The page's errors not bound to a field (their validation message).
        /// </summary>
        public string GeneralErrors { get; set; }

        #endregion
    }

    /// <summary>
    /// The texts of the page's heading menu and footer: its OK button (posting the default profile) and its label.
    /// </summary>
    public class IndexMenuViewModel
    {
        public string resCmdOKText { get; set; } = "OK";

        public string resInfoLabel { get; set; }
    }
}

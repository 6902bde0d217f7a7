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

        #endregion
    }
}

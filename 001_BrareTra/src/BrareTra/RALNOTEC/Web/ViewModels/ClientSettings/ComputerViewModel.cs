using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.ClientSettings
{
    public class ComputerViewModel
    {
        #region Properties

        public int ComputerId { get; set; }

        public string Name { get; set; }

        public string ClientVersion { get; set; }

        public DateTime LastActivity { get; set; }

        public int AuthOption { get; set; }

        public int DisconnectedOption { get; set; }

        public bool DisableAutoUpdate { get; set; }

        /// <summary>
        /// Batch setting applied across computers, separate from the per-computer DisableAutoUpdate
        /// flag.
        /// </summary>
        public int BatchDisableAutoUpdateOption { get; set; }

        /// <summary>
        /// Dropdown sources for the matching int options above; none are populated by this class.
        /// </summary>
        public List<SelectListItem> AuthOptionsList { get; set; }

        public List<SelectListItem> DisconnectedOptionsList { get; set; }

        public List<SelectListItem> BatchDisableAutoUpdateOptionsList { get; set; }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.ClientSettings
{
    public class ComputerViewModel
    {
        public ComputerViewModel()
        {
        }

        /// <summary>
        /// The computer's settings with the choices of its options, and whether the user may also approve it.
        /// </summary>
        public ComputerViewModel(Models.Computer computer, bool canApprove)
        {
            new ComputerMapper().MapToModel(this, computer);
            CanApprove = canApprove;
            AuthOptionsList = Enum.GetValues(typeof(Models.PAAuthenticationOption)).Cast<Models.PAAuthenticationOption>().Take((int)Models.PAAuthenticationOption.Standard)
                .Select(o => new SelectListItem { Value = ((int)o).ToString(), Text = o.ToString(), Selected = o == computer.AuthOption }).ToList();
            DisconnectedOptionsList = Enum.GetValues(typeof(Models.PADisconnectedOption)).Cast<Models.PADisconnectedOption>()
                .Select(o => new SelectListItem { Value = ((int)o).ToString(), Text = o.ToString(), Selected = o == computer.DisconnectedOption }).ToList();
        }

        #region Properties

        public bool CanApprove { get; set; }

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
        /// Dropdown sources for the matching int options above; the constructor from a computer fills the first two.
        /// </summary>
        public List<SelectListItem> AuthOptionsList { get; set; }

        public List<SelectListItem> DisconnectedOptionsList { get; set; }

        public List<SelectListItem> BatchDisableAutoUpdateOptionsList { get; set; }

        /// <summary>
        /// Values a posted form may carry beside the options, which ISettingsService.ValidateComputer
        /// checks: the code a client asks for, the toner cartridge (a guid) and the client's display
        /// name. A computer here stores none of them.
        /// </summary>
        public string AuthenticationCode { get; set; }

        public string TonerCartridgeGuid { get; set; }

        public string PACDisplayName { get; set; }

        #endregion

        /// <summary>
        /// The computer these values stand for (by ComputerId), its options as their values; the
        /// settings service is not needed to resolve them here.
        /// </summary>
        public Models.Computer GetData(DataLayer.ISettingsService settingsService)
        {
            return new ComputerMapper().MapToDomain(this);
        }
    }
}

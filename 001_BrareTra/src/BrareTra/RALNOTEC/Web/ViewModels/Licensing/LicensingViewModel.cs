/*
 * Holds what the licensing page shows about the product licence: key, owner, state, dates, host,
 * user counts, enabled features and connector seat usage. LicenseMapper fills most of these, but
 * it does not set Connectors or LicenseViolationResponse.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Licensing
{
    /// <summary>
    /// Licensing View Model
    /// </summary>
    public partial class LicensingViewModel
    {
        public LicensingViewModel() { }
        #region Properties
        /// <summary>
        /// Starts as true, so a model built without a licence reports no licence until a mapper
        /// sets it from one.
        /// </summary>
        public bool NoLicense { get; set; } = true;

        public string LicenseKey { get; set; }
        public string Company { get; set; }
        public string ResellerName { get; set; }
        public PALicenseState LicenseState { get; set; }

        public PALicenseViolationResponse LicenseViolationResponse { get; set; }

        public DateTime DateExpires { get; set; }
        public DateTime DateLastValidated { get; set; }
        public DateTime DateActivated { get; set; }
        public int DaysInvalid { get; set; }

        public string HostName { get; set; }
        public string MACAddress { get; set; }

        public int NumberOfUsers { get; set; }
        public int UsersActivated { get; set; }

        public PALicenseFeatures Features { get; set; }

        public List<LicenseConnectorViewModel> Connectors { get; set; }

        /// <summary>
        /// Computed by GetFeatureDisplay on every read rather than stored.
        /// </summary>
        public string FeatureDisplay => 
            GetFeatureDisplay();
        #endregion
    }
}

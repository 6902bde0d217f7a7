/*
 * Builds the licensing page's view model from a stored product licence and the result of
 * validating it, copying fields one by one and filling defaults where licence dates are missing.
 */
using System;
using System.Web;
using BrareTra.RALNOTEC.Licensing;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Licensing
{
    /// <summary>
    /// Maps license data to view models
    /// </summary>
    internal class LicenseMapper
    {
        /// <summary>
        /// The licence as the core library's check decided it: the stored licence, or the trial.
        /// </summary>
        public static LicensingViewModel ToViewModel(ProductLicense license, LicenseValidateResult result)
        {
            var model = new LicensingViewModel { LicenseState = result.ValidState };
            // With no licence the model carries only the validation state, and NoLicense keeps its
            // default of true.
            if (license == null)
                return model;
            model.NoLicense = license.IsUnlicensed;
            model.LicenseKey = license.LicenseKey;
            model.Company = license.Company;
            model.ResellerName = license.Reseller;
            // Expiry falls back to ValidTo, and with neither set it becomes DateTime.MaxValue, so
            // the licence reads as never expiring.
            model.DateExpires = license.DateExpires ?? license.ValidTo ?? DateTime.MaxValue;
            model.DateActivated = license.DateActivated ?? license.DateIssued;
            // A licence that was never validated gets DateTime.MinValue.
            model.DateLastValidated = license.DateLastValidated ?? DateTime.MinValue;
            model.DaysInvalid = license.DaysInvalid;
            model.HostName = license.HostName;
            model.MACAddress = license.MACAddress;
            model.NumberOfUsers = license.NumberOfUsers;
            model.UsersActivated = license.UsersActivated;
            model.Features = license.Features;
            return model;
        }
    }
}

/*
 * Licence validation result; only Expired, BadLicense or ExceedsPrinterLimit fail, while any state
 * other than Okay still triggers a warning.
 */
using NLog;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Licensing
{
    internal class ValidateResult : Models.ValidateResult
    {
        public override bool Success => ValidState != PALicenseState.Expired && ValidState != PALicenseState.BadLicense && ValidState != PALicenseState.ExceedsPrinterLimit;


        public bool DoWarning => ValidState != PALicenseState.Okay;



        public ProductLicense License { get; set; }

        public PALicenseState ValidState { get; set; }
        
    }
}

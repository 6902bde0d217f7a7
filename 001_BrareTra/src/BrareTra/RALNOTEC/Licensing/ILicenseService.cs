/*
 * Internal licence service. It checks whether a licence exists, and it activates one from a
 * stream, over the web or as a trial. It also fetches and validates the current licence and
 * refreshes server licences. It reports host details, active connectors and whether an embedded
 * copier type is licensed.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;


namespace BrareTra.RALNOTEC.Licensing
{
    internal interface ILicenseService
    {
        bool HaveLicense();

        Task<LicenseValidateResult> ActivateLicenseFromStreamAsync(string activationKey, string companyName, Stream licenseStream);

        Task<LicenseValidateResult> ActivateLicenseViaWebAsync(string activationCode, string company, string customer = null);

        Task<LicenseValidateResult> ActivateTrialLicenseViaWebAsync(string company);

        /// <summary>
        /// Host validation is off unless the caller asks for it.
        /// </summary>
        Task<LicenseValidateResult> GetAndValidateLicenseAsync(bool validateHost = false);

        Task RefreshServerLicensesAsync();

        ProductLicense GetLicense();

        void GetHostInfo(out string hostName, out string macAddress);

        List<CopierCount> GetActiveConnectors();

        ValidateResult HaveLicenseForEmbedded(PACopierType copierType);
    }
}

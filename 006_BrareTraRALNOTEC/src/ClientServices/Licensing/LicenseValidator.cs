namespace BrareTra.RALNOTEC.Security
{
    using System.Threading.Tasks;
    using BrareTra.RALNOTEC.Licensing;

    /// <summary>
    /// The licence check the client web API's LicenseManager asks for: the stored licence (or the
    /// trial) as the core licensing service reads and validates it.
    /// </summary>
    internal static class LicenseValidator
    {
        public static Task<LicenseValidateResult> VerifyLicense()
        {
            return new LicensingService().GetAndValidateLicenseAsync();
        }
    }
}

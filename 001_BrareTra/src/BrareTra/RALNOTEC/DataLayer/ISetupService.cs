using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Interface for the setup service.
    /// </summary>
    public interface ISetupService
    {
        /// <summary>
        /// Initializes the database with any data required to begin operations.
        /// </summary>
        ValidateResult InitializeDatabase();

        /// <summary>
        /// Updates user/print/security profiles if unsupported features are being used (ex. color print limit/balances, authenticate for print, etc).
        /// </summary>
        ValidateResult UpdateProfilesForLicense(PALicenseFeatures features);

        /// <summary>
        /// Sets the default timezone and locale to the UTC/local offset and culture.
        /// </summary>
        /// <returns></returns>
        ValidateResult SetDefaultTimeZoneAndLocaleToLocal();

        /// <summary>
        /// Returns how far the initial setup has progressed.
        /// </summary>
        PASetupState GetState();
        /// <summary>
        /// Records setup progress so that completed steps are not run again.
        /// </summary>
        void SetState(PASetupState setupState);        
    }
}

using BrareTra.RALNOTEC.DirectoryServices;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Provides Limited AD Access via DataLayer when information Holding Context has been lost.
    /// Gets Credentials From Database Network Settings.
    /// </summary>
    public class DataLayerCredentialsSource : IDirectoryCredentialsSource
    {
        #region Class Members
        ISettingsRetrieveService _settingsService;
        NetworkSettings _networkSettings;
        #endregion

        #region Constructors

        public DataLayerCredentialsSource(ISettingsRetrieveService settingsService)
        {
            _settingsService = settingsService;
        }
        #endregion
        //sets the Credentials for if old entries have DNS names as domains or we are in the holding context and they aren't stored
        public bool GetDirectoryCredentials(out string userName, out string password)
        {
            // The first non-null settings result is cached for later calls. A null result is
            // looked up again on the next call.
            if (_networkSettings == null)
                _networkSettings = _settingsService.GetNetworkSettings();

            // Both out values are null when the result is false, so callers should check the
            // return value before using them.
            // The directory account is the one the network settings keep for the directory.
            if (_networkSettings != null && _networkSettings.DirectorySettings != null)
            {
                userName = _networkSettings.DirectorySettings.DomainUsername;
                password = _networkSettings.DirectorySettings.DomainPassword;
                return true;
            }
            else
            {
                userName = null;
                password = null;
                return false;
            }
        }
    }
}

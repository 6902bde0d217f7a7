/*
 * Supplies directory credentials from the network settings, read once through the settings service
 * and then cached.
 */
using BrareTra.RALNOTEC.DataLayer.Repositories;
using BrareTra.RALNOTEC.DirectoryServices;
using BrareTra.RALNOTEC.Models;
using System.Web;


namespace BrareTra.RALNOTEC.DataLayer
{
    public class DataLayerCredentialsSource : IDirectoryCredentialsSource
    {
        private ISettingsRetrieveService settingsService;
        private NetworkSettings directorySettings = null;

        public DataLayerCredentialsSource(ISettingsRetrieveService settingsService)
        {
            this.settingsService = settingsService;
        }

        public bool GetDirectoryCredentials(out string userName, out string password)
        {
            // Only the first call fetches settings; later calls reuse the cached object, so
            // settings changed after that go unseen by this instance.
            if (directorySettings == null)
            {
                directorySettings = this.settingsService.RetrieveNetworkSettings();
            }

            userName = directorySettings.UserName;
            password = directorySettings.Password;
            // The result is true on every path that returns.
            return true;
        }

    }
}

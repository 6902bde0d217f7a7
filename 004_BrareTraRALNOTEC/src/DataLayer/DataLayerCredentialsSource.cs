/*
 * Implements IDirectoryCredentialsSource: GetDirectoryCredentials hands back a user name and
 * password through out parameters plus a bool result, and the class keeps a settings retrieval
 * service and network settings as fields.
 */
using BrareTra.RALNOTEC.DirectoryServices;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class DataLayerCredentialsSource : IDirectoryCredentialsSource
    {
        ISettingsRetrieveService settingsService;
        NetworkSettings networkSettings;

        public DataLayerCredentialsSource(ISettingsRetrieveService settingsService)
        {
        }

        public bool GetDirectoryCredentials(out string userName, out string password)
        {
            userName = default(string);
            password = default(string);
            return default(bool);
        }

    }
}

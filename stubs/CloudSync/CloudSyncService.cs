// Stand-in for the CloudSync kiosk service (an outside cloud service that can't be had): it answers
// whether this server's kiosk is activated from what is stored here, i.e. the server has a queue
// server row and the stored secure settings name a kiosk device type (SecureSettings.DeviceType).
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ReleaseService
{
	static class CloudSyncService
	{
		public static bool IsKioskActivated(ApiServer apiServer, ISettingsRetrieveService settingsService)
		{
			var settings = settingsService.GetSecureSettings();
			return apiServer != null && settings != null && settings.DeviceType != KioskType.None;
		}
	}
}

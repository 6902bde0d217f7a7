// Stand-in for the CloudSync kiosk service's device type (the CloudSync classes are in no part and
// the cloud service can't be had). Built into the core library, since the stored secure settings
// carry it (SecureSettings.DeviceType); None, the default, means no kiosk is activated.
namespace BrareTra.RALNOTEC.Models
{
	public enum KioskType
	{
		None,
		ctPAKiosk,
		ctSecureServer
	}
}

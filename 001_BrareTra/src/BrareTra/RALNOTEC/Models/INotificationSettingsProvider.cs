/*
 * Supplies the email server settings, the email logo and the system culture for notifications.
 */
using System.Globalization;

namespace BrareTra.RALNOTEC.Models
{
    public interface INotificationSettingsProvider
    {
        EmailServerSettings GetEmailSettings();
        EmailLogo GetEmailLogo();
        CultureInfo GetSystemCulture();
    }
}

namespace BrareTra.RALNOTEC.Notifications
{
    /// <summary>
    /// One notification setting: its value, and whether it is set (not blank).
    /// </summary>
    internal class NotificationSetting
    {
        public NotificationSetting(string value)
        {
            Value = value ?? string.Empty;
        }

        public bool Enabled => !string.IsNullOrWhiteSpace(Value);

        public string Value { get; }
    }

    internal static class NotificationSettings
    {
        /// <summary>
        /// The notification setting of the id (a PANotificationType) from the provider's e-mail
        /// settings; null for a setting that is not stored (ContactUsReply, DebugMode).
        /// </summary>
        public static NotificationSetting GetSetting(this Models.INotificationSettingsProvider provider, int settingId)
        {
            var mail = provider.GetEmailSettings() ?? new Models.EmailServerSettings();
            switch ((PANotificationType)settingId)
            {
                case PANotificationType.LicenseAlert: return new NotificationSetting(mail.EmailAddressNotifications);
                case PANotificationType.EmailFrom: return new NotificationSetting(mail.EmailAddressSystem);
                case PANotificationType.EmailServerHost: return new NotificationSetting(mail.EmailServer);
                case PANotificationType.EmailServerPort: return new NotificationSetting(mail.EmailServerPort.ToString());
                case PANotificationType.EmailServerSSL: return new NotificationSetting(mail.EmailServerRequiresSSL ? "yes" : "no");
                case PANotificationType.EmailServerUsername: return new NotificationSetting(mail.EmailServerLogin);
                case PANotificationType.EmailServerPassword: return new NotificationSetting(mail.EmailServerPassword);
                default: return null;
            }
        }
    }
}

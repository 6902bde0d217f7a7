/*
 * Ids of the notification mails, followed by the ids of the notification settings.
 */
namespace BrareTra.RALNOTEC.Notifications
{
    internal enum PANotificationType
    {
        TestEmail,
        JobRouted,
        JobReleaseCancelled,
        GoogleRegistration,
        JobReleaseCode,
        LicenseWarning,
        LicenseError,
        LicenseUsersWarning,
        TaskFinished,
        JobReleased,
        UserLimitExceeded,
        TestMessage,

        // the notification settings, by these ids (NotificationSettings.GetSetting)
        LicenseAlert,
        ContactUsReply,
        EmailFrom,
        EmailServerHost,
        EmailServerPort,
        EmailServerSSL,
        EmailServerUsername,
        EmailServerPassword,
        DebugMode
    }
}

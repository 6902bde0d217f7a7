/*
 * Sends the application's notification mails. Each notification method loads the template for its
 * type, writes its arguments into the template's variables and passes it to SendTemplateEmail.
 * SendCustomEmail instead sends mail that the caller has built. Both send paths read the server
 * settings, logo and sender choice from the settings provider on every call, switch the thread to
 * en-US when its decimal separator is not ".", and return false without sending when the server
 * settings are incomplete. Templates are loaded fresh for each mail, so values set for one mail
 * never carry into the next.
 */
using System;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using NLog;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Notifications
{
    public class NotificationService : INotificationService
    {
        /// <summary>
        /// Where user task starts and cancellations are reported (the site's WinEventNotifyTaskService sets itself here).
        /// </summary>
        public static BrareTra.Web.Infrastructure.INotifyTaskService NotifyTask { get; set; }

        /// <summary>
        /// Source of every setting read here; each setting is looked up by casting a
        /// PANotificationType to its id.
        /// </summary>
        private Models.INotificationSettingsProvider _provider;
        private ILogger logger;
        /// <summary>
        /// Its message is what GetLastError reports; null means there is nothing to report.
        /// </summary>
        private Exception _lastException = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationService"/> class.
        /// </summary>
        /// <param name="provider">Provider for notification settings.</param>
        public NotificationService(Models.INotificationSettingsProvider provider)
        {
            _provider = provider;
            logger = LogManager.GetCurrentClassLogger();
        }

        public bool TestMessage()
        {
            // Sends the test template to the configured notification address, which may be a
            // ";"-separated list. When the provider has no email settings, the address is null.
            EmailTemplate emailTemplate = GetTemplate(PANotificationType.TestMessage);
            return SendTemplateEmail(_provider.GetEmailSettings()?.EmailAddressNotifications, emailTemplate);
        }

        /// <summary>
        /// Notifies the user that the job has been routed.
        /// </summary>
        /// <param name="routed">The routed job.</param>
        /// <param name="routedTo">The printer the job was routed to.</param>
        /// <param name="userEmail">Email Address.</param>
        /// <param name="userName">User name of job.</param>
        /// <returns>True on success.</returns>
        public bool JobRouted(Models.SecureJob routed, string routedTo, string userEmail, string userName)
        {
            // First throws when the template lacks any of these variables. Matching by Contains
            // takes the first variable whose name includes the given text.
            var emailTemplate = GetTemplate(PANotificationType.JobRouted);
            emailTemplate.EmailVariables.First(item => item.Name.Contains(@"$$JobRoutedDate")).Value = Convert.ToString(routed.Timestamp);
            emailTemplate.EmailVariables.First(item => item.Name.Contains(@"$$WorkstationName")).Value = routed.WorkstationRouted;
            emailTemplate.EmailVariables.First(item => item.Name.Contains(@"$$PrinterName")).Value = routedTo;
            emailTemplate.EmailVariables.First(item => item.Name.Contains(@"$$UserName")).Value = userName;

            return SendTemplateEmail(userEmail, emailTemplate);
        }

        /// <summary>
        /// Notifies the user that the job has been released.
        /// </summary>
        /// <param name="routed">The routed job.</param>
        /// <param name="releasedTo">The released to ip address.</param>
        /// <param name="userEmail">Email Address.</param>
        /// <param name="userName">User name of job.</param>
        /// <returns>True on success.</returns>
        public bool JobReleased(Models.SecureJob routed, string releasedTo, string userEmail, string userName)
        {
            var emailTemplate = GetTemplate(PANotificationType.JobReleased);
            emailTemplate.EmailVariables.First(item => item.Name.Contains(@"$$JobReleasedDate")).Value = Convert.ToString(routed.Timestamp); 
            emailTemplate.EmailVariables.First(item => item.Name.Contains(@"$$WorkstationName")).Value = routed.WorkstationRouted;
            emailTemplate.EmailVariables.First(item => item.Name.Contains(@"$$UserName")).Value = userName;
            emailTemplate.EmailVariables.First(item => item.Name.Contains(@"$$PrinterName")).Value = releasedTo;

            // Matches the first non-empty text between "[" and "]" in the subject without the
            // brackets, so the brackets stay. Every occurrence of that text in the subject is then
            // replaced. Example: "Released to [Printer]" with releasedTo "Lab1" becomes "Released
            // to [Lab1]".
            var foundMatchGroup = new System.Text.RegularExpressions.Regex(@"(?<=\[).+?(?=\])", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Match(emailTemplate.Subject);
            if (foundMatchGroup.Success)
            {
                emailTemplate.Subject = emailTemplate.Subject.Replace(foundMatchGroup.Value, releasedTo);
            }

            return SendTemplateEmail(userEmail, emailTemplate);
        }

        public bool JobReleaseCancelled(string userEmail, string userName)
        {
            var emailTemplate = GetTemplate(PANotificationType.JobReleaseCancelled);
            // SetVariable matches part of the name, ignoring case, and does nothing when the
            // variable is missing.
            emailTemplate.SetVariable(@"$$UserName", userName);

            var sendOK = SendTemplateEmail(userEmail, emailTemplate);

            // the notification address gets a copy when it isn't the user's
            var adminEmailAddress = _provider.GetEmailSettings()?.EmailAddressNotifications;
            // The addresses are compared as whole strings, ignoring case, and the same filled
            // template is sent a second time.
            if (!string.IsNullOrWhiteSpace(adminEmailAddress) && !string.Equals(userEmail, adminEmailAddress, StringComparison.OrdinalIgnoreCase))
            {
                sendOK = SendTemplateEmail(adminEmailAddress, emailTemplate);
            }
            // Holds the result of the last send, so when the copy goes out, its outcome replaces
            // that of the user's mail.
            return sendOK;
        }

        /// <summary>
        /// Sends registration email to the specfied email address.
        /// </summary>
        /// <param name="googleEmailAddress">The google email address of the user to receive the registration email.</param>
        /// <param name="registrationUrl">The generated URL for the user to click and go to the registration web page to fill out their details</param>
        /// <returns>True on success.</returns>
        public bool GoogleRegister(string googleEmailAddress, string registrationUrl)
        {
            var emailTemplate = GetTemplate(PANotificationType.GoogleRegistration);
            emailTemplate.SetVariable(@"$$RegistrationUrl", registrationUrl);

            return SendTemplateEmail(googleEmailAddress, emailTemplate);
        }

        public bool JobReleaseCode(string emailAddress, string releaseCode)
        {
            var emailTemplate = GetTemplate(PANotificationType.JobReleaseCode);
            emailTemplate.SetVariable(@"$$ReleaseCode", releaseCode);

            return SendTemplateEmail(emailAddress, emailTemplate);
        }

        public bool TaskFinished(string emailAddress, string taskName, string taskClass, string runResult, string message, string finishTime, string runTime)
        {
            var emailTemplate = GetTemplate(PANotificationType.TaskFinished);
            // Unlike the methods above, each variable here is matched by its exact name and
            // skipped when the template does not define it.
            var emailVariableTaskName = emailTemplate.EmailVariables.Where(item => item.Name.Equals(@"$$TaskName")).FirstOrDefault();
            if (emailVariableTaskName != null)
            {
                emailVariableTaskName.Value = taskName; 
            }

            var emailVariableTaskClassType = emailTemplate.EmailVariables.Where(item => item.Name.Equals(@"$$TaskClassType")).FirstOrDefault();
            if (emailVariableTaskClassType != null)
            {
                emailVariableTaskClassType.Value = taskClass;
            }

            var emailVariablStatus = emailTemplate.EmailVariables.Where(item => item.Name.Equals(@"$$Status")).FirstOrDefault();
            if (emailVariablStatus != null)
            {
                emailVariablStatus.Value = runResult;
            }

            var emailVariablMessage = emailTemplate.EmailVariables.Where(item => item.Name.Equals(@"$$Message")).FirstOrDefault();
            if (emailVariablMessage != null)
            {
                emailVariablMessage.Value = message;
            }

            var emailVariableFinishTime = emailTemplate.EmailVariables.Where(item => item.Name.Equals(@"$$FinishTime")).FirstOrDefault();
            if (emailVariableFinishTime != null)
            {
                emailVariableFinishTime.Value = finishTime;
            }

            var emailVariableDuration = emailTemplate.EmailVariables.Where(item => item.Name.Equals(@"$$Duration")).FirstOrDefault();
            if (emailVariableDuration != null)
            {
                emailVariableDuration.Value = runTime;
            }

            return SendTemplateEmail(emailAddress, emailTemplate);
        }

        public string GetLastError()
        {
            return _lastException != null ? _lastException.Message : string.Empty;
        }

        public bool LicensingIssue(Models.PALicenseState state, int daysRemaining)
        {
            // The LicenseAlert setting both switches these mails on and holds the recipient
            // address in its Value.
            var licenseSettingEntry = _provider.GetSetting((int)PANotificationType.LicenseAlert);
            if ((!licenseSettingEntry.Enabled) || string.IsNullOrWhiteSpace(licenseSettingEntry.Value))
            {
                return false;
            }

            var emailTemplate = GetTemplate(PANotificationType.LicenseWarning);
            // Trial and Expired each get their own subject and status text; any other state is
            // treated as a license not yet entered.
            if (state == Models.PALicenseState.Trial)
            {
                emailTemplate.Subject = "Your trial of NormeVio NG /BrareTra will expire in a few days";
                emailTemplate.EmailVariables.First(item => item.Name.Contains(@"$$Status")).Value = "Your trial has expired.";
            }
            else if (state == Models.PALicenseState.Expired)
            {
                emailTemplate.Subject = "Your license has expired";
                emailTemplate.EmailVariables.First(item => item.Name.Contains(@"$$Status")).Value = "Your license has now expired.";
            }
            else
            {
                emailTemplate.Subject = "Your license has not yet been entered";
                emailTemplate.EmailVariables.First(item => item.Name.Contains(@"$$Status")).Value = "Your license has not yet been entered.";
            }

            emailTemplate.EmailVariables.First(item => item.Name.Contains(@"$$DaysRemaining")).Value = daysRemaining.ToString();

            return SendTemplateEmail(licenseSettingEntry.Value, emailTemplate);
        }

        public bool UserWarning(string emailAddress, string userName, string limitExceeded, long currentValue, long maxValue, string message)
        {
            var emailTemplate = GetTemplate(PANotificationType.UserLimitExceeded);
            // These are exact-name matches, and First throws when the template lacks any of these
            // five variables.
            emailTemplate.EmailVariables.Where(item => item.Name.Equals(@"$$UserFirstName")).First().Value = userName;
            emailTemplate.EmailVariables.Where(item => item.Name.Equals(@"$$LimitExceeded")).First().Value = limitExceeded;
            emailTemplate.EmailVariables.Where(item => item.Name.Equals(@"$$CurrentValue")).First().Value = currentValue.ToString();
            emailTemplate.EmailVariables.Where(item => item.Name.Equals(@"$$MaxValue")).First().Value = maxValue.ToString();
            emailTemplate.EmailVariables.Where(item => item.Name.Equals(@"$$Message")).First().Value = message;

            return SendTemplateEmail(emailAddress, emailTemplate);
        }

        /// <summary>
        /// Licensings the user issue.
        /// </summary>
        /// <returns></returns>
        public bool LicensingUserIssue()
        {
            // The template is loaded before the setting check, so the resource is read even when
            // the alert is off.
            var emailTemplate = GetTemplate(PANotificationType.LicenseUsersWarning);

            var foundUpdateUserCapacityAlert = _provider.GetSetting((int)PANotificationType.LicenseAlert);
            // Uses the same LicenseAlert setting as LicensingIssue: a missing, disabled or blank
            // setting means no mail is sent and the method returns false.
            if ((foundUpdateUserCapacityAlert == null) || !(foundUpdateUserCapacityAlert.Enabled) || string.IsNullOrWhiteSpace(foundUpdateUserCapacityAlert.Value))
            {
                return false;
            }

            emailTemplate.EmailVariables.First(item => item.Name.Contains(@"$$LicenseCapacity")).Value = "Identified the current user capacity has reached one of the following";
            emailTemplate.EmailVariables.First(item => item.Name.Contains(@"$$CurrentLicenseCapacity")).Value = "The maximum supported user capacity";
            
            return SendTemplateEmail(foundUpdateUserCapacityAlert.Value, emailTemplate);
        }

        /// <summary>
        /// Creates and sends a custom email based on the provided <paramref name="emailInfo"/>
        /// </summary>
        /// <param name="emailInfo">Custom email info.</param>
        /// <returns>true if the email was sent, otherwise false.</returns>
        public bool SendCustomEmail(CustomEmailInfo emailInfo)
        {
            // The configured EmailFrom must still be set for settings to be returned, even though
            // this mail is sent from emailInfo.From rather than from that address.
            Models.EmailServerSettings emailSettings = GetEmailTLSSettings();

            Models.EmailLogo logo = GetLogo();

            IEmailSender emailSender = GetEmailSender();

            // Changes the thread's culture beyond this call, and does so even when nothing is sent
            // afterwards.
            if (Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".")
            {
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            }

            // Without usable server settings nothing is sent and this returns false, as
            // SendTemplateEmail does.
            if (emailSettings != null)
            {
                //Configure the reply to email address based on the system settings
                string replyToAddress = string.Empty;
                // Replies go to the ContactUsReply address when that setting is enabled and
                // non-blank; otherwise an empty reply-to is passed.
                var setting = _provider.GetSetting((int)PANotificationType.ContactUsReply);
                if ((setting != null) && setting.Enabled && !string.IsNullOrWhiteSpace(setting.Value))
                {
                    replyToAddress = setting.Value;
                }

                // To, CC and attachments go through as lists, whereas the template path passes one
                // comma-joined address string.
                return emailSender.SendEmail(emailSettings, emailInfo.From, emailInfo.To, emailInfo.CC, null, replyToAddress, emailInfo.Subject, emailInfo.Message, false, logo, emailInfo.FileAttachments);
            }

            return false;
        }

        public System.Threading.Tasks.Task<Models.ValidateResult> SendCustomMessageAsync(CustomEmailInfo emailInfo)
        {
            // Runs synchronously and returns an already completed task.
            var sent = SendCustomEmail(emailInfo);
            // Trim drops the trailing space when GetLastError is empty, leaving "The e-mail could
            // not be sent.".
            return System.Threading.Tasks.Task.FromResult(sent ? Models.ValidateResult.Passed() : new Models.ValidateResult(false, ("The e-mail could not be sent. " + GetLastError()).Trim()));
        }

        private EmailTemplate GetTemplate(PANotificationType notifyType)
        {
            // Returns null when no resource exists for the type.
            return EmailTemplateManager.GetTemplate(notifyType);
        }

        /// <summary>
        /// Sends one template mail to the recipients, who are also the reply-to addresses, from
        /// the configured EmailFrom address.
        /// </summary>
        private bool SendTemplateEmail(string emailAddress, EmailTemplate emailTemplate)
        {
            Models.EmailServerSettings emailSettings = GetEmailTLSSettings();
            Models.EmailLogo logo = GetLogo();
            IEmailSender emailSender = GetEmailSender();

            if (Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".")
            {
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            }

            if (emailSettings != null)
            {
                // TestMessage passes the notification addresses, a list separated by ';' as the
                // settings take it; the mail addresses separate them by ','.
                emailAddress = emailAddress?.Replace(';', ',');
                // Example: "first;second" becomes "first,second", and a null address stays null.
                // That single string is both the only recipient and the reply-to. Subject and body
                // are read with their variables filled in, and null is passed where
                // SendCustomEmail passes CC and attachments.
                return emailSender.SendEmail(emailSettings, emailSettings.EmailFrom, new[] { emailAddress }, null, null, emailAddress, emailTemplate.SubjectWithVariables, emailTemplate.BodyWithVariables, true, logo, null);
            }

            return false;
        }

        private Models.EmailServerSettings GetEmailTLSSettings()
        {
            // The EmailFrom setting gates everything: when it is missing, disabled or blank, no
            // settings are built and both send paths send nothing.
            var setting = _provider.GetSetting((int)PANotificationType.EmailFrom);
            if ((setting != null) && setting.Enabled && (!string.IsNullOrWhiteSpace(setting.Value)))
            {
                Models.EmailServerSettings settings = new Models.EmailServerSettings();
                // retrieve notification settings
                settings.EmailServerHost = _provider.GetSetting((int)PANotificationType.EmailServerHost).Value;
                // A blank host also yields null, so nothing is sent.
                if (string.IsNullOrWhiteSpace(settings.EmailServerHost))
                {
                    return null;
                }
                int tmpInt = 25;
                // TryParse writes 0 on failure, so the check below restores 25: "587" gives 587,
                // while "abc" or "-1" gives 25. The ushort cast keeps only the low 16 bits, so
                // 70000 becomes 4464.
                int.TryParse(_provider.GetSetting((int)PANotificationType.EmailServerPort).Value, out tmpInt);
                if (tmpInt <= 0) tmpInt = 25;
                settings.EmailServerPort = (ushort)tmpInt;

                // SSL is on only for the text "yes" in any letter case; any other value, including
                // "true", turns it off.
                settings.EmailServerSSL = string.Equals(_provider.GetSetting((int)PANotificationType.EmailServerSSL).Value, "yes", StringComparison.OrdinalIgnoreCase);

                // Username and password are stored with surrounding whitespace trimmed.
                settings.EmailServerUsername = _provider.GetSetting((int)PANotificationType.EmailServerUsername).Value.Trim();
                settings.EmailServerPassword = _provider.GetSetting((int)PANotificationType.EmailServerPassword).Value.Trim();

                settings.EmailFrom = setting.Value.Trim();

                return settings;
            }
            else
            {
                return null;
            }
        }

        private Models.EmailLogo GetLogo()
        {
            return _provider.GetEmailLogo();
        }

        private IEmailSender GetEmailSender()
        {
            // A DebugMode setting that is enabled and has the value "yes", in any case, selects
            // EmailDebugSender; anything else selects EmailSender. A new sender is created for
            // every mail.
            var setting = _provider.GetSetting((int)PANotificationType.DebugMode);
            if ((setting != null) && setting.Enabled && string.Equals(setting.Value, "yes", StringComparison.OrdinalIgnoreCase))
            {
                return new EmailDebugSender();
            }
            else
            {
                return new EmailSender();
            }
        }
    }
}

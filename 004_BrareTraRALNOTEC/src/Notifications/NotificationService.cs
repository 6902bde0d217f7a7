/*
 * Builds notification e-mails for print job routing, release and cancellation, registration links,
 * release codes, finished tasks and licensing problems, and sends them through
 * SystemNetMailSender. Each public event method fills a BasicNotificationInfo or
 * LicensingNotificationInfo and calls SendEmailTemplate. That call loads the template for the
 * notification type from the settings provider, reads its body file, replaces [[TOKEN]]
 * placeholders and hands the template, server settings and logo to the sender. The helpers log
 * their exceptions instead of throwing, and when one of them yields null nothing is sent and false
 * is returned. SendCustomEmail skips templates and forwards caller-supplied content after logging
 * it to the database.
 */
using System;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using NLog;
using System.Collections.Generic;
using System.IO;
using System.Data.SqlClient;
using BrareTra.RALNOTEC.Models.DB;

namespace BrareTra.RALNOTEC.Notifications
{
  public class NotificationService : INotificationService
    {
        /// <summary>
        /// Source of the admin address, system info, notification settings, templates and licensing
        /// info. It is queried again on every send and nothing is cached here.
        /// </summary>
        private INotificationSettingsProvider _settingsProvider;
        private ILogger _log;
        #region INotificationService Members

        /// <summary>
        /// Set only by GetEmailTemplate when notification settings are missing. Nothing in this
        /// class resets it, so GetLastError can report a failure from an earlier send.
        /// </summary>
        private Exception _lastError;

        public NotificationService(INotificationSettingsProvider provider)
        {
            _settingsProvider = provider;
            _log = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Sends the Test template to the admin address and passes null as the notification info.
        /// </summary>
        public bool TestMessage()
        {
            var emailAddress = _settingsProvider.GetNotificationEmail();

            var sendOK = SendEmailTemplate(emailAddress, PANotificationType.Test, null);
            return sendOK;
        }

        /// <summary>
        /// The user is mailed first. The admin gets a copy only when the two address strings differ
        /// by ordinal comparison, so addresses that differ only in case get two mails. The returned
        /// flag is the result of the last send made.
        /// </summary>
        public bool JobRouted(SecureJob routed, string routedTo, string userEmail, String userName)
        {
            var adminEmailAddress = _settingsProvider.GetNotificationEmail();
            bool sendOK; 
            
            // send a notification
            var toSend = new BasicNotificationInfo();
            toSend.TimeStamp = DateTime.Now.ToString();
            toSend.NotificationType = PANotificationType.JobRouted;
            toSend.Message = "Job                " + routed.JobFileName + "\r\n";
            toSend.Message += "Printer Release From: " + routed.PrinterName + "\r\n";
            toSend.Message += "To:                 " + routedTo + "\r\n";
            toSend.Message += "Routed by:          " + routed.UserDomain + "\\" + routed.WindowsUser;

            sendOK = SendEmailTemplate(userEmail, PANotificationType.JobRouted, toSend);

            var systemInfo = _settingsProvider.GetSystemInfo();
            // The info object is shared by both sends. AdminPack is set only after the user's copy
            // has gone out, so only the admin copy can carry it, and only on HSS systems whose job
            // routing is release or disk, in any letter case.
            if (systemInfo.Type == PaSystemType.HSS && (routed.Routing.ToLower() == "release" || routed.Routing.ToLower() == "disk"))
            {
                toSend.AdminPack = routed.JobFileName + " " + routedTo;
            }
            else
            {
                toSend.AdminPack = "";
            }

            // notify the admin if desired
            if (userEmail != adminEmailAddress)
            {
                sendOK = SendEmailTemplate(adminEmailAddress, PANotificationType.JobRouted, toSend);
            }
            return sendOK;
        }
        /// <summary>
        /// Follows the same user-then-admin pattern as JobRouted, without AdminPack. The message
        /// names only WindowsUser, without the domain.
        /// </summary>
        public bool JobReleased(SecureJob routed, string releasedTo, string userEmail, string userName)
        {
            var adminEmailAddress = _settingsProvider.GetNotificationEmail();
            bool sendOK; 

            // send a notification
            var toSend = new BasicNotificationInfo();
            toSend.TimeStamp = DateTime.Now.ToString();
            toSend.NotificationType = PANotificationType.JobReleased;
            toSend.Message = "Job            " + routed.JobFileName + "\r\n";
            toSend.Message += "Printer Release From: " + routed.PrinterName + "\r\n";
            toSend.Message += "To:             " + releasedTo + "\r\n";
            toSend.Message += "Released by:    " + routed.WindowsUser;
        
            sendOK = SendEmailTemplate(userEmail, PANotificationType.JobReleased, toSend);

            // notify the admin if desired
            if (userEmail != adminEmailAddress)
            {
                sendOK = SendEmailTemplate(adminEmailAddress, PANotificationType.JobReleased, toSend);
            }

            return sendOK;
        }

        public bool JobReleaseCancelled(string userEmail, String userName)
        {
            var adminEmailAddress = _settingsProvider.GetNotificationEmail();
            bool sendOK;

            // send a notification
            var toSend = new BasicNotificationInfo();
            toSend.TimeStamp = DateTime.Now.ToString();
            toSend.NotificationType = PANotificationType.ReleaseCancelled;
            // The user name is resolved through AdUser.FromUserName so the mail shows a display
            // name instead of the raw account name.
            var adUser = AdUser.FromUserName(userName);
            toSend.Message = "Release cancelled by: " + adUser.DisplayName;

            sendOK = SendEmailTemplate(userEmail, PANotificationType.ReleaseCancelled, toSend);

            // notify the admin if desired
            if (userEmail != adminEmailAddress)
            {
                sendOK = SendEmailTemplate(adminEmailAddress, PANotificationType.ReleaseCancelled, toSend);
            }
            return sendOK;
        }

        /// <summary>
        /// Goes only to the given address, with no admin copy. Message is left unset; only the
        /// timestamp and RegistrationUrl are filled.
        /// </summary>
        public bool GoogleRegister(string googleEmailAddress, string registrationUrl)
        {
            // send a notification
            var toSend = new BasicNotificationInfo();
            toSend.TimeStamp = DateTime.Now.ToString();
            toSend.NotificationType = PANotificationType.GoogleRegistration;
            toSend.RegistrationUrl = registrationUrl;
            var sendOK = SendEmailTemplate(googleEmailAddress, PANotificationType.GoogleRegistration, toSend);
            return sendOK;
        }

        public bool JobReleaseCode(string emailAddress, string releaseCode)
        {
            var toSend = new BasicNotificationInfo();
            toSend.TimeStamp = DateTime.Now.ToString();
            toSend.NotificationType = PANotificationType.ReleaseCode;
            toSend.Message = "The secure release code for your device is: " + releaseCode;
            var sendOK = SendEmailTemplate(emailAddress, PANotificationType.ReleaseCode, toSend);
            return sendOK;
        }

        /// <summary>
        /// The timestamp is the caller's finishTime rather than the current time.
        /// </summary>
        public bool TaskFinished(string emailAddress, string taskName, string taskClass, string runResult, string message, String finishTime, String runTime)
        {
            var toSend = new BasicNotificationInfo();
            toSend.TimeStamp = finishTime;
            toSend.NotificationType = PANotificationType.TaskFinished;
            toSend.Message = "Task: " + taskClass;
            toSend.Message += "\r\n";
            toSend.Message += "Finish: " + finishTime;
            toSend.Message += "\r\n";
            toSend.Message += "Duration: " + runTime;
            toSend.Message += "\r\n";
            toSend.Message += "Result: " + runResult;
            // Only an exactly empty message suppresses the Notes line; a null message still adds
            // "Notes: " with nothing after it.
            if(message != "")
            {
                toSend.Message += "\r\n";
                toSend.Message += "Notes: " + message;
            }
            var sendOK = SendEmailTemplate(emailAddress, PANotificationType.TaskFinished, toSend);
            return sendOK;
        }

        public string GetLastError()
        {
            // Returns an empty string when no error has been recorded.
            return _lastError == null ? "" : _lastError.Message;
        }

        /// <summary>
        /// Licensing mail goes only to the admin address. DaysRemaining is kept as text so that the
        /// DAYSREMAINING token handler can detect "0".
        /// </summary>
        public  bool LicensingIssue(PALicenseState state, int daysRemaining)
        {
            var toSend = new LicensingNotificationInfo
                             {
                                 TimeStamp = DateTime.Now.ToString(),
                                 Status = state,
                                 DaysRemaining =  daysRemaining.ToString(),
                                 NotificationType = PANotificationType.LicensingIssue,
                                 Message = ("" +
                                         "If you have any questions or need assistance to resolve this issue, please contact Contoso Sales at 555-0100 option #2. \r\n" +
                                         "Or visit: https://support.example/")

                             };
            var emailAddress = _settingsProvider.GetNotificationEmail();
            var sendOK = SendEmailTemplate(emailAddress, PANotificationType.LicensingIssue, toSend);
            return sendOK;
        }

        public bool LicensingUserIssue()
        {
            // DaysRemaining stays null because SyncBodyTextWithInfo blanks DAYSREMAINING for
            // LicensingUserIssue.
            var toSend = new LicensingNotificationInfo
            {
                TimeStamp = DateTime.Now.ToString(),
                DaysRemaining = null,
                NotificationType = PANotificationType.LicensingUserIssue,
                Message = ("" +
                        "If you have any questions or need assistance to resolve this issue, please contact Contoso Sales at 555-0100 option #2\r\n" +
                        "Or visit: https://support.example/")

            };
            var emailAddress = _settingsProvider.GetNotificationEmail();
            var sendOK = SendEmailTemplate(emailAddress, PANotificationType.LicensingUserIssue, toSend);
            return sendOK;
        }

        /// <summary>
        /// Recipients are taken from emailInfo.AddressList when it has entries, otherwise from the
        /// admin address. The sender receives emailInfo itself and addresses the message from its
        /// AddressList, so the list built here only feeds the database log.
        /// </summary>
        public bool SendCustomEmail(CustomEmailInfo emailInfo)
        {
            var ret = false;
            var emailInfoList = new List<string>();
            
            if (null != emailInfo && null != emailInfo.AddressList && emailInfo.AddressList.Any())
            {
                emailInfoList.AddRange(emailInfo.AddressList.Select(email => email.Address));
            }
            else
            {
                var emailAddress = _settingsProvider.GetNotificationEmail();
                emailInfoList.Add(emailAddress);
            }

            // The body, comma-joined recipients and subject are logged before any send, so the log
            // entry exists even when sending fails.
            using (var db = new PaEntities())
            {
                db.LogCustomEmail(emailInfo.Body, string.Join(",", emailInfoList), emailInfo.Subject);
            }

            var sendEmailTemplate = GetEmailSender();
            var emailServerSettings = GetEmailServerSettings();
            var emailLogo = GetEmailLogo();

            // All three helpers must return non-null, otherwise false is returned without sending.
            if (null != sendEmailTemplate && null != emailServerSettings && null != emailLogo)
            {
                ret = sendEmailTemplate.SendCustomEmail(emailServerSettings, emailLogo, emailInfo);
            }

            return ret;
        }

        #endregion

        #region PRIVATE

        /// <summary>
        /// Each call sends one template to one address. The template body is re-read from its file
        /// when settings exist and the file is present, then its tokens are filled in place before
        /// sending.
        /// </summary>
        private bool SendEmailTemplate(string emailAddress, PANotificationType templateType, IBasicNotification toSend)
        {
            var ret = false;
            
            var emailTemplate = GetEmailTemplate(templateType);
            if (null != emailTemplate)
            {
                SyncBodyTextWithInfo(emailTemplate, toSend);
                var sendEmailTemplate = GetEmailSender();
                var emailServerSettings = GetEmailServerSettings();
                var emailLogo = GetEmailLogo();

                if (null != sendEmailTemplate && null != emailServerSettings && null != emailLogo)
                {
                    ret = sendEmailTemplate.SendEmailTemplate(emailServerSettings, emailLogo, new List<string>() { emailAddress }, emailTemplate);
                }
            }

            return ret;
        }

        /// <summary>
        /// Replaces each [[TOKEN]] from EmailTemplate.TokenList in the template body with a value
        /// from the notification info and writes the result back to template.BodyText.
        /// </summary>
        private void SyncBodyTextWithInfo(EmailTemplate template, IBasicNotification toSend)
        {
            var tokenValue = string.Empty;
            var bodyText = template.BodyText;

            // An empty body leaves the template as it is.
            if (string.IsNullOrEmpty(bodyText)) return;
            
            // tokenValue is not reset between tokens, so a token without a case below is replaced
            // by whatever value the previous token received. Replace is case-sensitive and
            // replaces every occurrence.
            foreach (var token in EmailTemplate.TokenList)
            {
                switch (token)
                {
                    case "TIMESTAMP":
                        {
                            tokenValue = toSend.TimeStamp;
                            break;
                        }
                    case "MESSAGE":
                        {
                            tokenValue = toSend.Message;
                            break;
                        }
                    case "DAYSREMAINING":
                        {
                            // LicensingUserIssue gets a blank value. Every other notification type
                            // is cast to LicensingNotificationInfo here, so only templates used
                            // with that info class should contain DAYSREMAINING.
                            if (toSend.NotificationType == PANotificationType.LicensingUserIssue)
                            {
                                tokenValue = "";
                                break;
                            }
                            tokenValue = ((LicensingNotificationInfo)toSend).DaysRemaining;
                            tokenValue = string.IsNullOrEmpty(tokenValue) ? string.Empty : tokenValue;

                            // A value of "0" becomes a status word from the current licensing
                            // info: Expired gives "Expired" and GracePeriod gives "Grace Period
                            // Expired". Any other status, or missing licensing info, leaves "0".
                            if (0 == string.Compare(tokenValue, "0", StringComparison.OrdinalIgnoreCase))
                            {
                                var licensingInfo = _settingsProvider.GetLicensingInfo();

                                if (null != licensingInfo)
                                {
                                    switch (licensingInfo.License.Status)
                                    {
                                        case PALicenseState.Expired:
                                            {
                                                tokenValue = "Expired";
                                                break;
                                            }
                                        case PALicenseState.GracePeriod:
                                            {
                                                tokenValue = "Grace Period Expired";
                                                break;
                                            }
                                    }
                                }
                            }
                            break;
                        }
                }
                bodyText = bodyText.Replace("[[" + token + "]]", tokenValue);
            }

            template.BodyText = bodyText;
        }



        /// <summary>
        /// When settings are missing, the error is recorded but the template is still looked up;
        /// its body is just not loaded from disk. Because &amp; evaluates both sides, File.Exists
        /// runs even without settings. Exceptions are logged, and whatever template was found,
        /// possibly null, is returned.
        /// </summary>
        private EmailTemplate GetEmailTemplate(PANotificationType templateType)
        {
            EmailTemplate ret = null;

            // get the notification settings
            var settingsOK = true;
            var settings = _settingsProvider.GetNotificationSettings();

            if (null == settings)
            {
                settingsOK = false;
                _lastError = new ApplicationException("No notification settings could be found");
            }
       
            try
            {


                var templates = _settingsProvider.GetEmailTemplates();
                ret = templates.Get(templateType);

                if (true == settingsOK & true == File.Exists(ret.Path))
                {
                    ret.BodyText = File.ReadAllText(ret.Path);
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// A missing port becomes 0, and the password is copied only when IsPasswordRequired is
        /// true. When settings are null the property access throws, which is logged, and null is
        /// returned.
        /// </summary>
        private EmailServerSettings GetEmailServerSettings ()
        {
            EmailServerSettings ret = null;
            try
            {
                var settings = _settingsProvider.GetNotificationSettings();

                ret = new EmailServerSettings
                {
                    Sender = settings.SenderEmailAddress,
                    Alias = settings.SenderEmailAddressAlias,
                    Server = settings.SMTPEmailServerAddress,
                    Port = settings.SMTPEmailServerPort.HasValue ? settings.SMTPEmailServerPort.Value : 0,
                    SecurityType = settings.SecurityType,
                    IsPasswordRequired = settings.IsPasswordRequired
                };
                
                if (true == ret.IsPasswordRequired)
                {
                    ret.Password = settings.SMTPEmailServerPassword;
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// Returns the logo held by the template set, or null when reading the templates throws.
        /// </summary>
        private EmailLogo GetEmailLogo()
        {
            EmailLogo ret = null;
            try
            {
                var templates = _settingsProvider.GetEmailTemplates();
                ret = templates.Logo;
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message);
            }

                return ret;
        }

        /// <summary>
        /// A new sender is created for every send.
        /// </summary>
        private IEmailSender GetEmailSender()
        {
            IEmailSender ret = null;
            try
            {
                ret = new SystemNetMailSender();
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message);
            }

            return ret;
        }

        #endregion
    }
}

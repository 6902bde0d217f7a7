/*
 * Tests NotificationService against a small SMTP server on the loopback address. Settings feeds
 * the service a mail configuration that each test sets, no logo and the invariant culture.
 * ReceiveOneMail plays the server side of one session and collects every command and message line,
 * so the test can search the raw text for the recipient and subject.
 */
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Notifications;
using Xunit;

namespace BrareTra.Tests
{
    public class NotificationTests
    {
        private class Settings : INotificationSettingsProvider
        {
            public EmailServerSettings Mail;
            public EmailServerSettings GetEmailSettings() => Mail;
            public EmailLogo GetEmailLogo() => null;
            public CultureInfo GetSystemCulture() => CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// A local SMTP listener: answers one session and returns what the client sent.
        /// </summary>
        internal static async Task<string> ReceiveOneMail(TcpListener listener)
        {
            using (var client = await listener.AcceptTcpClientAsync())
            using (var stream = client.GetStream())
            using (var reader = new StreamReader(stream, Encoding.ASCII))
            using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                var received = new StringBuilder();
                // The greeting goes first because an SMTP client waits for it before sending its
                // first command.
                writer.WriteLine("220 localhost SMTP");
                string line;
                // Every command other than DATA and QUIT gets a plain 250 reply, which is enough
                // for a client to move on through HELO/EHLO, MAIL FROM and RCPT TO.
                while ((line = reader.ReadLine()) != null)
                {
                    received.AppendLine(line);
                    if (line.StartsWith("DATA"))
                    {
                        writer.WriteLine("354 go ahead");
                        // The message body runs until a line holding only "."; the null check ends
                        // the loop if the client closes the connection mid-message.
                        while ((line = reader.ReadLine()) != "." && line != null)
                            received.AppendLine(line);
                        writer.WriteLine("250 queued");
                    }
                    else if (line.StartsWith("QUIT"))
                    {
                        writer.WriteLine("221 bye");
                        // Returning after QUIT ends the session; the text returned holds the
                        // commands, headers and body in the order they arrived.
                        break;
                    }
                    else
                        writer.WriteLine("250 ok");
                }
                return received.ToString();
            }
        }

        [Fact]
        public async Task TaskFinishedMailReachesTheConfiguredServer()
        {
            // Port 0 lets the OS choose a free port, which is then read back and put into the mail
            // settings.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Not awaited yet: the accept is already pending before the service connects.
            var receiving = ReceiveOneMail(listener);

            var settings = new Settings
            {
                Mail = new EmailServerSettings
                {
                    EmailServer = "127.0.0.1",
                    EmailServerPort = (ushort)port,
                    EmailAddressSystem = "braretra@localhost",
                    EmailAddressNotifications = "admin@localhost"
                }
            };
            // The call returns only after the session ends, and only then is the received text
            // read.
            var sent = new NotificationService(settings).TaskFinished("admin@localhost", "Nightly export", "JobExport", "Success", "12 jobs", "01:00", "00:02");
            var mail = await receiving;
            listener.Stop();

            Assert.True(sent);
            Assert.Contains("RCPT TO:<admin@localhost>", mail);
            Assert.Contains("Task Nightly export finished: Success", mail);
        }

        [Fact]
        public void NoMailServerSetMeansNothingIsSent()
        {
            // With no EmailServer set, both calls return false.
            var settings = new Settings { Mail = new EmailServerSettings { EmailAddressNotifications = "admin@localhost" } };

            Assert.False(new NotificationService(settings).TestMessage());
            Assert.False(new NotificationService(settings).SendCustomEmail(new CustomEmailInfo { From = "rules@localhost", To = { "ann@localhost" }, Subject = "Prints", Message = "The report" }));
        }
    }
}

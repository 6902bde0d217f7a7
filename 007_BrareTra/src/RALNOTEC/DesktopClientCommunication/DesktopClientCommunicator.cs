/*
 * Sends commands to a peer process over a named pipe and, for some commands, waits for a single
 * reply. Each public Notify, Validate, Get or Display method builds a command object and
 * serializes it to XML. It wraps that text in a command shell that is serialized again, and writes
 * the result as UTF-8 bytes to the shared pipe stream. Connect must succeed first, because with no
 * connected pipe, commands are dropped and result methods get an empty reply. A one-slot semaphore
 * keeps each write, or write-then-read, exchange from overlapping another on the same stream.
 */
using User = BrareTra.RALNOTEC.ClientServices.User;
using ClientSettings = BrareTra.RALNOTEC.ClientServices.ClientSettings;
using NLog;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.DesktopClientCommunication
{
    public partial class DesktopClientCommunicator : IDesktopClientCommunicator
    {
        /// <summary>
        /// Shared by every send; when it is null or not connected, sends are skipped and _connected
        /// is set false.
        /// </summary>
        NamedPipeClientStream pipeStream;
        /// <summary>
        /// Created with a count of 1, so only one exchange touches the pipe at a time and a reply
        /// read cannot be taken by a different caller's request.
        /// </summary>
        SemaphoreSlim sem;
        /// <summary>
        /// Last observed pipe state, refreshed after each write or read and cleared on IOException.
        /// </summary>
        bool _connected;
        /// <summary>
        /// Shared by both serialization steps; omitting the XML declaration keeps the inner command
        /// text and the outer shell free of a declaration line.
        /// </summary>
        XmlWriterSettings settings;
        static ILogger logger = LogManager.GetLogger("BrareTra.RALNOTEC.DesktopClientCommunication.DesktopClientCommunicator");

        public DesktopClientCommunicator()
        {
            sem = new SemaphoreSlim(1);

            settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
        }

        /// <summary>
        /// Returns OpenPipe's result unchanged; timeoutMS defaults to 5000 milliseconds.
        /// </summary>
        public bool Connect(string remoteMachineName, string networkUserName, int timeoutMS = 5000)
        {
            return OpenPipe(remoteMachineName, networkUserName, timeoutMS);
        }

        public void Disconnect()
        {
            ClosePipe();
        }

        /// <summary>
        /// Fire-and-forget: no reply is read, and a failed write only shows up as _connected
        /// becoming false.
        /// </summary>
        public async Task NotifyJobReleasedAsync(SecureJob released, string releasedTo)
        {
            DesktopJobReleasedCommand command = new DesktopJobReleasedCommand();
            command.DesktopJob = released;
            command.ReleasedTo = releasedTo;
            string response = CreateCommandShell(SerializeCommand<DesktopJobReleasedCommand>(command));
            await SendCommandAsync(response).ConfigureAwait(false);
        }

        public async Task NotifyJobRoutedAsync(SecureJob routed, string routedTo)
        {
            DesktopJobRoutedCommand command = new DesktopJobRoutedCommand();
            command.DesktopJob = routed;
            command.RoutedTo = routedTo;
            string response = CreateCommandShell(SerializeCommand<DesktopJobRoutedCommand>(command));
            await SendCommandAsync(response).ConfigureAwait(false);
        }

        public async Task NotifyJobSecuredAsync(SecureJob secured)
        {
            DesktopJobSecuredCommand command = new DesktopJobSecuredCommand();
            command.DesktopJob = secured;
            string response = CreateCommandShell(SerializeCommand<DesktopJobSecuredCommand>(command));
            await SendCommandAsync(response).ConfigureAwait(false);
        }

        public async Task NotifyAppReleasedAsync()
        {
            DesktopAppReleasedCommand command = new DesktopAppReleasedCommand();
            string response = CreateCommandShell(SerializeCommand<DesktopAppReleasedCommand>(command));
            await SendCommandAsync(response).ConfigureAwait(false);
        }

        public async Task NotifyJobCancellationAsync(PAJobCancellationReason cancelReason)
        {
            // The enum goes over the wire as its integer value.
            DesktopAppJobCancellationCommand command = new DesktopAppJobCancellationCommand() { PAJobCancellationReason = (int)cancelReason };
            string response = CreateCommandShell(SerializeCommand<DesktopAppJobCancellationCommand>(command));
            await SendCommandAsync(response).ConfigureAwait(false);
        }

        /// <summary>
        /// The parameter named settings hides the XmlWriterSettings field inside this method only;
        /// serialization still uses the field.
        /// </summary>
        public async Task<User> ValidateUserAsync(ClientSettings settings)
        {
            DesktopValidateUserCommand command = new DesktopValidateUserCommand()
            {
                DesktopClientSettings = settings
            };
            string response = CreateCommandShell(SerializeCommand<DesktopValidateUserCommand>(command));
            string keyLogin = await SendCommandForResultAsync(response).ConfigureAwait(false);
            // Any non-empty reply is taken as the login name; an empty reply means no pipe, a
            // zero-byte read or an IOException, and yields null.
            if (!String.IsNullOrEmpty(keyLogin))
            {
                return new User(keyLogin, string.Empty, new UserSettings());
            }
            return null;
        }

        public async Task<bool> GetJobStartInfoAsync(DesktopJob job)
        {
            DesktopGetJobStartInfoCommand command = new DesktopGetJobStartInfoCommand();
            command.DesktopJob = job;
            string response = CreateCommandShell(SerializeCommand<DesktopGetJobStartInfoCommand>(command));
            string returnValue = await SendCommandForResultAsync(response).ConfigureAwait(false);
            bool updated = false;
            // An empty reply leaves job untouched and returns false; otherwise the reply is parsed
            // and its job options are written back into the caller's job in place.
            if (!String.IsNullOrEmpty(returnValue))
            {
                updated = true;
                DesktopJob updatedJob = DeserializeResponse<DesktopGetJobStartInfoResponse>(returnValue).DesktopJob;
                CopyJobSettings(job, updatedJob);
            }
            return updated;
        }

        public async Task<int> DisplayMessagesAsync(List<JobMessage> messages)
        {
            DesktopDisplayMessagesCommand command = new DesktopDisplayMessagesCommand
            {
                JobMessages = messages
            };
            string response = CreateCommandShell(SerializeCommand<DesktopDisplayMessagesCommand>(command));
            string x = await SendCommandForResultAsync(response).ConfigureAwait(false);
            // The reply is parsed as an integer, so "3" gives 3, while "abc" or an empty reply
            // gives 0.
            if (!String.IsNullOrEmpty(x))
            {
                int val;
                if (Int32.TryParse(x, out val))
                    return val;
                else return 0;
            }
            else
                return 0; // timeout or error
        }

        public async Task<bool> GetJobEndInfoAsync(DesktopJob job)
        {
            DesktopGetJobEndInfoCommand command = new DesktopGetJobEndInfoCommand();
            command.DesktopJob = job;
            string response = CreateCommandShell(SerializeCommand<DesktopGetJobEndInfoCommand>(command));
            string returnValue = await SendCommandForResultAsync(response).ConfigureAwait(false);
            bool updated = false;
            // Same in-place update as the start-info request, but the reply is read as the
            // end-info response type.
            if (!String.IsNullOrEmpty(returnValue))
            {
                updated = true;
                DesktopJob updatedJob = DeserializeResponse<DesktopGetJobEndInfoResponse>(returnValue).DesktopJob;
                CopyJobSettings(job, updatedJob);
            }
            return updated;
        }

        /// <summary>
        /// Overwrites only this fixed set of print options on target; every other field of target
        /// keeps its value.
        /// </summary>
        void CopyJobSettings(DesktopJob target, DesktopJob source)
        {
            target.XpsDimensions = source.XpsDimensions;
            // A zero copy count from the peer becomes 1, so a source value of 0 gives 1 and 3
            // stays 3.
            target.Copies = source.Copies == 0 ? 1 : source.Copies;
            target.Duplex = source.Duplex;
            target.Color = source.Color;
            target.Collate = source.Collate;
            target.ChargingCode = source.ChargingCode;
            target.UserSpecifiedTrayNumber = source.UserSpecifiedTrayNumber;
            target.UserSpecifiedCoverStock = source.UserSpecifiedCoverStock;
            target.UserSpecifiedImageStock = source.UserSpecifiedImageStock;
            target.UserSpecifiedCoverBackStock = source.UserSpecifiedCoverBackStock;
            target.UserSpecifiedCoverBackStockAction = source.UserSpecifiedCoverBackStockAction;
            target.UserSpecifiedTransparencyStock = source.UserSpecifiedTransparencyStock;
            target.UserSpecifiedTransparencyBackStock = source.UserSpecifiedTransparencyBackStock;
            target.UserSpecifiedStapleOption = source.UserSpecifiedStapleOption;
            target.WaterMarkSpecification = source.WaterMarkSpecification;
        }

        async Task SendCommandAsync(string command)
        {
            try
            {
                // The wait sits inside try so finally always releases the slot after the wait
                // returns, including when the write throws.
                await sem.WaitAsync().ConfigureAwait(false);
                if (pipeStream != null && pipeStream.IsConnected)
                {
                    var data = Encoding.UTF8.GetBytes(command);
                    await pipeStream.WriteAsync(data, 0, data.Length).ConfigureAwait(false); // Write the message to the pipe      
                    // The state is refreshed after the write because the peer may have closed the
                    // pipe during it.
                    _connected = pipeStream.IsConnected;
                }
                else
                {
                    _connected = false;
                }
            }
            catch (IOException)
            {
                _connected = false;
            }
            finally
            {
                sem.Release();
            }
        }

        async Task<string> SendCommandForResultAsync(string command)
        {
            try
            {
                await sem.WaitAsync().ConfigureAwait(false);
                if (pipeStream != null && pipeStream.IsConnected)
                {
                    // The reply is whatever a single read of at most 4096 bytes returns, decoded
                    // as UTF-8.
                    byte[] buffer = new byte[4096];
                    var data = Encoding.UTF8.GetBytes(command);                    
                    await pipeStream.WriteAsync(data, 0, data.Length).ConfigureAwait(false); // Write the message to the pipe                    
                    // The read runs while the semaphore is still held, so no other command can be
                    // written between this request and its reply.
                    var readBytes = await pipeStream.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false); // wait for response                   
                    _connected = pipeStream.IsConnected;
                    // Zero bytes read means the peer closed its end, which is reported as an empty
                    // string like every other failure.
                    if (readBytes > 0)
                        return Encoding.UTF8.GetString(buffer, 0, readBytes);
                    else return string.Empty;
                }
                else
                {
                    _connected = false;
                    logger.Error("pipeStream IsConnected is false");
                    return string.Empty;
                }
            }
            catch (IOException ex)
            {
                // Failures are logged and turned into an empty string, which every caller treats
                // as no result.
                _connected = false;
                logger.Error("Exception thrown in MessageSenderReceiverAsync: " + ex.Message);
                return string.Empty;
            }
            finally
            {
                sem.Release();
            }
        }

        string CreateCommandShell(string command, List<Tuple<string, string>> properties = null)
        {
            // When properties are given, a repeated key keeps its last value, so ("a","1")
            // followed by ("a","2") stores a = "2".
            if (properties != null)
            {
                Dictionary<string, object> dict = new Dictionary<string, object>();
                foreach (Tuple<string, string> prop in properties)
                    if (!dict.ContainsKey(prop.Item1))
                        dict.Add(prop.Item1, prop.Item2);
                    else
                        dict[prop.Item1] = prop.Item2;
                DesktopClientCommandShell clientShell = new DesktopClientCommandShell
                {
                    Command = command,
                    CommandProperties = dict
                };
                // A new serializer is built on every call and uses the same declaration-free
                // writer settings as the inner command.
                XmlSerializer serializer = new XmlSerializer(typeof(DesktopClientCommandShell));
                using (StringWriter writer = new StringWriter())
                using (XmlWriter xmlWriter = XmlWriter.Create(writer, settings))
                {
                    serializer.Serialize(xmlWriter, clientShell);
                    // Flushing before ToString pushes any buffered XmlWriter output into the
                    // StringWriter so the returned text is complete.
                    xmlWriter.Flush();
                    return writer.ToString();
                }
            }
            else
            {
                DesktopClientCommandShell clientShell = new DesktopClientCommandShell
                {
                    Command = command
                };
                XmlSerializer serializer = new XmlSerializer(typeof(DesktopClientCommandShell));
                using (StringWriter writer = new StringWriter())
                using (XmlWriter xmlWriter = XmlWriter.Create(writer, settings))
                {
                    serializer.Serialize(xmlWriter, clientShell);
                    xmlWriter.Flush();
                    return writer.ToString();
                }
            }
        }

        string SerializeCommand<TCommand>(TCommand command) where TCommand : BaseDesktopCommand
        {
            // The serializer is built for the static type TCommand, so the command's own fields
            // shape the XML.
            XmlSerializer serializer = new XmlSerializer(typeof(TCommand));
            using (StringWriter writer = new StringWriter())
            using (XmlWriter xmlWriter = XmlWriter.Create(writer, settings))
            {
                serializer.Serialize(xmlWriter, command);
                xmlWriter.Flush();
                return writer.ToString();
            }
        }

        TResponse DeserializeResponse<TResponse>(string resp) where TResponse : BaseDesktopResponse, new()
        {
            // A non-empty reply is parsed with DTDs prohibited and no resolver, so no DTD or
            // external entity processing takes place.
            if (!String.IsNullOrEmpty(resp))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(TResponse));
                XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (StringReader reader = new StringReader(resp))
                using (XmlReader xmlReader = XmlReader.Create(reader, readerSettings))
                {
                    return (TResponse)serializer.Deserialize(xmlReader);
                }
            }
            else return new TResponse() { Message = "ERROR", Success = false };
        }
    }
}

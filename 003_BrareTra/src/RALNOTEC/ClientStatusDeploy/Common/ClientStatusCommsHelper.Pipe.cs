using System;
using System.IO.Pipes;
using BrareTra.RALNOTEC.ClientStatusDeploy.Services;
using NLog;

namespace BrareTra.RALNOTEC.ClientStatusDeploy.Common
{
    /// <summary>
    /// The Client Status tool's pipe: each call connects, greets (the tool echoes HelloHandle),
    /// reads the tool's packet and answers with one of its own.
    /// </summary>
    internal partial class ClientStatusCommsHelper
    {
        internal const string PipeName = "BrareTraClientStatus";
        internal const string HelloHandle = "BRARETRA-CLIENT-STATUS-HELLO";

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The packet of the Client Status tool on the computer (its client's version, services URL
        /// and product); false when no tool answers there.
        /// </summary>
        public bool GetStatus(string computerName, out ClientStatusCallPacket packet)
        {
            packet = default(ClientStatusCallPacket);
            try
            {
                using (var pipe = new NamedPipeClientStream(computerName, PipeName, PipeDirection.InOut))
                {
                    pipe.Connect(5000);
                    return Hello(pipe) && GetDTO(pipe, out packet);
                }
            }
            catch (Exception e)
            {
                Logger.Info(e, "No client status tool answers on {0}", computerName);
                return false;
            }
        }

        /// <summary>
        /// Agent.exe's switches take 1 for on and 0 for off.
        /// </summary>
        private static int convertVisibilityToParameter(bool visible)
        {
            return visible ? 1 : 0;
        }

        /// <summary>
        /// Tells the Client Status tool's window something (a MainWindowMessages command and its
        /// text), as the Information of the packet sent back.
        /// </summary>
        private void sendMessageToMainWindow(string message)
        {
            using (var pipe = new NamedPipeClientStream(".", PipeName, PipeDirection.InOut))
            {
                pipe.Connect(5000);
                ClientStatusCallPacket packet;
                if (Hello(pipe) && GetDTO(pipe, out packet))
                {
                    packet.Type = ClientStatusCallType.Set;
                    packet.Information = message;
                    SendDTO(pipe, packet);
                }
            }
        }
    }

    /// <summary>
    /// Where the client's programs (Agent.exe) are: the folder this tool runs from.
    /// </summary>
    internal static class ProcessExecutor
    {
        public static string AppRootFolder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }
    }

    internal enum ArgumentSeparatorStringKind
    {
        Space
    }

    /// <summary>
    /// A command line of arguments, each quoted when it holds a space or a quote.
    /// </summary>
    internal class ArgumentListBuilder
    {
        private readonly System.Collections.Generic.IEnumerable<string> _arguments;
        private readonly ArgumentSeparatorStringKind _separator;

        public ArgumentListBuilder(System.Collections.Generic.IEnumerable<string> arguments, ArgumentSeparatorStringKind separator)
        {
            _arguments = arguments;
            _separator = separator;
        }

        public string GetCommandLine()
        {
            var quoted = System.Linq.Enumerable.Select(_arguments, a => a.IndexOfAny(new[] { ' ', '"' }) < 0 ? a : "\"" + a.Replace("\"", "\\\"") + "\"");
            return string.Join(_separator == ArgumentSeparatorStringKind.Space ? " " : "", quoted);
        }
    }
}

namespace BrareTra.RALNOTEC.ClientStatusDeploy.Messaging
{
    /// <summary>
    /// Commands to the Client Status tool's window; the text follows the command.
    /// </summary>
    internal static class MainWindowMessages
    {
        public const string Notify = "NOTIFY:";
    }
}

namespace BrareTra.RALNOTEC.DTO.Preferences
{
    /// <summary>
    /// The server a managed client reports to, as the tool keeps it (Settings.ClientManagingServer).
    /// </summary>
    public class SystemPreferences
    {
        public string ServicesUrl { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int ServicesPort { get; set; }
        public string Domain { get; set; }
        public bool ProvideDevicePort { get; set; }
        public bool AutoLaunch { get; set; }
        public bool SSLOn { get; set; }
    }
}

namespace BrareTra.RALNOTEC.Helpers.DTOCloner
{
    using BrareTra.RALNOTEC.DTO.Preferences;

    /// <summary>
    /// Copies of the saved server record, to change without touching the saved one.
    /// </summary>
    internal class DTOClone
    {
        public SystemPreferences CopyFromLegacyDTO(SystemPreferences saved)
        {
            return Copy(saved) ?? new SystemPreferences();
        }

        public SystemPreferences CopyToLegacyDTO(SystemPreferences preferences)
        {
            return Copy(preferences);
        }

        private static SystemPreferences Copy(SystemPreferences preferences)
        {
            return preferences == null ? null : new SystemPreferences
            {
                ServicesUrl = preferences.ServicesUrl, Username = preferences.Username, Password = preferences.Password, ServicesPort = preferences.ServicesPort,
                Domain = preferences.Domain, ProvideDevicePort = preferences.ProvideDevicePort, AutoLaunch = preferences.AutoLaunch, SSLOn = preferences.SSLOn
            };
        }
    }
}

namespace BrareTra.RALNOTEC.ClientStatusDeploy.Resources
{
    /// <summary>
    /// What the Client Status tool is told after a repoint.
    /// </summary>
    internal static class AfterRepointResult
    {
        public static string RepointChanges
        {
            get { return "The services URL of this client was changed; the client restarts on it."; }
        }

        public static string Minimized
        {
            get { return "Minimized"; }
        }
    }
}

using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Net;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A print server as the release service's spool monitor reads it.
    /// </summary>
    public partial class ApiServer
    {
        /// <summary>
        /// The key the server is known by to the other API servers (its identifier).
        /// </summary>
        public ApiServerSecureKey ApiServerSecureKey => new ApiServerSecureKey { ApiServerKey = ServerIdentifier.ToString() };

        /// <summary>
        /// The server's id, name (its host), network user and key (its identifier) under the names the device screens read.
        /// </summary>
        [NotMapped]
        public int Id => ApiServerId;
        [NotMapped]
        internal int ServerID => ApiServerId;
        [NotMapped]
        public string Name => Host;
        /// <summary>The name the server is shown by (displayName: its description, else its host).</summary>
        [NotMapped, Newtonsoft.Json.JsonIgnore]
        public string DisplayName => displayName;
        [NotMapped]
        public string UserName => NetworkUserName ?? string.Empty;
        [NotMapped]
        public string ApiKey1 => ServerIdentifier == Guid.Empty ? null : ServerIdentifier.ToString();

        /// <summary>
        /// The jobs the releaser has given the server since it last read it, and its processor load
        /// as the releaser reckons it (no server reports its load here, so it starts at 0%).
        /// </summary>
        internal int CurrentActiveJobs { get; set; }
        internal string ProcessorLoad { get; set; } = "0%";

        /// <summary>
        /// Whether the server reaches its database (Running once it was read from there).
        /// </summary>
        [NotMapped]
        public ApiServerStatus DatabaseConnectionStatus { get; set; }

        /// <summary>
        /// The spool monitor's state on the server (Initializing, Running).
        /// </summary>
        [NotMapped]
        public string MonitorStatus { get; set; }

        /// <summary>
        /// The server's spooler options (its spool folder); none: the system's.
        /// </summary>
        [NotMapped]
        public ApiServerOption[] Options { get; set; }

        /// <summary>
        /// The server's host, as its pages are addressed.
        /// </summary>
        public string Url => Host;

        /// <summary>
        /// Error while the server can't be reached (IsAlive), else Running.
        /// </summary>
        [NotMapped]
        public ApiServerStatus Status => IsAlive(Host, ServerIdentifier.ToString()) ? ApiServerStatus.Running : ApiServerStatus.Error;

        /// <summary>
        /// Whether the server of that name can be reached (its name resolves).
        /// </summary>
        public static bool IsAlive(string serverName, string apiServerKey)
        {
            try
            {
                return !string.IsNullOrEmpty(serverName) && Dns.GetHostAddresses(serverName).Length > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public class ApiServerSecureKey
    {
        public string ApiServerKey { get; set; }
    }

    public class ApiServerOption
    {
        public string SpoolFolder { get; set; }
    }

    public enum ApiServerStatus
    {
        Stopped = 0,
        Running,
        Error
    }

    /// <summary>
    /// The kinds of API server process.
    /// </summary>
    public enum ApiServerProcessType
    {
        Service = 0,
        Utility,
        SemaphoreLock
    }
}

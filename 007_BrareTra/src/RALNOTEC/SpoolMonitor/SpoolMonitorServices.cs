using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using NLog;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.SpoolMonitor;
using BrareTra.RALNOTEC.ClientServices.ApiModels;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// What the spool monitor asks of the data services, on the members they have.
    /// </summary>
    internal static class SpoolMonitorServices
    {
        private static readonly ILogger logger = LogManager.GetLogger("BrareTra.RALNOTEC.SpoolMonitor.Services");

        /// <summary>
        /// The print server of that host name, as read from the database.
        /// </summary>
        public static ApiServer GetApiServerByName(this IApiServerService serverService, string serverName)
        {
            ApiServer server = serverService.GetServer(serverName);
            if (server != null)
                server.DatabaseConnectionStatus = ApiServerStatus.Running;
            return server;
        }

        /// <summary>
        /// Whether the server's client web API (its ServicesUrl) answers.
        /// </summary>
        public static bool IsMasterApiServerRunning(this IApiServerService serverService, string serverName, string apiServerKey)
        {
            ApiServer server = serverService.GetServer(serverName);
            if (string.IsNullOrEmpty(server?.ServicesUrl))
                return false;
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
                    client.GetAsync(server.ServicesUrl).Result.Dispose();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Whether an API server process of these kinds runs beside this service: this program
        /// runs its spool monitor in the release service only, so none does.
        /// </summary>
        public static bool IsAnyApiServerRunning(this IApiServerService serverService, params ApiServerProcessType[] processTypes)
        {
            return processTypes.Any(type => type == ApiServerProcessType.Service);
        }

        public static bool SetMonitorStatus(this IApiServerService serverService, string serverName, string status, ApiServer apiServer)
        {
            apiServer.MonitorStatus = status;
            logger.Info($"Spool monitor on {serverName}: {status}");
            return true;
        }

        /// <summary>
        /// The spool monitor's settings (group 125: JobPollDelaySeconds, MasterServerLicensed,
        /// SpoolMonitorStatus, QueueMonitorEnabled), from the service's application settings.
        /// </summary>
        public static SettingsGroup RetrieveSettings(this ISettingsRetrieveService settingsService, int group)
        {
            return new SettingsGroup(group, ConfigurationManager.AppSettings.AllKeys.ToDictionary(k => k, k => ConfigurationManager.AppSettings[k]));
        }

        /// <summary>
        /// The queues of the server that are not offline.
        /// </summary>
        public static IList<Models.Queue> GetActiveByServerName(this IQueueService queueService, string serverName)
        {
            ApiServer server = queueService.GetQueueServer(serverName);
            if (server == null)
                return new List<Models.Queue>();
            return queueService.GetQueuesForServer(server.ApiServerId).Where(q => !q.Offline).Select(q => new Models.Queue
            {
                QueueId = q.QueueId,
                QueueType = q.QueueType,
                PrinterSpoolName = q.PrintSpoolName,
                Offline = q.Offline,
                Server = server,
                LoadBalanceGroup = new Models.QueueGroup { QueueGroupId = q.QueueGroupId }
            }).ToList();
        }

        public static Models.Queue GetByServerNameAndQueueName(this IQueueService queueService, string serverName, string queueName)
        {
            return queueService.GetActiveByServerName(serverName)
                .FirstOrDefault(q => string.Equals(q.Name, queueName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The state of the job the release service printed to the spooler under that spool job id
        /// from this server, when it is in the given state.
        /// </summary>
        public static LocalJobStatus GetByServerNameSpoolJobIdAndLocalStatus(this IPrinterService printerService, string serverName, uint spoolJobId, int localStatus)
        {
            ReleaseJob releaseJob = ReleaseJobOf(serverName, spoolJobId);
            return releaseJob != null && (int)releaseJob.ReleaseStatus == localStatus
                ? new LocalJobStatus { SpoolJobId = spoolJobId, JobStatus = (int)releaseJob.ReleaseStatus }
                : null;
        }

        /// <summary>
        /// How the release of the job printed to the spooler under that spool job id ended.
        /// </summary>
        public static JobStatus GetJobStatus(this IPrinterService printerService, string serverName, uint spoolJobId)
        {
            switch (ReleaseJobOf(serverName, spoolJobId)?.ReleaseStatus)
            {
                case FenvoVoJobStatus.Complete:
                    return JobStatus.Completed;
                case FenvoVoJobStatus.QueueFailed:
                case FenvoVoJobStatus.RetriesExceeded:
                    return JobStatus.Failed;
                default:
                    return JobStatus.None;
            }
        }

        /// <summary>
        /// A job's message goes to the service's log.
        /// </summary>
        public static int InsertJobMessage(this IPrinterService printerService, JobMessage message)
        {
            logger.Info($"Job message ({message.Source}, {message.Type}): {message.Message}");
            return 1;
        }

        private static ReleaseJob ReleaseJobOf(string serverName, uint spoolJobId)
        {
            return new Secure.ReleaseService().GetReleaseJobsForServer(serverName, false)
                .LastOrDefault(j => j.SpoolerJobId == spoolJobId);
        }
    }

    /// <summary>
    /// A group of settings by name.
    /// </summary>
    internal class SettingsGroup
    {
        private readonly IDictionary<string, string> values;

        public SettingsGroup(int group, IDictionary<string, string> values)
        {
            Group = group;
            this.values = values;
        }

        public int Group { get; }

        public string GetSettingValue(string name)
        {
            string value;
            return this.values.TryGetValue(name, out value) ? value : null;
        }
    }
}

namespace BrareTra.RALNOTEC.ClientServices.ApiModels
{
    /// <summary>
    /// A job of the spooler the system recorded, with its local status.
    /// </summary>
    public class LocalJobStatus
    {
        public uint SpoolJobId { get; set; }
        public int JobStatus { get; set; }
    }
}

namespace BrareTra.RALNOTEC.SpoolMonitor
{
    using BrareTra.RALNOTEC.ClientServices.ApiModels;

    public class JObj
    {
        public LocalJobStatus Obj { get; set; }
    }
}

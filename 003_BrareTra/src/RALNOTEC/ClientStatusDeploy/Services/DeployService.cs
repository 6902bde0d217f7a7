/*
 * Each operation reports through a DeployResult instead of throwing. Remote calls go through Call,
 * which creates a fresh audit service client for each call, records any exception in LastError,
 * and always closes or aborts the channel. LastError keeps the most recent failure, because a
 * success does not clear it. Deploy sets the computer's ClientInstalled flag and, for an install
 * that names a services URL, follows up with UpdateClientSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using BrareTra.RALNOTEC.ClientDeployAuditService;
using BrareTra.RALNOTEC.ClientStatusDeploy.Common;
using BrareTra.RALNOTEC.ClientStatusDeploy.Model;
using BrareTra.RALNOTEC.DirectoryServices;
using BrareTra.ServiceInterface.DataContracts;

namespace BrareTra.RALNOTEC.ClientStatusDeploy.Services
{
    /// <summary>
    /// Deploys the client to the domain's computers: finds them in the directory, reaches them by
    /// name, asks the client status tool on each for the client it runs, and has the deployment
    /// audit service install, remove or repoint the client there.
    /// </summary>
    internal class DeployService : IClientDeployService
    {
        private readonly IDirectoryService _directory;
        /// <summary>
        /// This is a factory rather than one client, so every Call gets its own client, because a
        /// WCF client cannot be reused after Close or Abort.
        /// </summary>
        private readonly Func<ClientDeployAuditServiceClient> _createClient;
        private readonly string _configPath;
        /// <summary>
        /// Stays null until SetDomain succeeds; while it is null, GetDomainName asks the directory
        /// for the domain instead.
        /// </summary>
        private string _domain;

        public DeployService(IDirectoryService directory, Func<ClientDeployAuditServiceClient> createClient, string configPath)
        {
            _directory = directory;
            _createClient = createClient;
            _configPath = configPath;
        }

        public Exception LastError { get; private set; }

        public IEnumerable<ClientComputer> FindComputers(string domain, string organizationalUnit = null, string nameFilter = null)
        {
            // A null OU or name filter becomes an empty string before the search. ToList runs the
            // directory search once, at call time, not when the result is enumerated.
            return _directory.SearchComputers(domain, organizationalUnit ?? "", nameFilter ?? "").Select(c => new DomainComputer { Name = c.Name }).ToList();
        }

        public string GetDomainName()
        {
            return _domain ?? _directory.GetDomainName();
        }

        public DeployResult SetDomain(string domain)
        {
            // The domain is stored only when the service accepts it; a false answer and an
            // exception both give NotReachable.
            if (!Call(client => client.ValidateOpenDomain(domain)))
                return DeployResult.NotReachable;
            _domain = domain;
            return DeployResult.Success;
        }

        public DeployResult Deploy(ClientComputer computer, DeploymentOptions options)
        {
            var args = new InstallClientWindowArgs { ConfigPath = _configPath, PackagePath = options.PackagePath, InstallTo = computer.Name };
            InstallResult result = null;
            // The lambda returns whether the service gave any result, so a null InstallResult and
            // an exception both end here as Failed; only the exception sets LastError.
            if (!Call(client => (result = options.Uninstall ? client.UninstallClient(args) : client.InstallClient(args)) != null))
                return DeployResult.Failed;
            // When the service reports a failure, its message is kept in LastError as an
            // InvalidOperationException.
            if (result.Failed)
            {
                LastError = new InvalidOperationException(result.Message);
                return DeployResult.Failed;
            }
            // The flag follows the action: true after an install, false after a removal.
            computer.ClientInstalled = !options.Uninstall;
            // For example, an install with ServicesUrl set returns UpdateClientSettings' result.
            // If that repoint fails, the install reports Failed even though ClientInstalled is
            // already true.
            return options.Uninstall || string.IsNullOrEmpty(options.ServicesUrl) ? DeployResult.Success : UpdateClientSettings(computer, options.ServicesUrl);
        }

        /// <summary>
        /// The computer's name resolves.
        /// </summary>
        public DeployResult CheckConnection(ClientComputer computer)
        {
            try
            {
                // This only resolves the name: a name with at least one address counts as
                // reachable, and no connection to the computer is made. An exception from the
                // lookup is kept in LastError.
                return Dns.GetHostAddresses(computer.Name).Length > 0 ? DeployResult.Success : DeployResult.NotReachable;
            }
            catch (Exception e)
            {
                LastError = e;
                return DeployResult.NotReachable;
            }
        }

        /// <summary>
        /// The client status tool on the computer tells its client's version; a computer where it
        /// doesn't answer has no client running.
        /// </summary>
        public DeployResult QueryClientStatus(ClientComputer computer)
        {
            ClientStatusCallPacket packet;
            // Always returns Success; whether the client runs comes from GetStatus's return value,
            // and the version comes from the packet it fills.
            computer.ClientInstalled = new ClientStatusCommsHelper().GetStatus(computer.Name, out packet);
            computer.ClientVersion = packet.Version;
            return DeployResult.Success;
        }

        /// <summary>
        /// Points the computer's client at another services URL.
        /// </summary>
        public DeployResult UpdateClientSettings(ClientComputer computer, string settings)
        {
            // RepointClient's outcome is not inspected, so only an exception makes the result
            // Failed.
            return Call(client => { client.RepointClient(_configPath, settings, "", true); return true; }) ? DeployResult.Success : DeployResult.Failed;
        }

        private bool Call(Func<ClientDeployAuditServiceClient, bool> call)
        {
            var client = _createClient();
            try
            {
                return call(client);
            }
            catch (Exception e)
            {
                LastError = e;
                return false;
            }
            finally
            {
                // A faulted channel is aborted, because Close on it throws; channels in any other
                // state are closed. This runs even after the call threw and LastError was set.
                if (client.State == CommunicationState.Faulted)
                    client.Abort();
                else
                    client.Close();
            }
        }
    }
}

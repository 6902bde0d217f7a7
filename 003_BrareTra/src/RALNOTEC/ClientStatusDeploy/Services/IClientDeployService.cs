/*
 * Declares a deployment backend that lists computers in a domain, reads and sets the domain, and
 * deploys to, checks, queries or updates settings on one computer. SetDomain and the four
 * per-computer calls return a DeployResult, and LastError exposes an Exception separately.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.ClientStatusDeploy.Model;

namespace BrareTra.RALNOTEC.ClientStatusDeploy.Services
{
    internal interface IClientDeployService
    {
        IEnumerable<ClientComputer> FindComputers(string domain, string organizationalUnit = null, string nameFilter = null);

        string GetDomainName();

        Exception LastError { get; }

        DeployResult SetDomain(string domain);

        DeployResult Deploy(ClientComputer computer, DeploymentOptions options);

        DeployResult CheckConnection(ClientComputer computer);

        DeployResult QueryClientStatus(ClientComputer computer);

        DeployResult UpdateClientSettings(ClientComputer computer, string settings);
    }
}

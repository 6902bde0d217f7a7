/*
 * Drives the deployment window's long-running actions. Each action builds a work delegate that
 * runs off the UI thread, reports one progress step per computer, and hands its result to a
 * completion delegate that updates the shared _computers list. Every action goes through Start,
 * which keeps the current worker in _worker so that Cancel can reach it. The per-computer work is
 * done through the settable DeployService property, so another IClientDeployService can be put in
 * its place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using BrareTra.Common.MVVM;
using BrareTra.RALNOTEC.ClientCommon.IBrareTraClientService;
using BrareTra.RALNOTEC.ClientDeployAuditService;
using BrareTra.RALNOTEC.ClientStatusDeploy;
using BrareTra.RALNOTEC.ClientStatusDeploy.Model;
using BrareTra.RALNOTEC.ClientStatusDeploy.Services;
using BrareTra.RALNOTEC.DirectoryServices;
using BrareTra.ServiceInterface.DataContracts;
using Ninject;
using NLog;

namespace BrareTra.AdminClient.ClientDeployment
{
    /// <summary>
    /// The list's actions: the computers of the domain the Open Domain dialog chose, each with its
    /// reach and client; all of them selected; the client removed from the selected ones. Each runs
    /// on a background worker and can be cancelled between computers.
    /// </summary>
    partial class MainWindowViewModel
    {
        private static readonly ILogger _logger = LogManager.GetCurrentClassLogger();
        private BackgroundWorker _worker;

        internal IClientDeployService DeployService { get; set; } = new DeployService(new DirectoryService(),
            () => KernelLoader.Kernel.Get<ClientDeployAuditServiceClient>(), BrareTraClientCache.GetApplicationDataPath());

        private bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            return ChangeNotifyProperty(ref field, value, false, propertyName);
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName, false);
        }

        private void Refresh()
        {
            var provider = ProviderFactory.GetInstance().MachinePendingProvider;
            // Takes the first domain the provider lists, with its OU and name filter, all read on
            // the calling thread before the worker starts; First throws when no domain is listed.
            string domain = provider.GetDomains().First(), ou = provider.ComputerOUs(), nameFilter = provider.FilterClientSearchField();
            Start("Looking for the computers of " + domain, worker =>
            {
                var found = DeployService.FindComputers(domain, ou, nameFilter).ToList();
                // Cancellation is checked before each computer, so a cancel stops after the
                // current computer. The whole found list, including the computers not yet checked,
                // still goes to the completion step.
                for (int i = 0; i < found.Count && !worker.CancellationPending; i++)
                {
                    // Progress counts from 1: the third computer reports step 3 together with its
                    // name.
                    worker.ReportProgress(i + 1, found[i].Name);
                    // Only computers whose name resolves are asked for their client status; the
                    // others are marked NoReach without being contacted.
                    if (DeployService.CheckConnection(found[i]) != DeployResult.Success)
                        found[i].Status = DeploymentStatus.NoReach;
                    else
                        DeployService.QueryClientStatus(found[i]);
                }
                return found;
            }, found =>
            {
                // Runs with the worker's result. The cast holds because the work returns the List
                // that ToList built, and the old entries are replaced, not merged.
                _computers.Clear();
                foreach (var computer in (List<ClientComputer>)found)
                    _computers.Add((DomainComputer)computer);
                HaveComputers = _computers.Count > 0;
                ApplyFilter();
            }, -1);
        }

        private void SelectAll()
        {
            // Only visible computers are selected, so rows that the filter hides keep their
            // selection as it was.
            foreach (var computer in _computers.Where(c => c.IsVisible))
                computer.IsSelected = true;
        }

        /// <summary>
        /// Removes the client from the selected computers it runs on.
        /// </summary>
        private void Uninstall()
        {
            // The batch is copied into a list on the calling thread, so selection or filter
            // changes made while the worker runs do not alter it. Computers without the client are
            // left out.
            var selected = _computers.Where(c => c.IsSelected && c.IsVisible && c.ClientInstalled).ToList();
            IsExecutingAction = true;
            Start("Removing the client", worker =>
            {
                for (int i = 0; i < selected.Count && !worker.CancellationPending; i++)
                {
                    worker.ReportProgress(i + 1, selected[i].Name);
                    // The status is set to Working first so the row shows the computer being
                    // processed. Deploy then blocks until the service answers, and any result
                    // other than Success becomes Failed.
                    selected[i].Status = DeploymentStatus.Working;
                    selected[i].Status = DeployService.Deploy(selected[i], new DeploymentOptions { Uninstall = true }) == DeployResult.Success ? DeploymentStatus.Success : DeploymentStatus.Failed;
                }
                return null;
            }, result => ApplyFilter(), selected.Count);
        }

        private void Cancel()
        {
            // Sets the flag and asks the worker to cancel; the work loops stop at their next check
            // of CancellationPending. If no worker has been started, the null-conditional call
            // does nothing.
            _cancelling = true;
            _worker?.CancelAsync();
        }

        private void ActivateUninstall()
        {
            ShowStart = false;
        }

        private void DeactivateUninstall()
        {
            // Clears the selection on every computer, hidden ones included.
            foreach (var computer in _computers)
                computer.IsSelected = false;
        }

        /// <summary>
        /// Runs the work on a background worker; done gets its result when it ends.
        /// </summary>
        private void Start(string status, Func<BackgroundWorker, object> work, Action<object> done, int steps)
        {
            IsBusy = true;
            UpdateProgress(status, "", 0, steps);
            // Each action gets a new worker and overwrites _worker, so Cancel reaches only the
            // most recent one.
            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _worker.DoWork += DoWork;
            _worker.ProgressChanged += WorkerProgressChanged;
            // Handlers run in the order they were added, so this one runs before DoWorkComplete.
            // Error has to be checked first, because reading e.Result after failed work throws. On
            // an error, done is skipped, so a failed Refresh leaves the list as it was.
            _worker.RunWorkerCompleted += (sender, e) =>
            {
                if (e.Error != null)
                    StatusMesg = e.Error.Message;
                else
                    done(e.Result);
            };
            _worker.RunWorkerCompleted += DoWorkComplete;
            // The work delegate is passed as the DoWorkEventArgs argument that the DoWork handler
            // receives.
            _worker.RunWorkerAsync(work);
        }
    }
}

/*
 * Runs one branch of the bootstrapper's work. Initialize stores the engine and installer config.
 * When the command's display is anything other than Full, it also hooks silent handlers: a
 * finished plan is applied at once, and a finished apply shuts the dispatcher down. Subclasses get
 * Run after Initialize, and Cleanup detaches the silent handlers only if the display mode still
 * reads as silent.
 */
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.BootstrapUI.Models;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Windows;
using System.Windows.Threading;

namespace BrareTra.RALNOTEC.BootstrapUI.Strategies
{
    abstract class BaseStrategy
    {
        protected BootstrapperApplication _bootstrap;
        protected InstallerConfig _installConfig;

        private IMessageBoxService _messageBoxService;

        public abstract void Run();

        public virtual void Initialize(BootstrapperApplication bootstrap, InstallerConfig installConfig)
        {
            _bootstrap = bootstrap;
            _installConfig = installConfig;
            _messageBoxService = new MessageBoxService();

            // Only silent runs chain plan to apply here; interactive strategies leave applying to
            // their own view models.
            if (IsSilent)
            {
                bootstrap.PlanComplete += new EventHandler<PlanCompleteEventArgs>(DoSilentPlanComplete);
                bootstrap.ApplyComplete += new EventHandler<ApplyCompleteEventArgs>(DoSilentApplyComplete);
            }
        }

        public virtual void Cleanup()
        {
            if (IsSilent)
            {
                // Removing a newly built delegate still detaches the handler, because delegates
                // for the same method and target compare equal.
                _bootstrap.PlanComplete -= new EventHandler<PlanCompleteEventArgs>(DoSilentPlanComplete);
                _bootstrap.ApplyComplete -= new EventHandler<ApplyCompleteEventArgs>(DoSilentApplyComplete);
            }
        }
        protected bool IsSilent
        {
            // Any display other than Full, such as None or Passive, counts as silent.
            get { return (_bootstrap.Command.Display != Display.Full); }
        }
        protected Dispatcher Dispatcher
        {
            get { return InfiniteBootstrap.BootstrapperDispatcher; }
        }

        protected MessageBoxResult ShowMessage(string message, MessageBoxButton buttons = MessageBoxButton.OK)
        {
            return _messageBoxService.ShowMessage(message, buttons);
        }
        void DoSilentPlanComplete(object sender, PlanCompleteEventArgs e)
        {
            _bootstrap.Engine.Apply(IntPtr.Zero);
        }
        void DoSilentApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            // Stops the shared bootstrapper dispatcher once the apply finishes, which ends the
            // silent run.
            Dispatcher.InvokeShutdown();
        }
    }
}

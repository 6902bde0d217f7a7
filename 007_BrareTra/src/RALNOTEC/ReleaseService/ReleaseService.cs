/*
 * Windows service that hosts several print-release workers, all bound to the local machine name.
 * On start it builds one access rule letting Everyone set, reset and wait on named events, opens
 * performance counters, then starts each worker in turn, giving four of them their own named
 * manual-reset event. On stop it stops each worker that exists, clears its reference and closes
 * its event. If any start step throws, the error is logged, the exit code is set and the service
 * stops itself, so OnStop only finds the workers created before the failure.
 */
using System;
using System.ServiceProcess;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using NLog;
using BrareTra.Common;
using BrareTra.RALNOTEC.GoogleIntegration;
using BrareTra.RALNOTEC.PerformanceMetrics;
using BrareTra.RALNOTEC.ReleaseProcessor;
using BrareTra.RALNOTEC.RemotePrintIntegration;
using BrareTra.RALNOTEC.SpoolMonitor;
using System.ComponentModel;

namespace BrareTra.RALNOTEC.ReleaseService
{
    public class ReleaseService : ServiceBase
    {
        /// <summary>
        /// Workers with a paired wait handle get that handle in Start. OnStop stops the worker
        /// before it closes the matching handle.
        /// </summary>
        private Releaser _releaser;
        private EventWaitHandle _releaserWaitHandle;
        private GoogleProcessor _gpoProcessor;
        private SecureJobCleanupTask _secureJobCleanupTask;
        private SpoolJobMonitor _spoolJobMonitor;
        private EventWaitHandle _spoolJobMonitorWaitHandle;
        private CardReaderProcessor _cardReaderProcessor;
        private EventWaitHandle _cardReaderProcessorWaitHandle;
        private RemotePrintProcessor _remotePrintProcessor;
        private EventWaitHandle _remotePrintProcessorWaitHandle;

        private Logger _logger;

        private IContainer components;

        public ReleaseService()
        {
            // Initialize the logger
            _logger = LogManager.GetCurrentClassLogger();

            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            bool createdNew;

            // Initialize the Loggers
            NLogCommonHelper.InitializeLogging("PaperlessReleaseNLog.log.config", null);
            PALangResourceLocator.Start();
            _logger.Info("Release Service starting.");

            try
            {
                // Create a filter. Grant EVERYONE the permission to set or reset the signal 
                var eventWaitHandleFilter = new EventWaitHandleSecurity();
                // The WorldSid is the Everyone group. A well-known SID of this type needs no
                // domain SID, hence the null.
                var worldSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                // Modify lets other processes Set or Reset the event. Synchronize lets them wait
                // on it.
                var eventWaitHandleAccessRule = new EventWaitHandleAccessRule(worldSid,
                                EventWaitHandleRights.Modify | EventWaitHandleRights.Synchronize,
                                AccessControlType.Allow);
                eventWaitHandleFilter.AddAccessRule(eventWaitHandleAccessRule);

                // Runs before any worker starts, so a failure here starts no worker and goes
                // straight to the catch.
                PerformanceCounterInstaller.OpenCounters();

                // Card Reader Processor
                _logger.Debug("Starting Card Reader Processor.");
                // The event starts unsignaled and is manual-reset, so once set it stays set and
                // releases every waiter until it is reset. The name is machine-wide: if another
                // process already created it, the existing event is opened, createdNew becomes
                // false and the security filter is not applied.
                _cardReaderProcessorWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, "PAF.P7.CRP.WaitHandle", out createdNew, eventWaitHandleFilter);
                _cardReaderProcessor = new CardReaderProcessor(Environment.MachineName);
                _cardReaderProcessor.Start(_cardReaderProcessorWaitHandle);

                _logger.Debug("Releaser mutex setup to tell release thread to close. Now starting releaser.");
                _releaserWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, "PAF.P7.Releaser.WaitHandle", out createdNew, eventWaitHandleFilter);
                _releaser = new Releaser(Environment.MachineName);
                _releaser.Start(_releaserWaitHandle);

                // Google Print Objects
                _logger.Debug("Starting Google Releaser");
                // The Google processor and the cleanup task get no wait handle and are controlled
                // only through Start and Stop.
                _gpoProcessor = new GoogleProcessor(Environment.MachineName);
                _gpoProcessor.Start();

                _secureJobCleanupTask = new SecureJobCleanupTask(Environment.MachineName);
                _secureJobCleanupTask.Start();

                // Spool Job Monitor
                _logger.Debug("Starting Spool Job Monitor.");
                _spoolJobMonitorWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, "PAF.P7.SPP.WaitHandle", out createdNew, eventWaitHandleFilter);
                // The spool monitor comes from a factory method instead of a constructor.
                _spoolJobMonitor = SpoolJobMonitor.ForServer(Environment.MachineName);
                _spoolJobMonitor.Start(_spoolJobMonitorWaitHandle);

                // Remote Print Processor
                _logger.Debug("Starting Remote Print Processor.");
                _remotePrintProcessorWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, "PAF.P7.RPP.WaitHandle", out createdNew, eventWaitHandleFilter);
                _remotePrintProcessor = new RemotePrintProcessor(Environment.MachineName);
                _remotePrintProcessor.Start(_remotePrintProcessorWaitHandle);
            }
            catch (Exception Ex)
            {
                _logger.Fatal(Ex, "Error in OnStart method of Release Service.");
                ExitCode = 1064;    // ERROR_EXCEPTION_IN_SERVICE
                // Calling Stop here runs OnStop, whose null checks skip every worker that was
                // never created.
                this.Stop();
            }
        }

        protected override void OnStop()
        {
            // Workers are stopped in a different order from the one they were started in.
            _logger.Info("Released release thread.");

            if (_cardReaderProcessor != null)
            {
                _cardReaderProcessor.Stop();
                // Clearing the reference makes a second OnStop call skip this block.
                _cardReaderProcessor = null;
                _cardReaderProcessorWaitHandle.Close();
            }

            if (_gpoProcessor != null)
            {
                _gpoProcessor.Stop();
                _gpoProcessor = null;
            }

            if (_secureJobCleanupTask != null)
            {
                _secureJobCleanupTask.Stop();
                _secureJobCleanupTask = null;
            }

            if (_spoolJobMonitor != null)
            {
                _spoolJobMonitor.Stop();
                _spoolJobMonitor = null;
                _spoolJobMonitorWaitHandle.Close();
            }

            if (_releaser != null)
            {
                _releaser.Stop();
                _releaser = null;
                _releaserWaitHandle.Close();
            }

            if (_remotePrintProcessor != null)
            {
                _remotePrintProcessor.Stop();
                _remotePrintProcessor = null;
            }
        }

        /// <summary>
        /// Only the designer container is disposed here. The wait handles are closed in OnStop.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ServiceName is the name by which the service control manager identifies this service.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            this.ServiceName = "PAF P7 Release Service";
        }
    }
}

/*
 * View model behind the install window. It forwards the navigation and exit commands to an
 * InstallWorkflow and re-raises that workflow's CurrentPage changes. It also listens to the
 * engine's plan events. At plan begin it copies the installer config into engine variables and
 * builds the database wizard command line. For each MSI feature of the WebInstaller package it
 * picks the web features from the chosen options. On a successful plan complete it starts the
 * apply. Exit is allowed only while the current page's CanExit is true.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using BrareTra.RALNOTEC.BootstrapUI.Models;
using System;
using System.Linq;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.BootstrapUI.Infrastructure;
using BrareTra.RALNOTEC.Common;
using System.Diagnostics;
using System.ComponentModel;

namespace BrareTra.RALNOTEC.BootstrapUI.ViewModels
{
    internal class InstallViewModel : BaseViewModel
    {
        string _productVersion;
        private IMessageBoxService _messageBoxService;

        BootstrapperApplication _bootstrap;
        InstallWorkflow _workflow;
        InstallerConfig _installConfig;

        public InstallViewModel(BootstrapperApplication bootstrapper, InstallerConfig installConfig, IMessageBoxService messageService)
        {
            _bootstrap = bootstrapper;
            _installConfig = installConfig;
            _messageBoxService = messageService;

            _bootstrap.PlanBegin += new EventHandler<PlanBeginEventArgs>(DoPlanBegin);
            _bootstrap.PlanCompatiblePackage += new EventHandler<PlanCompatiblePackageEventArgs>(DoPlanCompatiblePackageHandler);
            _bootstrap.PlanPackageBegin += new EventHandler<PlanPackageBeginEventArgs>(DoPlanPackageBegin);
            _bootstrap.PlanMsiFeature += new EventHandler<PlanMsiFeatureEventArgs>(DoPlanMsiFeature);
            _bootstrap.PlanComplete += new EventHandler<PlanCompleteEventArgs>(DoPlanComplete);

            // The workflow gets the same config object, so DoPlanBegin reads the config as the
            // workflow leaves it.
            _workflow = new InstallWorkflow(_installConfig, _bootstrap, messageService);
            _workflow.PropertyChanged += DoWorkflowPropertyChanged;

            // The exit command goes through OnRequestExit, so it does nothing while the current
            // page disallows exit.
            ExitCommand = new RelayCommand(() => { this.OnRequestExit(); });
            MoveNextCommand = new RelayCommand(() => { this.MoveNextExecute(); });
            MovePreviousCommand = new RelayCommand(() => { this.MovePreviousExecute(); });
            ShowGuidesCommand = new RelayCommand(() => { this.ShowGuidesExecute(); });
        }

        public event EventHandler RequestExit;

        public BootstrapperApplication Bootstrapper
        {
            get { return _bootstrap; }
        }
        public BaseWizardViewModel CurrentPage
        {
            get { return _workflow.CurrentPage; }
        }
        public string ProductVersion
        {
            get
            {
                if (String.IsNullOrEmpty(_productVersion))
                {
                    var currentVersion = typeof(InfiniteBootstrap).Assembly.GetName().Version;
                    _productVersion = String.Format("v{0}.{1}.{2}.{3}", currentVersion.Major, currentVersion.Minor, currentVersion.Build, currentVersion.Revision);
                }
                return _productVersion;
            }
        }

        public RelayCommand ExitCommand { get; private set; }
        public RelayCommand MoveNextCommand { get; private set; }
        public RelayCommand MovePreviousCommand { get; private set; }
        public RelayCommand ShowGuidesCommand { get; private set; }

        public void MoveNextExecute()
        {
            this._workflow.MoveNext();
        }
        public void MovePreviousExecute()
        {
            this._workflow.MovePrevious();
        }
        public void ShowGuidesExecute()
        {
            try
            {
                // Any exception from launching the help page is swallowed, so a failure leaves the
                // wizard unaffected.
                Process.Start("https://www.braretra.example/hubfs/IUM_Help/Content/Home.htm");
            }
            catch { }
        }
        private void OnRequestExit()
        {
            // A page that can't be left blocks the exit request entirely, and no event is raised.
            if (this.CurrentPage.CanExit)
            {
                var handler = this.RequestExit;

                if (handler != null)
                {
                    handler(this, new EventArgs());
                }
            }
        }
        public override bool HandleWindowClosing()
        {
            // Applies the same CanExit rule as the exit command when the window itself is being
            // closed.
            return CurrentPage.CanExit;
        }
        void DoPlanBegin(object sender, PlanBeginEventArgs e)
        {
            // Passing install properties

            _bootstrap.Engine.StringVariables["PAInstallFolder"] = _installConfig.InstallFolder;

            // Booleans are passed as 1 or 0 because the engine's numeric variables hold long
            // values.
            _bootstrap.Engine.NumericVariables["IISInstall"] = (_installConfig.InstallIIS ? 1L : 0L);
            // Port numbers are cast to long for the same reason.
            _bootstrap.Engine.NumericVariables["LanraRixHttpPort"] = (long)_installConfig.IISOptions.HttpPort;
            _bootstrap.Engine.NumericVariables["LanraRixSslPort"] = (long)_installConfig.IISOptions.SSLPort;

            _bootstrap.Engine.NumericVariables["SqlInstall"] = (_installConfig.InstallSqlExpress ? 1L : 0L);

            // Web is turned off only when Features is exactly Client. Any other value, including
            // Client combined with a web flag, gives PAInstallWeb 1; in that combined case
            // PAInstallClient is also 1.
            _bootstrap.Engine.NumericVariables["PAInstallWeb"] = (_installConfig.Features == PAFeatureOptions.Client) ? 0L : 1L;
            _bootstrap.Engine.NumericVariables["PAInstallClient"] = _installConfig.Features.HasFlag(PAFeatureOptions.Client) ? 1L : 0L;

            _bootstrap.Engine.StringVariables["PAClientUrl"] = _installConfig.ClientUrl;

            // A client-only install skips all database settings.
            if (_installConfig.Features != PAFeatureOptions.Client)
            {
                string sqlPath = "";
                // Contains is checked first, so a missing variable counts as no wizard connection
                // instead of being read.
                bool isWizardConfig = _bootstrap.Engine.NumericVariables.Contains("DBWizardConnectionExists") && _bootstrap.Engine.NumericVariables["DBWizardConnectionExists"] == 1L;

                if (isWizardConfig)
                {
                    // With an existing wizard connection, the install folder itself becomes the
                    // wizard path.
                    sqlPath = _installConfig.InstallFolder;
                }
                else
                {
                    // Otherwise the path is the paidbmaint file under CommonApplicationData, and
                    // any file already at that path is deleted before the wizard runs.
                    sqlPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"BrareTra Infinite", @"paidbmaint");

                    if (System.IO.File.Exists(sqlPath))
                    {
                        System.IO.File.Delete(sqlPath);
                    }
                }

                _bootstrap.Engine.StringVariables["DBWizardConnectPath"] = sqlPath;

                // With CreateDatabase set, the wizard is asked to create a database. If SQL
                // Express is also being installed, the command line is then replaced by a quiet
                // one that names the server and the sa login.
                if (_installConfig.CreateDatabase)
                {
                    _bootstrap.Engine.NumericVariables["RunDBMaintWizard"] = 1L;
                    _bootstrap.Engine.StringVariables["DBWizardCommandLine"] = String.Format("-create -i -p \"{0}\"", sqlPath);

                    if (_installConfig.InstallSqlExpress)
                    {
                        // Random throughout, with upper and lower case letters and digits, so SQL
                        // Express's password policy (three of its four kinds) accepts it.
                        string saPassword;
                        // Each try joins two generated parts, and the loop repeats until at least
                        // one upper case letter, one lower case letter and one digit are present.
                        do saPassword = Utilities.GenerateRandom(8, true, true) + Utilities.GenerateRandom(8, true, false);
                        while (!saPassword.Any(char.IsUpper) || !saPassword.Any(char.IsLower) || !saPassword.Any(char.IsDigit));
                        _bootstrap.Engine.StringVariables["SqlSAPassword"] = saPassword;
                        // The server is MachineName\SqlInstance, the password is read back from
                        // the engine variable just set, and the path is quoted so that spaces
                        // survive.
                        _bootstrap.Engine.StringVariables["DBWizardCommandLine"] = String.Format(@"-create -i -q -s {0}\{1} -d PAINFINITE -lu sa -lp {2} -p ""{3}""", Environment.MachineName, _bootstrap.Engine.StringVariables["SqlInstance"], _bootstrap.Engine.StringVariables["SqlSAPassword"], sqlPath);
                    }
                }
                else if(!isWizardConfig)
                {
                    _bootstrap.Engine.NumericVariables["RunDBMaintWizard"] = 1L;
                    _bootstrap.Engine.StringVariables["DBWizardCommandLine"] = String.Format("-existing -i -p \"{0}\"", sqlPath);
                }
            }
        }
        /// <summary>
        /// Subscribed, but it leaves compatible-package planning unchanged.
        /// </summary>
        void DoPlanCompatiblePackageHandler(object sender, PlanCompatiblePackageEventArgs e)
        {
        }
        /// <summary>
        /// Subscribed, but it leaves package planning unchanged.
        /// </summary>
        void DoPlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
        }
        void DoPlanMsiFeature(object sender, PlanMsiFeatureEventArgs e)
        {
            // Only features of the WebInstaller package are adjusted; other packages and unlisted
            // features keep the engine's planned state.
            if (e.PackageId == "WebInstaller")
            {
                // processFeatures is always true here, so it never changes an outcome.
                bool processFeatures = true;
                bool installAdmin = _installConfig.Features.HasFlag(PAFeatureOptions.WebAdmin);
                bool processServices = _installConfig.Features.HasFlag(PAFeatureOptions.WebServices);

                switch (e.FeatureId)
                {
                    case "Web":
                        e.State = (installAdmin) ? FeatureState.Local : FeatureState.Absent;
                        break;
                    case "WebApi":
                        e.State = (processServices) ? FeatureState.Local : FeatureState.Absent;
                        break;
                    case "IISWebSite":
                        // With both WebAdmin and WebServices, Web, WebApi, IISWebSite and
                        // IISWebAndApiSite are Local and only IISWebApiSite is Absent. With
                        // WebServices alone, only WebApi and IISWebApiSite are Local.
                        e.State = (installAdmin && processFeatures) ? FeatureState.Local : FeatureState.Absent;
                        break;
                    case "IISWebApiSite":
                        e.State = (processServices && processFeatures && !installAdmin) ? FeatureState.Local : FeatureState.Absent;
                        break;
                    case "IISWebAndApiSite":
                        e.State = (processServices && processFeatures && installAdmin) ? FeatureState.Local : FeatureState.Absent;
                        break;
                    default:
                        break;
                }
            }
        }
        void DoPlanComplete(object sender, PlanCompleteEventArgs e)
        {
            // Status is an HRESULT, so a non-negative value means the plan succeeded; on failure
            // nothing is applied here.
            if (e.Status >= 0)
            {
                // IntPtr.Zero passes no parent window handle to the engine.
                _bootstrap.Engine.Apply(IntPtr.Zero);
            }
        }
        void DoWorkflowPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // CurrentPage only passes through to the workflow, so its change is re-raised here for
            // bindings on this view model to refresh.
            if (e.PropertyName == "CurrentPage")
            {
                OnPropertyChanged("CurrentPage");
            }
        }
    }
}

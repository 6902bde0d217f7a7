using BrareTra.Common.WPF;

namespace BrareTra.RALNOTEC.ClientStatusDeploy.Model
{
    /// <summary>
    /// A computer of the domain the client is deployed to: its reach, whether the client runs on
    /// it (and its version), and whether it is chosen in the list.
    /// </summary>
    internal class ClientComputer : BaseChangeModel
    {
        private DeploymentStatus _status;
        private bool _clientInstalled;
        private bool _isSelected;
        private bool _isVisible = true;

        public string Name { get; set; }

        public DeploymentStatus Status
        {
            get { return _status; }
            set { ChangeNotifyProperty(ref _status, value, false); }
        }

        public bool ClientInstalled
        {
            get { return _clientInstalled; }
            set { ChangeNotifyProperty(ref _clientInstalled, value, false); }
        }

        public string ClientVersion { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { ChangeNotifyProperty(ref _isSelected, value, false); }
        }

        /// <summary>
        /// Shown by the list's filters.
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set { ChangeNotifyProperty(ref _isVisible, value, false); }
        }
    }

    /// <summary>
    /// How the client is deployed: the package and the services URL it is pointed at, or its
    /// removal.
    /// </summary>
    internal class DeploymentOptions
    {
        public string PackagePath { get; set; }
        public string ServicesUrl { get; set; }
        public bool Uninstall { get; set; }
    }
}

namespace BrareTra.ServiceInterface.DataContracts
{
    /// <summary>
    /// A computer of the domain as the deployment list shows it.
    /// </summary>
    internal class DomainComputer : BrareTra.RALNOTEC.ClientStatusDeploy.Model.ClientComputer
    {
    }
}

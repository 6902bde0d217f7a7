/*
 * Backs the install-client dialog. It gathers a package path, services URL, install directory and
 * several install switches, and exposes Install and Cancel commands that close the owning window
 * with true or false. Install first runs property validation. The two Required attributes let a
 * missing package path or services URL stop the dialog from closing. Both constructors create the
 * commands, and the second also keeps a deploy service.
 */
using BrareTra.Common.WPF;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.ClientStatusDeploy;
using BrareTra.RALNOTEC.ClientStatusDeploy.Resources;
using BrareTra.RALNOTEC.ClientStatusDeploy.Services;

namespace BrareTra.RALNOTEC.ClientStatusDeploy.InstallClientDialog
{
    internal class InstallClientDialogViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Set only by the second constructor, so it stays null when the parameterless constructor
        /// is used.
        /// </summary>
        private readonly DeployService deployService;

        public InstallClientDialogViewModel()
        {
            InstallCommand = new RelayCommand(() =>
            {
                // When validation fails nothing else happens, so the dialog stays open for the
                // user to correct the fields.
                if (ValidateProperties())
                    CloseParentWindow(true);
            });
            CancelCommand = new RelayCommand(() => CloseParentWindow(false));
        }

        /// <summary>
        /// Chaining to this() makes this constructor create the same commands as the parameterless
        /// one.
        /// </summary>
        public InstallClientDialogViewModel(DeployService deployService)
            : this()
        {
            this.deployService = deployService;
        }

        /// <summary>
        /// With DataAnnotations defaults, Required rejects null and empty strings, and the error
        /// text comes from the named resource entry.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Resources.InstallClientWindow), ErrorMessageResourceName = "PackagePathRequired")]
        public string PathToPackage
        {
            get;
            set;
        }

        public bool PackagePathValid
        {
            get;
            set;
        }

        public string PackageVersion
        {
            get;
            private set;
        }

        [Required(ErrorMessageResourceType = typeof(Resources.InstallClientWindow), ErrorMessageResourceName = "ServicesUrlRequired")]
        public string ServicesUrl { get; set; }

        public string InstallDir
        {
            get;
            set;
        }

        public bool SuppressReboots
        {
            get;
            set;
        }

        public bool SuppressAddRemove
        {
            get;
            set;
        }
        
        public bool SuppressShortcuts
        {
            get;
            set;
        }

        public bool IgnoreDisconnected
        {
            get;
            set;
        }

        public bool SameVersionRepair
        {
            get;
            set;
        }

        public RelayCommand CancelCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Assigned once in the constructor and not replaceable from outside.
        /// </summary>
        public RelayCommand InstallCommand
        {
            get;
            private set;
        }
    }
}

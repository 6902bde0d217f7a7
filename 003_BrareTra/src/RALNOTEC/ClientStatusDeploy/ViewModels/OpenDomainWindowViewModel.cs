using System;
using System.Linq;
using System.Windows;
using BrareTra.RALNOTEC.ClientStatusDeploy.ViewModels;
using BrareTra.RALNOTEC.ClientStatusDeploy.Common;


using System.ComponentModel.DataAnnotations;
using BrareTra.Common.MVVM;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.ClientStatusDeploy.Resources;


namespace BrareTra.RALNOTEC.ClientStatusDeploy.ViewModels
{
    /// <summary>
    /// ViewModel Class for OpenDomainWindow
    /// </summary>
    internal class OpenDomainWindowViewModel : BaseDialogViewModel
    {
        #region Fields

        private RelayCommand _cancelCommand;
        private RelayCommand _openCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public OpenDomainWindowViewModel()
            : this(null)
        { }

        ///  <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentViewModel"></param>
        public OpenDomainWindowViewModel(ClientStatusViewModelBase parentViewModel)
            : base(parentViewModel)
        {
            CancelCommand = new RelayCommand(param => Cancel());
            OpenCommand = new RelayCommand(param => ValidateToContinue());
        }

        #endregion

        #region Public Methods
        ///  <summary>
        /// Initialize the ViewModel
        /// </summary>
        public override void Initialize()
        {
            // The filter column starts hidden and is shown again further down only when the
            // provider supports domain search.
            MakeVisible(OpenDomainWindow.ComputerFilterOptionColumn, false);

            // There is no else branch, so when domains cannot be listed the domain chooser keeps
            // whatever visibility the view gave it.
            if (ProviderFactory.GetInstance().MachinePendingProvider.CanGetDomains())
                MakeVisible(OpenDomainWindow.ChooseDomain, true);

            if (ProviderFactory.GetInstance().MachinePendingProvider.CanGetOUs())
                MakeVisible(OpenDomainWindow.Ou, true);
            else
                MakeVisible(OpenDomainWindow.Ou, false);

            // The default domain is filled in only when domain search is supported; FirstOrDefault
            // leaves Domain null on an empty list, which the Required check then rejects.
            if (ProviderFactory.GetInstance().MachinePendingProvider.CanDoDomainSearch())
            {
                MakeVisible(OpenDomainWindow.ComputerFilterOptionColumn, true);

                this.Domain = ProviderFactory.GetInstance().MachinePendingProvider.GetDomains().FirstOrDefault();
            }

            if (ProviderFactory.GetInstance().MachinePendingProvider.CanParseComputerOus())
            {
                // Prefills the unit filter from the provider's saved value so reopening the dialog
                // shows the last choice.
                this.FilterOU = ProviderFactory.GetInstance().MachinePendingProvider.ComputerOUs();
            }

            if (ProviderFactory.GetInstance().MachinePendingProvider.CanParseFilterClientSearchField())
            {
                this.FilterComputerName = ProviderFactory.GetInstance().MachinePendingProvider.FilterClientSearchField();
            }
        }

        /// <summary>
        /// Domain
        /// </summary>
        [Required(ErrorMessageResourceName = "DomainNameRequired", ErrorMessageResourceType = typeof(Resources.OpenDomainWindow))]
        public String Domain { get; set; }

        /// <summary>
        /// FilterOU
        /// </summary>
        public string FilterOU { get; set; }

        /// <summary>
        /// FilterComputerName
        /// </summary>
        public string FilterComputerName { get; set; }

        /// <summary>
        /// The view can bind to this command; It closes the view with 'DialogSelection' as false.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// The view can bind to this command; It validates the input and closes the view.
        /// </summary>
        public RelayCommand OpenCommand
        {
            get;
            private set;
        }


        #endregion

        #region Private Methods
        /// <summary>
        /// Closes the dialog with 'DialogSelection' as false.
        /// </summary>
        private void Cancel()
        {
            // Close with DialogResult false.
            CloseParentWindow(false);
        }

        /// <summary>
        /// Try to Validate all the properties
        /// </summary>
        public new bool ValidateToContinue()
        {
            // Run the base validation first to run the Annotation checks
            if (!ValidateProperties())
            {
                // The annotation checks failed, so nothing is pushed to the provider and the
                // dialog stays open.
                return false;
            }

            // Has Domain
            var doc = ProviderFactory.GetInstance().MachinePendingProvider;

            // Without a provider there is nowhere to store the choices, so the dialog is kept open
            // instead of closing with success.
            if (doc == null)
            {
                return false;
            }

            // Push it up to Global
            doc.SetDomains(new[] { this.Domain });

            if (doc.CanParseComputerOus())
            {
                // The unit and computer filters are written back only when the provider can parse
                // them, mirroring the reads in Initialize.
                doc.ComputerOUs(this.FilterOU);
            }

            if (ProviderFactory.GetInstance().MachinePendingProvider.CanParseFilterClientSearchField())
            {
                doc.FilterClientSearchField(this.FilterComputerName);
            }

            // Close / Continue
            CloseParentWindow(true);
            // The parent window is closed with a true result before returning true, so callers see
            // both outcomes agree.
            return true;
        }
        #endregion
    }

}

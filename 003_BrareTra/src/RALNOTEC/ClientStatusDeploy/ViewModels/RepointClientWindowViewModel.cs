using System;
using System.Linq;
using System.Text;
using System.Windows;

using BrareTra.RALNOTEC.ClientStatusDeploy.ViewModels;

using System.ComponentModel.DataAnnotations;
using BrareTra.Common.WPF;
using BrareTra.RALNOTEC.ClientStatusDeploy.Resources;

namespace BrareTra.RALNOTEC.ClientStatusDeploy.ViewModels
{
    /// <summary>
    /// ViewModel Class for RepointClientWindow
    /// </summary>
    internal class RepointClientWindowViewModel : BaseDialogViewModel
    {
        #region Fields

        private RelayCommand _cancelCommand;
        private RelayCommand _changeCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public RepointClientWindowViewModel()
        {
            // Starts as an empty string rather than null, so the StringBuilder in
            // ValidatePropertiesCustom always gets a value even before the user types.
            this.ServicesUrl = "";
            this.CancelCommand = new RelayCommand(Cancel);
            this.ChangeCommand = new RelayCommand(() =>
            {
                if (ValidateToContinue())
                {
                    DialogSuccess = true;
                    OnRequestClose();
                }
            });
        }


        #endregion


        #region Properties
        /// <summary>
        /// ServicesUrl
        /// </summary>
        [Required(ErrorMessageResourceName = "ServicesUrlRequired", ErrorMessageResourceType = typeof(RepointClientWindow))]
        public string ServicesUrl
        {
            get;
            set;
        }

        /// <summary>
        /// The view can bind to this command; It closes the view with 'DialogSelection' as false.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// The view can bind to this command; to try and perform the repoint.
        /// </summary>
        public RelayCommand ChangeCommand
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
            DialogSuccess = false;
            OnRequestClose();
        }

        /// <summary>
        /// Validates the properties with the Annotations checks and the custom ones
        /// </summary>
        /// <returns></returns>
        public new bool ValidateToContinue()
        {
            ValidateModel();
            if (HasErrors)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Indicates this view has custom validators
        /// </summary>
        protected override void ValidatePropertiesCustom()
        {
            StringBuilder stringBuilder = new StringBuilder(ServicesUrl);

            // Don't allow to Re-connect with / in the server url
            if (stringBuilder.ToString().Contains("/"))
            {
                AddValidationError("ServicesUrl", String.Format(BrareTra.RALNOTEC.ClientStatusDeploy.Resources.RepointClientWindow.ServicesUrlIllegalCharactersWithParameter, "/"));
            }

        }
        #endregion
    }

}

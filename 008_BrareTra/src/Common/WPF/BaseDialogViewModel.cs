using System.Collections.Generic;

namespace BrareTra.Common.WPF
{
    /// <summary>
    /// Base class for dialog based ViewModels.
    /// </summary>
    public abstract class BaseDialogViewModel : BaseViewModel
    {
        /// <summary>
        /// Dialog Success.  Window is expected to set this when closing.
        /// </summary>
        public bool DialogSuccess { get; set; }

        /// <summary>
        /// Initialize view.
        /// </summary>
        public virtual void Initialize() { }

        protected BaseDialogViewModel() { }

        /// <summary>
        /// A dialog opened from another view model's window.
        /// </summary>
        protected BaseDialogViewModel(BaseViewModel parentViewModel)
        {
            ParentViewModel = parentViewModel;
        }

        public BaseViewModel ParentViewModel { get; }

        /// <summary>
        /// Whether the view shows a part, by the part's name (a part not named yet is shown).
        /// </summary>
        public Dictionary<string, bool> Visible { get; } = new Dictionary<string, bool>();

        protected void MakeVisible(string part, bool visible)
        {
            Visible[part] = visible;
            OnPropertyChanged("Visible", false);
        }

        /// <summary>
        /// Runs the checks of the properties' attributes and the custom ones; true when none fails.
        /// </summary>
        protected bool ValidateProperties()
        {
            ValidateModel();
            return !HasErrors;
        }

        /// <summary>
        /// Asks the dialog's window to close with the result.
        /// </summary>
        protected void CloseParentWindow(bool success)
        {
            DialogSuccess = success;
            OnRequestClose();
        }
    }
}

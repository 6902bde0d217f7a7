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
    }
}

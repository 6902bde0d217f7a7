/*
 * Two command classes built on RelayCommandBase: one takes no parameter and the generic one takes
 * a T. Subclasses can override the virtual members.
 */
namespace BrareTra.Common.WPF
{
    public class RelayCommand : RelayCommandBase
    {
        #region Public Methods
        public virtual bool CanExecute()
        {
            return true;
        }
        #endregion // Public Methods

        public void Execute()
        {
        }
    }

    public class RelayCommand<T> : RelayCommandBase
    {
        #region Public Methods
        /// <summary>
        /// Returns true for any parameter unless a subclass overrides it.
        /// </summary>
        public virtual bool CanExecute(T parameter)
        {
            return true;
        }

        public virtual void Execute(T parameter)
        {
        }
        #endregion // Public Methods
    }
}

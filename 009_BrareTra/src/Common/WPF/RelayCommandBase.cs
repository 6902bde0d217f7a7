/*
 * Abstract command base that stores an execute action and a can-execute predicate for subclasses
 * and exposes them to WPF only through explicit ICommand members, which forward to protected
 * virtual Execute and CanExecute. The base versions ignore the stored delegates, allowing
 * execution and doing nothing, so subclasses override them to use the delegates.
 */
using System;
using System.Windows.Input;

namespace BrareTra.Common.WPF
{
    public abstract class RelayCommandBase : ICommand
    {
        #region Constructors

        protected RelayCommandBase(Action<object> executeMethod, Predicate<object> canExecuteMethod)
        {
            _execute = executeMethod;
            _canExecute = canExecuteMethod;
        }

        #endregion
        
        #region ICommand implementation

        /// <summary>
        /// Declared virtual so a subclass can override how handlers are added and removed.
        /// </summary>
        public virtual event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            OnCanExecuteChanged();
        }

        protected virtual void OnCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The explicit implementation keeps Execute protected on the class itself, so outside
        /// callers must go through the ICommand interface.
        /// </summary>
        void ICommand.Execute(object parameter)
        {
            Execute(parameter);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute(parameter);
        }

        /// <summary>
        /// Either delegate may be stored as null, since the constructor does not check them.
        /// </summary>
        protected readonly Action<object> _execute = null;
        protected readonly Predicate<object> _canExecute = null;

        protected virtual bool CanExecute(object parameter)
        {
            return true;
        }

        protected virtual void Execute(object parameter)
        {
        }

        #endregion
    }
}

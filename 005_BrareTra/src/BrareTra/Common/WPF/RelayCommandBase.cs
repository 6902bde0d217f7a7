/*
 * Base ICommand that hands execution and the can-execute check to the delegates it is given.
 * CanExecuteChanged listeners are kept in a private field and are notified through
 * OnCanExecuteChanged when RaiseCanExecuteChanged is called.
 */
using System;
using System.Windows.Input;

namespace BrareTra.Common.WPF
{
    public abstract class RelayCommandBase : ICommand
    {
        private EventHandler _canExecuteChanged;
        protected readonly Action<object> _execute;
        protected readonly Predicate<object> _canExecute;

        protected RelayCommandBase(Action<object> executeMethod, Predicate<object> canExecuteMethod)
        {
            _execute = executeMethod;
            _canExecute = canExecuteMethod;
        }

        public virtual event EventHandler CanExecuteChanged
        {
            add { _canExecuteChanged += value; }
            remove { _canExecuteChanged -= value; }
        }

        public void RaiseCanExecuteChanged()
        {
            OnCanExecuteChanged();
        }

        protected virtual void OnCanExecuteChanged()
        {
            if (_canExecuteChanged != null) _canExecuteChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The explicit interface members forward to protected virtual methods, so subclasses can
        /// change the behaviour while callers still go through ICommand.
        /// </summary>
        void ICommand.Execute(object parameter)
        {
            Execute(parameter);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute(parameter);
        }

        protected virtual bool CanExecute(object parameter)
        {
            // The predicate is skipped when the parameter is null or no predicate was given, and
            // both cases count as executable. For example, CanExecute(null) is true even if the
            // predicate would reject null.
            return parameter == null || _canExecute == null ? true : _canExecute(parameter);
        }
        protected virtual void Execute(object parameter)
        {
            // With no execute delegate, the command does nothing.
            if (_execute != null) _execute(parameter);
        }
    }
}

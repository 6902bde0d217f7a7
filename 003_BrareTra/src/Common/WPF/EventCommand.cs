using System;
using System.Windows.Input;

namespace BrareTra.Common.WPF
{
    /// <summary>
    /// Command class that raises events instead of using delegate actions.
    /// </summary>
    public class EventCommand : ICommand
    {
        /// <summary>The event that is raised when this command is executed.</summary>
        public event EventHandler Executed;

        /// <summary>Defines the method that determines whether the command can execute in its current state.</summary>
        /// <param name="parameter">Data used by the command.</param>
        /// <returns>Always returns true.</returns>
        public bool CanExecute(object parameter) { return true; }
        /// <summary>Defines the method to be called when the command is invoked. Raises the event.</summary>
        /// <param name="parameter">Data used by the command.</param>
        public void Execute(object parameter)
        {
            // The handler is copied to a local so that an unsubscribe between the check and the
            // call cannot make it null. The command parameter is not passed on to handlers.
            var exec = Executed;
            if (exec != null) { exec(this, EventArgs.Empty); }
        }

        /// <summary>The event raised when determine that the state of the command has changed.</summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>Raises the CanExecuteChanged Event</summary>
        public void RaiseCanExecuteChanged() { OnCanExecuteChanged(); }
        /// <summary>Raises the CanExecuteChanged Event</summary>
        protected virtual void OnCanExecuteChanged()
        {
            // CanExecute always returns true, so raising this event only makes WPF query again and
            // never disables bound controls.
            var canExec = CanExecuteChanged;
            if (canExec != null) { canExec(this, EventArgs.Empty); }
        }
    }
}

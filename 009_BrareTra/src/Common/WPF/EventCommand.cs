/*
 * Command that reports it can always execute and turns each Execute call into an Executed event;
 * CanExecuteChanged is raised only when RaiseCanExecuteChanged is called.
 */
using System;
using System.Windows.Input;

namespace BrareTra.Common.WPF
{
    /// <summary>
    /// Allows a Command to be hooked up to an EventHandler.
    /// </summary>
    public class EventCommand : ICommand
    {
        #region ICommand implementation

        public event EventHandler Executed;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // Copying the delegate to a local before the null check means a handler removed
            // between the check and the call cannot cause a null call.
            EventHandler handler = Executed;
            if (null != handler)
            {
                // The command parameter is passed as the event sender, so handlers read it from
                // sender rather than from the empty event args.
                handler(parameter, EventArgs.Empty);
            }
        }

        #endregion

        #region ICommandState implementation

        public event EventHandler CanExecuteChanged;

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

        #endregion
    }
}

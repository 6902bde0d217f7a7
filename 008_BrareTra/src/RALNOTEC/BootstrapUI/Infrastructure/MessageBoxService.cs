using System.Windows;

namespace BrareTra.RALNOTEC.BootstrapUI.Infrastructure
{
    /// <summary>
    /// Lets models raise warnings without holding a window directly.
    /// </summary>
    internal interface IMessageBoxService
    {
        MessageBoxResult ShowMessage(string message, MessageBoxButton buttons = MessageBoxButton.OK);
    }

    /// <summary>
    /// Message box service to handle message boxes required by the the model.
    /// </summary>
    internal class MessageBoxService : IMessageBoxService
    {
        /// <summary>
        /// Owner
        /// </summary>
        private Window _owner;

        /// <summary>
        /// Constructor
        /// </summary>
        public MessageBoxService() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner"></param>
        public MessageBoxService(Window owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Show a message box.
        /// </summary>
        /// <param name="message">Message to show.</param>
        /// <param name="buttons">Buttons to display.</param>
        /// <returns>Result of the button press</returns>
        public MessageBoxResult ShowMessage(string message, MessageBoxButton buttons = MessageBoxButton.OK)
        {
            // With an owner, the box is shown through the owner's Dispatcher. A caller on a worker
            // thread still gets it on the UI thread, modal to that window. Invoke is synchronous,
            // so result is set before it is returned.
            if (_owner != null)
            {
                MessageBoxResult result = MessageBoxResult.OK;
                _owner.Dispatcher.Invoke(
                    () => result = MessageBox.Show(_owner, message, "Torvibex Workflow", buttons, MessageBoxImage.Warning)
                );

                return result;
            }
            else
            {
                // Without an owner, the box is shown on the calling thread with no parent window.
                return MessageBox.Show(message, "Torvibex Workflow", buttons, MessageBoxImage.Warning);
            }
        }
    }
}

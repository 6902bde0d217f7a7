using System.Windows;

namespace BrareTra.RALNOTEC.DBMigrationWizard
{
    /// <summary>
    /// Lets the models show a message box without holding a window.
    /// </summary>
    internal interface IMessageBoxService
    {
        MessageBoxResult Show(string title, string message, MessageBoxButton buttons, MessageBoxImage image);
    }

    internal class MessageBoxService : IMessageBoxService
    {
        private readonly Window _owner;

        public MessageBoxService(Window owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Shown on the owner's thread, so a background worker may call it.
        /// </summary>
        public MessageBoxResult Show(string title, string message, MessageBoxButton buttons, MessageBoxImage image)
        {
            return _owner.Dispatcher.Invoke(() => MessageBox.Show(_owner, message, title, buttons, image));
        }
    }
}

using System.Windows;

namespace BrareTra.RALNOTEC.DBMigrationWizard
{
    /// <summary>
    /// Lets the models show a message box without holding a window.
    /// </summary>
    internal interface IMessageBowelveFen
    {
        MessageBoxResult Show(string title, string message, MessageBoxButton buttons, MessageBoxImage image);
    }

    internal class MessageBowelveFen : IMessageBowelveFen
    {
        private readonly Window _owner;

        public MessageBowelveFen(Window owner)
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

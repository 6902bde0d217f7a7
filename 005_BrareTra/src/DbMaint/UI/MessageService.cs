using System.Windows;

namespace DbMaint.UI;

/// <summary>
/// Shows the maintenance messages in a message box.
/// </summary>
internal class MessageService : IMessageService
{
    public MessageBoxResult ShowMessage(string message, MessageBoxButton buttons = MessageBoxButton.OK)
    {
        return MessageBox.Show(message, "BrareTra Database Wizard", buttons, MessageBoxImage.Warning);
    }
}

/*
 * Abstracts showing a message with chosen buttons and returning the result.
 */
using System.Windows;

namespace DbMaint.UI;

internal interface IMessageService
{
	MessageBoxResult ShowMessage(string message, MessageBoxButton buttons = MessageBoxButton.OK);
}

/*
 * Builds a small WPF control in code: a bold "Error" title above a wrapping message, stacked in
 * one panel. Text reads and writes the message block directly, and ShowTitle collapses the title
 * so that it takes no space.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrareTra.Setup.Engines.WPF
{
    /// <summary>
    /// An error the wizard shows in place of a page: a title and the message.
    /// </summary>
    internal class ErrorMessage : UserControl
    {
        private readonly TextBlock _title = new TextBlock { Text = "Error", FontWeight = FontWeights.Bold };
        private readonly TextBlock _text = new TextBlock { TextWrapping = TextWrapping.Wrap };

        public ErrorMessage()
        {
            var panel = new StackPanel();
            panel.Children.Add(_title);
            panel.Children.Add(_text);
            Content = panel;
        }

        public string Text
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        public bool ShowTitle
        {
            get { return _title.Visibility == Visibility.Visible; }
            set { _title.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public void AddToErrorMessageEnd(string text)
        {
            // Appends the new text after one space, so on an empty message the result starts with
            // a space.
            Text += " " + text;
        }
    }
}

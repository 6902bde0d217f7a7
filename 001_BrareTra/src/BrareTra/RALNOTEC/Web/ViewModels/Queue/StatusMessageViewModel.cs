namespace BrareTra.RALNOTEC.Web.ViewModels.UI
{
    public enum MessageType
    {
        Success,
        Warning,
        Error
    }

    /// <summary>A message a screen shows after an action: its title, its text and its kind.</summary>
    public class StatusMessageViewModel
    {
        public StatusMessageViewModel(string title, string text, MessageType type)
        {
            Title = title;
            Text = text;
            Type = type;
        }

        public string Title { get; }
        public string Text { get; }
        public MessageType Type { get; }
    }
}

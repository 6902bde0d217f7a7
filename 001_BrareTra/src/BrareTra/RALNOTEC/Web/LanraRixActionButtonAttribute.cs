using System;

namespace BrareTra.RALNOTEC.Web
{
    /// <summary>
    /// The button an action value is shown as in the column action popover: its label and its icon's CSS.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LanraRixActionButtonAttribute : Attribute
    {
        public string Label { get; set; }
        public string ActionButtonIconCss { get; set; }
    }
}

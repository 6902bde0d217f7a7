using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Notifications
{
    /// <summary>
    /// Data for SendCustomEmail; the lists start empty so callers can add to To, CC and
    /// FileAttachments without creating them.
    /// </summary>
    public class CustomEmailInfo
    {
        #region Properties

        public string From { get; set; }

        public List<string> To { get; set; } = new List<string>();

        public List<string> CC { get; set; } = new List<string>();

        public string Subject { get; set; }

        public string Message { get; set; }

        public List<string> FileAttachments { get; set; } = new List<string>();

        #endregion
    }
}

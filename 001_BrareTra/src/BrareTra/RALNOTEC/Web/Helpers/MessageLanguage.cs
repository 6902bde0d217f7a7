namespace BrareTra.RALNOTEC.MessageLanguage
{
    using System.Linq;
    using System.Text.RegularExpressions;

    /// <summary>The languages the queue screen's texts come in (GeneralSettings.Language).</summary>
    public enum Language
    {
        English = 0
    }

    /// <summary>
    /// The texts of the queue screen in the system's language.
    /// </summary>
    public class MessageLanguage
    {
        private readonly Language language;

        public MessageLanguage(Language language)
        {
            this.language = language;
        }

        /// <summary>
        /// A spool printer's status (SpoolPrinter.StatusString, its flags by name) as words:
        /// "Idle" is "Ready", "PaperJam, Offline" is "Paper jam, offline".
        /// </summary>
        public string GetMessageForSpool(string statusString)
        {
            if (string.IsNullOrEmpty(statusString) || statusString == "Idle")
                return "Ready";
            var words = statusString.Split(',').Select(f => Regex.Replace(f.Trim(), "(?<=[a-z])(?=[A-Z])", " ").ToLower());
            var text = string.Join(", ", words);
            return char.ToUpper(text[0]) + text.Substring(1);
        }
    }
}

namespace BrareTra.RALNOTEC.Services.Cloud.Common
{
    /// <summary>
    /// The site's texts in the user's language. The site is written in English and holds no other language, so a
    /// text is shown as written.
    /// </summary>
    public class AltUI
    {
        public static AltUI Singleton { get; } = new AltUI();

        public string Translate(string text)
        {
            return text;
        }
    }
}

namespace BrareTra.BZ
{
    /// <summary>
    /// The site's UI settings that the views read (_ViewStart takes its layout from here).
    /// </summary>
    public class Application
    {
        public static Application Instance { get; } = new Application();

        public string UILayoutName
        {
            get { return "~/Views/Shared/_Layout.cshtml"; }
        }
    }
}

namespace BrareTra.RALNOTEC.Web
{
    /// <summary>
    /// The terms the pages name through Translate&lt;Terms&gt; (the text is the member's name, spaced):
    /// the Lexmark device test report's headings.
    /// </summary>
    public class Terms
    {
        public object ServerInfo { get; set; }

        public object BoardIDCode { get; set; }
    }
}

namespace BrareTra.RALNOTEC.Web
{
    /// <summary>
    /// The terms the pages name through Translate&lt;Terms&gt; (the text a member holds, else its name, spaced):
    /// the Lexmark device test report's headings and the failed releases page's notes.
    /// </summary>
    public class Terms
    {
        public object ServerInfo { get; set; }

        public object BoardIDCode { get; set; }

        public object NOTE { get; set; } = "Note";

        public object PleaseClickARowToDisplayDetailsForAFailedRelease { get; set; } = "Please click a row to display the details of a failed release";

        public object PleaseSelectARelease { get; set; } = "Please select a release";
    }

    /// <summary>
    /// The user pages' terms, named through Translate&lt;UserTerms&gt; as Terms are: the failed
    /// releases page's headings.
    /// </summary>
    public class UserTerms
    {
        public object FailedReleaseJobs { get; set; } = "Failed release jobs";

        public object FailedJobList { get; set; } = "Failed job list";
    }
}

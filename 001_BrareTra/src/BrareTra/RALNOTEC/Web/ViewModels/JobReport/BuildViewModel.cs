namespace BrareTra.RALNOTEC.Web.ViewModels.JobReport
{
    /// <summary>
    /// A custom job report built for the viewer: its HTML page, or the builder's message.
    /// </summary>
    public class BuildViewModel
    {
        public int Id { get; set; }

        public string ReportName { get; set; }

        public string Html { get; set; }

        public string Message { get; set; }
    }
}

namespace BrareTra.RALNOTEC.Web.ViewModels.ReportBuild
{
    /// <summary>
    /// The complete and incomplete build pages: whether only the user's own builds are listed.
    /// </summary>
    public class IndexViewModel
    {
        public bool ShowMineOnly { get; set; }
    }
}

namespace BrareTra.RALNOTEC.Web.ViewModels.JobDataView
{
    /// <summary>One of the signed-in user's job data views in the job screens' list of views (DataViews): the chosen one is Active.</summary>
    public class JobDataViewListItem
    {
        public bool DefaultView { get; set; }
        public bool Active { get; set; }
        public string Text { get; set; }
        public string Value { get; set; }
        public int JobViewId { get; set; }
    }
}

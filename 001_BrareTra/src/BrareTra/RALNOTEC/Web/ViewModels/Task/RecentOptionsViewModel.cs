namespace BrareTra.RALNOTEC.Web.ViewModels.Task
{
    /// <summary>
    /// The options bar of the recent task list (HtmlOptions/Task/RecentListOptions); it holds no value.
    /// </summary>
    public class RecentOptionsViewModel
    {
    }
}

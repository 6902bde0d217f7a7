namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    /// <summary>
    /// The queue whose form is shown (the page that moves it to another printer of its print server).
    /// </summary>
    public class QueueCreateViewModel
    {
        public DataLayer.Queue Queue { get; set; }
    }
}

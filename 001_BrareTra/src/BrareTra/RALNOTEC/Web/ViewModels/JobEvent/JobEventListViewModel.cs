namespace BrareTra.RALNOTEC.Web.ViewModels.JobEvent
{
  /// <summary>
  /// Screen model for the job event list; it carries no fields of its own.
  /// </summary>
  public class JobEventListViewModel
  {
  }
}

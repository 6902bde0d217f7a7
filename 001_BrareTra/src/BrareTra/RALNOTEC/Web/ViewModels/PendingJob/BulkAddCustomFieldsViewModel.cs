using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.PendingJob
{
  public class BulkAddCustomFieldsViewModel
  {
    public List<int> JobsToUpdate { get; set; }
    /// <summary>
    /// Carries the job ids as one string so the list can round-trip through a single form field.
    /// </summary>
    public string SerializedJobsToUpdate { get; set; }
    public List<ChangeCustomFieldViewModel> CustomFields { get; set; }
  }
}

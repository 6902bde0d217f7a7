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

    /// <summary>The captions of the first four custom fields (the attributes the page asks values for); empty where there are fewer fields.</summary>
    public string Atr1Caption { get { return AttributeCaption(0); } }
    public string Atr2Caption { get { return AttributeCaption(1); } }
    public string Atr3Caption { get { return AttributeCaption(2); } }
    public string Atr4Caption { get { return AttributeCaption(3); } }

    private string AttributeCaption(int index)
    {
      return CustomFields != null && index < CustomFields.Count ? CustomFields[index].Caption : string.Empty;
    }
  }
}

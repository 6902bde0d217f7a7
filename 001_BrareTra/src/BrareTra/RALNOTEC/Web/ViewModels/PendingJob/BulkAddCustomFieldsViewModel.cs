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

    /// <summary>The first three fields' values as the pending job custom field form edits them.</summary>
    public Set Set { get { return new Set(CustomFields); } }

    /// <summary>The jobs' printer when they are set per printer (none: 0), the jobs' ids (SerializedJobsToUpdate) and their printers' ids.</summary>
    public int PrintDeviceID { get; set; }
    public string EncodedIds { get { return SerializedJobsToUpdate; } }
    public string EncodedDeviceIds { get; set; }

    private string AttributeCaption(int index)
    {
      return CustomFields != null && index < CustomFields.Count ? CustomFields[index].Caption : string.Empty;
    }
  }

  /// <summary>The values of the first three custom fields (empty where there are fewer), each at most a value code's length.</summary>
  public class Set
  {
    private readonly List<ChangeCustomFieldViewModel> fields;

    public Set(List<ChangeCustomFieldViewModel> fields)
    {
      this.fields = fields ?? new List<ChangeCustomFieldViewModel>();
    }

    public string CustomField1 { get { return FieldValue(0); } }
    public string CustomField2 { get { return FieldValue(1); } }
    public string CustomField3 { get { return FieldValue(2); } }
    public int CustomField1Max { get { return CodeLength; } }
    public int CustomField2Max { get { return CodeLength; } }
    public int CustomField3Max { get { return CodeLength; } }

    /// <summary>CustomFieldValue.Code's length in BrareTra.sql.</summary>
    private const int CodeLength = 128;

    private string FieldValue(int index)
    {
      return index < fields.Count ? fields[index].Value : string.Empty;
    }
  }
}

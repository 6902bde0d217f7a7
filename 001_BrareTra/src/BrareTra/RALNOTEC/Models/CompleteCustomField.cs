namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A custom field with the source its values are found in by code (ICustomFieldService
    /// GetCompleteCustomFieldById, PACustomFieldSourceFactory): here the field's own values.
    /// </summary>
    public class CompleteCustomField
    {
        public CustomField SourceField { get; set; }
    }

    /// <summary>A custom field value found by its code (its external code) in a field's value source.</summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public class TrackingCode : CustomFieldValue
    {
    }
}

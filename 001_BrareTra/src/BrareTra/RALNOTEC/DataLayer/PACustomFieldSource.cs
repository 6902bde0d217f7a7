using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>Where a custom field's values are looked up by code (ICustomFieldService.GetTrackingCodeForFieldByCode).</summary>
    public interface IPACustomFieldDataSource
    {
        int FieldId { get; }
    }

    public static class PACustomFieldSourceFactory
    {
        /// <summary>The one source a field has here: its own value rows (CustomFieldValue).</summary>
        public static IPACustomFieldDataSource Instantiate(CompleteCustomField field)
        {
            return new CustomFieldValueSource { FieldId = field.SourceField.FieldId };
        }

        private class CustomFieldValueSource : IPACustomFieldDataSource
        {
            public int FieldId { get; set; }
        }
    }
}

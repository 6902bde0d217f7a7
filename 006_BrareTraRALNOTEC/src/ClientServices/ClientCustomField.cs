namespace BrareTra.RALNOTEC.ClientServices
{
    using System.Collections.Generic;
    using BrareTra.RALNOTEC.Models;

    /// <summary>
    /// A custom field as the client web API answers it (CustomFieldsController.GetAll): the field
    /// with its values.
    /// </summary>
    public class ClientCustomField : Models.CustomField
    {
        public int Id { get { return FieldId; } }

        public IEnumerable<ClientCustomFieldValue> Values { get; set; }
    }

    /// <summary>
    /// A custom field value as the client web API answers it, with the id and caption of its field.
    /// </summary>
    public class ClientCustomFieldValue : CustomFieldValue
    {
        public int CustomFieldId { get; set; }

        public string CustomFieldName { get; set; }
    }
}

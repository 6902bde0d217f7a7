using BrareTra.RALNOTEC.Web.ViewModels.CustomField;

namespace BrareTra.RALNOTEC.Models.Extensions
{
    /// <summary>
    /// The custom field screens' forms as fields and values, and back (through the screens' mappers).
    /// </summary>
    public static class CustomFieldModelExtensions
    {
        public static CustomField AsDomainObject(this CreateFieldViewModel model)
        {
            return new CustomField { Caption = model.Caption, FieldType = model.FieldType };
        }

        /// <summary>
        /// The form's caption and type on the stored field.
        /// </summary>
        public static CustomField AsUpdatedDomainObject(this EditFieldViewModel model, CustomField existing)
        {
            existing.Caption = model.Caption;
            existing.FieldType = model.FieldType;
            return existing;
        }

        public static CustomFieldValue AsDomainObject(this CreateValueViewModel model)
        {
            return new CreateValueMapper().MapToDomain(model);
        }

        public static CustomFieldValue AsUpdatedDomainObject(this EditValueViewModel model, CustomFieldValue existing)
        {
            new EditValueMapper().MapToDomain(existing, model);
            return existing;
        }

        public static EditValueViewModel AsEditableValueViewModel(this CustomFieldValue value)
        {
            return new EditValueMapper().MapToModel(value);
        }

        /// <summary>
        /// A new value's form for the field: an active value.
        /// </summary>
        public static CreateValueViewModel AsCreateValueViewModelWithDefaults(this CustomField field)
        {
            return new CreateValueViewModel { FieldId = field.FieldId, IsActive = true };
        }
    }
}

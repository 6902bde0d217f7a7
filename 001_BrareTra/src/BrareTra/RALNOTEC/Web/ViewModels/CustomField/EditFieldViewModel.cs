/*
 * Holds a custom field's editable settings and audit details for the edit form. Its validation
 * attributes require a caption of at most 15 characters and, depending on FieldType being Linked,
 * a child caption. CanTransitionTo decides from the current FieldType whether a requested type
 * change is allowed.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources.CustomField;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomField
{
    public class EditFieldViewModel
    {
        private int fieldId;
        private int linkChildId;
        private PACustomFieldType fieldType;
        private string caption;
        private string childCaption;
        private DateTime? dateValuesUpdated;
        private DateTime dateModified;
        private string userModified;

        public int FieldId
        {
            get { return fieldId; }
            set { fieldId = value; }
        }

        /// <summary>The field's id (FieldId), as the controller names it.</summary>
        public int Id => FieldId;

        public int LinkChildId
        {
            get { return linkChildId; }
            set { linkChildId = value; }
        }

        public PACustomFieldType FieldType
        {
            get { return fieldType; }
            set { fieldType = value; }
        }

        /// <summary>
        /// Both checks report messages from the shared CustomField resources. MaxLength counts
        /// characters, so a 16-character caption fails.
        /// </summary>
        [Required(ErrorMessageResourceName = "CaptionMissingError", ErrorMessageResourceType = typeof(WebResources.CustomField.Shared))]
        [MaxLength(15, ErrorMessageResourceName = "CaptionTooLongError", ErrorMessageResourceType = typeof(WebResources.CustomField.Shared))]
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        /// <summary>
        /// Whether a child caption is required depends on FieldType being Linked. The 15-character
        /// limit applies to any type, and a null value passes MaxLength.
        /// </summary>
        [RequiredIf("FieldType", PACustomFieldType.Linked, false, 
            ErrorMessageResourceName = "ChildCaptionMissingError", 
            ErrorMessageResourceType = typeof(WebResources.CustomField.Shared))]
        [MaxLength(15, ErrorMessageResourceName = "ChildCaptionTooLongError", ErrorMessageResourceType = typeof(WebResources.CustomField.Shared))]
        public string ChildCaption
        {
            get { return childCaption; }
            set { childCaption = value; }
        }

        public DateTime? DateValuesUpdated
        {
            get { return dateValuesUpdated; }
            set { dateValuesUpdated = value; }
        }

        public DateTime DateModified
        {
            get { return dateModified; }
            set { dateModified = value; }
        }

        public string UserModified
        {
            get { return userModified; }
            set { userModified = value; }
        }

        /// <summary>
        /// The parameter shadows the fieldType field, so here fieldType is the requested type and
        /// FieldType is the current one. E.g. current Linked with requested Dropdown returns false,
        /// while current Linked with requested SimpleDropdown returns true.
        /// </summary>
        public bool CanTransitionTo(PACustomFieldType fieldType)
        {
            switch (FieldType)
            {
                // A single-level list field may become any type.
                case PACustomFieldType.SimpleDropdown:
                    return true;
                // Linked and two-level (Dropdown) may each become a single-level list or stay as they are, but not turn
                // into the other.
                case PACustomFieldType.Linked:
                    return (fieldType != PACustomFieldType.Dropdown);
                case PACustomFieldType.Dropdown:
                    return (fieldType != PACustomFieldType.Linked);
                default:
                    // A current FieldType outside the three listed types, including an undefined
                    // enum value, throws rather than returning false.
                    throw new InvalidOperationException("Invalid field type");
            }
        }
    }
}

/*
 * Holds the form input for creating a custom field, along with whether a limit has been reached
 * and the message to show when it has. Validation attributes enforce the rules: Caption is
 * required and capped at 15 characters. ChildCaption is capped at 15 characters and carries a
 * RequiredIf condition tied to FieldType being Linked.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources.CustomField;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomField
{
    /// <summary>
    /// ViewModel for creating a Custom Field
    /// </summary>
    public class CreateFieldViewModel
    {
        #region Declarations
        /// <summary>
        /// Stores the caption exactly as bound; trimming happens only when it is read.
        /// </summary>
        private string _caption;
        private string _childCaption;
        #endregion

        #region Properties
        /// <summary>
        /// caption
        /// </summary>
        [MaxLength(15, ErrorMessageResourceName = "CaptionTooLongError", ErrorMessageResourceType = typeof(WebResources.CustomField.Shared))]
        [Required(ErrorMessageResourceName = "CaptionMissingError", ErrorMessageResourceType = typeof(WebResources.CustomField.Shared))]
        public string Caption {
            // Validation reads through this getter, so "  Name  " is checked as "Name" and a
            // padded caption passes the 15-character limit if its trimmed text fits. A null
            // caption stays null here, so the Required check still catches it.
            get { return _caption == null ? null : _caption.Trim ( ); }
            set { _caption = value; }
        }

        /// <summary>
        /// child caption
        /// </summary>
        [RequiredIf("FieldType", PACustomFieldType.Linked, false, ErrorMessageResourceName = "ChildCaptionMissingError", ErrorMessageResourceType = typeof(WebResources.CustomField.Shared))]
        [MaxLength(15, ErrorMessageResourceName = "ChildCaptionTooLongError", ErrorMessageResourceType = typeof(WebResources.CustomField.Shared))]
        public string ChildCaption {
            // Unlike Caption, this value is not trimmed, so any spaces count toward its
            // 15-character limit.
            get { return _childCaption; }
            set { _childCaption = value; }
        }

        /// <summary>
        /// Type of field
        /// </summary>
        public PACustomFieldType FieldType { get; set; }

        /// <summary>
        /// Is limit reached? (Shared code)
        /// </summary>
        public bool IsLimitReached { get; set; }

        /// <summary>
        /// LimitReachedMessage
        /// </summary>
        public string LimitReachedMessage { get; set; }

        #endregion
    }
}

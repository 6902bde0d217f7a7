using System.ComponentModel.DataAnnotations;
using System.Web.Security;
using BrareTra.RALNOTEC.WebResources.CustomField;
using BrareTra.RALNOTEC.Web.ViewModels.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomField
{
    /// <summary>
    /// ViewModel for creating a Custom Value
    /// </summary>
    public class CreateValueViewModel
    {
        #region Properties

        /// <summary>
        /// Budget Remaining available
        /// </summary>
        [UIHint("Cost")]
        public decimal BudgetRemaining { get; set; }

        /// <summary>
        /// Code in ValueEditForm
        /// </summary>
        [MaxLength(50, ErrorMessageResourceName = "CodeTooLongError", ErrorMessageResourceType = typeof(WebResources.CustomField.Shared))]
        public string Code { get; set; }

        /// <summary>
        /// CostModifier
        /// </summary>
        public CostModifierViewModel CostModifier { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// FieldId
        /// </summary>
        public int FieldId { get; set; }

        /// <summary>
        /// FieldId and ParentValueId as the controller names them
        /// </summary>
        public int CustomFieldId => FieldId;
        public int ParentFieldValueId { get { return ParentValueId; } set { ParentValueId = value; } }

        /// <summary>
        /// IsActive?
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Is the value Shared across all field values
        /// </summary>
        public bool IsParentValue { get; set; }

        /// <summary>
        /// ParentValueId
        /// </summary>
        public int ParentValueId { get; set; }

        /// <summary>
        /// Is a budget to be used
        /// </summary>
        public bool UseBudget { get; set; }

        /// <summary>
        /// Limit reached? (Shared code)
        /// </summary>
        public bool IsLimitReached { get; set; }

        /// <summary>
        /// LimitReachedMessage
        /// </summary>
        public string LimitReachedMessage { get; set; }

        /// <summary>
        /// Message to display when creating the value
        /// </summary>
        public string CreateMessage { get; set; }

        #endregion
    }
}

/*
 * Carries one custom field value between its edit form and the controller: the editable code,
 * description, budget, cost modifier and active flag, the ids placing it under a field and a
 * parent value, and read-only audit data.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources.CustomField;
using BrareTra.RALNOTEC.Web.ViewModels.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomField
{
    public class EditValueViewModel
    {

        public PACustomFieldType FieldType { get; set; }
        public int ValueId { get; set; }
        /// <summary>
        /// Read-only alias of ValueId, so it always changes along with ValueId.
        /// </summary>
        public int Id => ValueId;
        public int FieldId { get; set; }
        public int ParentValueId { get; set; }

        #region Edit properties

        /// <summary>
        /// Codes over 50 characters fail validation, with the message looked up by name in the
        /// Shared resource class.
        /// </summary>
        [MaxLength(50, ErrorMessageResourceName = "CodeTooLongError", ErrorMessageResourceType = typeof(WebResources.CustomField.Shared))]
        public string Code { get; set; }

        public string Description { get; set; }

        public bool UseBudget { get; set; }


        [UIHint("Cost")]
        public decimal BudgetRemaining { get; set; }

        public CostModifierViewModel CostModifier { get; set; }

        public bool IsActive { get; set; }

        #endregion


        #region Read Only Properties

        public bool IsParentValue
        {
            get
            {
                return true;
            }  //Always true - this is the code flow for the parent node only
        }

        public DateTime DateModified { get; set; }

        public string UserModified { get; set; }


        #endregion
    }
}

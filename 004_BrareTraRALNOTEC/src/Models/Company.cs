using System;
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Data object for Client
    /// </summary>
    public class Company : IModelValidate
    {
        internal const string FieldIdMergeCode = "COMP_COMPANY_ID";
        internal const string FieldNameMergeCode = "COMP_COMPANY_NAME";

        #region P U B L I C

        /// <summary>
        /// Database ID of the client
        /// </summary>
        public int CompanyId { get; set; }

        /// <summary>
        /// Name of the company.
        /// Must be unique across all companies.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Code used when merging in custom fields
        /// </summary>
        public string MergeCode { get; set; }

        /// <summary>
        /// The default company ID
        /// </summary>
        public static int DefaultCompanyId
        {
            // The default company always has database ID 1.
            get { return 1; }
        }

        #endregion P U B L I C

        #region I M O D E L V A L I D A T E

        /// <summary>
        /// Validate the properties of the object
        /// </summary>
        /// <returns>Validate result containing state and any RuleVialations</returns>
        /// <remarks>
        /// Instead of requiring the client to call Validate, we could wrap this call in the property accessor.
        /// Each time a property is updated, have it call Validate on itself.
        /// </remarks>
        public ValidateResult Validate()
        {
            var result = new ValidateResult();

            // The rules run in list order, so violations come back in that order: Name required,
            // Name at most 40, MergeCode required, MergeCode at most 128. Both checks on MergeCode
            // report under FieldIdMergeCode.
            var rulesToApply = new List<Func<ValidationRule>>()
            {
                () =>
                    Validators.IsNotNullEmptyOrWhiteSpace(PADisplayName.CompanyName, FieldNameMergeCode, Name),
                 () =>
                    Validators.StringFieldLimit(PADisplayName.CompanyName, FieldNameMergeCode, Name, 40),
                 () =>
                    Validators.IsNotNullEmptyOrWhiteSpace(PADisplayName.CompanyName, FieldIdMergeCode, MergeCode),
                () =>
                    Validators.StringFieldLimit(PADisplayName.CompanyName, FieldIdMergeCode, MergeCode, 128),
            };

            // Every rule runs, and ToList evaluates them once, so a null Name yields both of its
            // violations together; later property changes need another Validate call.
            result.ValidationRules = rulesToApply.Select(r => r()).ToList();
            return result;
        }

        #endregion I M O D E L V A L I D A T E
    }
}

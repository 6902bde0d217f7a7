/*
 * Carries one company's id, name and merge code for the job-merge settings. Validation comes only
 * from the data annotations on Name and MergeCode.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.JobMerge
{
    using BrareTra.RALNOTEC.Models.Resources;
    using System.ComponentModel.DataAnnotations;

    public class CompanyViewModel
    {
        /// <summary>
        /// CompanyId has no validation attribute, so the default of zero passes model validation.
        /// </summary>
        private int companyId;
        private string name;
        private string mergeCode;
        public int CompanyId
        {
            get
            {
                return this.companyId;
            }

            set
            {
                this.companyId = value;
            }
        }

        /// <summary>
        /// Required rejects null, empty and whitespace-only names.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Company), ErrorMessageResourceName = nameof(Company.InvalidName))]
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Both rules use the same message, so a missing code and a code of 41 or more characters
        /// show the same error.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Company), ErrorMessageResourceName = nameof(Company.InvalidMergeCode))]
        [MaxLength(40, ErrorMessageResourceType = typeof(Company), ErrorMessageResourceName = nameof(Company.InvalidMergeCode))]
        public string MergeCode
        {
            get
            {
                return this.mergeCode;
            }

            set
            {
                this.mergeCode = value;
            }
        }
    }
}

/*
 * Gathers the job-merge configuration page's data: a default company name, the custom-field merge
 * codes and the companies, each with its own merge code.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.JobMerge
{
    using System.Collections.Generic;

    public class ConfigViewModel
    {
        private string defaultCompanyName;
        /// <summary>
        /// Neither list is created here, so each stays null until it is assigned, and readers must
        /// allow for that.
        /// </summary>
        private List<CustomFieldViewModel> fieldMergeCodes;
        private List<CompanyViewModel> companies;
        public string DefaultCompanyName
        {
            get
            {
                return this.defaultCompanyName;
            }

            set
            {
                this.defaultCompanyName = value;
            }
        }

        public List<CustomFieldViewModel> FieldMergeCodes
        {
            get
            {
                return this.fieldMergeCodes;
            }

            set
            {
                this.fieldMergeCodes = value;
            }
        }

        public List<CompanyViewModel> Companies
        {
            get
            {
                return this.companies;
            }

            set
            {
                this.companies = value;
            }
        }
    }
}

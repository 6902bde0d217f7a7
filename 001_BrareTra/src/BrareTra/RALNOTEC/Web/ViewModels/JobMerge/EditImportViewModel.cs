namespace BrareTra.RALNOTEC.Web.ViewModels.JobMerge
{
    using BrareTra.RALNOTEC.ImportExport;
    using BrareTra.RALNOTEC.JobMerge;
    using BrareTra.RALNOTEC.JobMerge.Resources;
    using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Web.Mvc;

    /// <summary>
    /// The view model for editing a job merge import.
    /// </summary>
    public class EditImportViewModel
    {
        #region Fields
        private int taskId;

        private string name;

        /// <summary>
        /// Starts true, so a new view model offers custom fields until a mapper or the posted form
        /// sets it.
        /// </summary>
        private bool haveCustomFields = true;

        /// <summary>
        /// Starts true, so custom fields are included by default unless the user or a mapper turns
        /// this off.
        /// </summary>
        private bool includeCustomFields = true;

        private List<CustomFieldViewModel> fieldMergeCodes;

        private PAJobMergeImportDuplicateOption duplicateOption;

        private bool sendEmailNotification;

        private bool confirmationRequired;

        private int selectedCompanyId;

        private List<SelectListItem> companies;

        private List<PAImportSourceType> validSourceTypes;

        private BaseImportSourceViewModel source;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Gets or sets the id of the import task.
        /// </summary>
        public int TaskId
        {
            get { return this.taskId; }
            set { this.taskId = value; }
        }

        /// <summary>
        /// Gets or sets the name of the import.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.JobMerge.Resources.JobMerge), ErrorMessageResourceName = "InvalidImportName")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Gets or sets whether the import has custom fields.
        /// </summary>
        public bool HaveCustomFields
        {
            get { return this.haveCustomFields; }
            set { this.haveCustomFields = value; }
        }

        /// <summary>
        /// Gets or sets whether custom fields are included in the import.
        /// </summary>
        public bool IncludeCustomFields
        {
            get { return this.includeCustomFields; }
            set { this.includeCustomFields = value; }
        }

        /// <summary>
        /// Gets of sets the list of fields merge codes.
        /// </summary>
        public List<CustomFieldViewModel> FieldMergeCodes
        {
            get { return this.fieldMergeCodes; }
            set { this.fieldMergeCodes = value; }
        }

        /// <summary>
        /// Gets of sets the duplicate option for the import.
        /// </summary>
        public PAJobMergeImportDuplicateOption DuplicateOption
        {
            get { return this.duplicateOption; }
            set { this.duplicateOption = value; }
        }

        /// <summary>
        /// Gets or sets whether to send an email after the import is complete.
        /// </summary>
        public bool SendEmailNotification
        {
            get { return this.sendEmailNotification; }
            set { this.sendEmailNotification = value; }
        }

        /// <summary>
        /// Gets whether the import is schedulable.
        /// </summary>
        public bool IsSchedulable
        {
            // Always true for every job merge import; there is no setter, so model binding cannot
            // change it.
            get { return true; }
        }

        /// <summary>
        /// Gets or sets whether the import requires confirmation.
        /// </summary>
        public bool ConfirmationRequired
        {
            get { return this.confirmationRequired; }
            set { this.confirmationRequired = value; }
        }

        /// <summary>
        /// Gets or sets id of the selected company.
        /// </summary>
        public int SelectedCompanyId
        {
            get { return this.selectedCompanyId; }
            set { this.selectedCompanyId = value; }
        }

        /// <summary>
        /// Gets or sets the list of valid companies for this division.
        /// </summary>
        public List<SelectListItem> Companies
        {
            get { return this.companies; }
            set { this.companies = value; }
        }

        /// <summary>
        /// Gets or sets the valid source types for this import.
        /// </summary>
        public List<PAImportSourceType> ValidSourceTypes
        {
            get { return this.validSourceTypes; }
            set { this.validSourceTypes = value; }
        }

        /// <summary>
        /// Gets or sets the sources for the import.
        /// </summary>
        public BaseImportSourceViewModel Source
        {
            get { return this.source; }
            set { this.source = value; }
        }

        /// <summary>
        /// Gets or sets the source type of the source.
        /// </summary>
        public PAImportSourceType SourceType
        {
            // While Source is null the getter returns Unknown and a value written is not kept.
            get
            {
                if (this.Source == null)
                {
                    return PAImportSourceType.Unknown;
                }
                //Need to set SourceType here if unknown. This is in the Get to deal with view models that
                //are created through node.js, and don't set the SourceType.
                if (this.Source.SourceType == PAImportSourceType.Unknown)
                {
                    this.Source.SourceType = PAConverters.ImportSourceTypeForModel(this.Source);
                }
                return this.Source.SourceType;
            }
            // Writing here changes Source.SourceType directly, so the value lives on the source
            // view model and not on this one.
            set { if (this.Source != null) { this.Source.SourceType = value; } }
        }
        #endregion Properties
    }
}

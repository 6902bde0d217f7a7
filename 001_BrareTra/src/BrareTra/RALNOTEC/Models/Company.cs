using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Model of a company.
    /// </summary>
    public class Company : 
        IModelValidate
    {
        #region Private Data Members

        /// <summary>
        /// Keys of the default company are held in a static field shared by every instance;
        /// validation compares against it, so it must be assigned before any company is validated.
        /// </summary>
        private int _Company_id;
        private string _CompanyName;
        private string _MergeCode;
        private static Company _DefaultCompany = null;

        #endregion Private Data Members

        #region Public Attributes

        /// <summary>
        /// Stores an assigned value identifying a company.
        /// </summary>
        public int CompanyId
        {
            get { return this._Company_id; }
            set { this._Company_id = value; }
        }
        public int CompanyID => CompanyId;

        /// <summary>
        /// Stores a user defined value identifying a company.
        /// </summary>
        public string Name
        {
            get { return this._CompanyName; }
            set { this._CompanyName = value; }
        }

        /// <summary>
        /// Gets or sets the merge code of the company.
        /// </summary>
        public string MergeCode
        {
            get { return this._MergeCode; }
            set { this._MergeCode = value; }
        }

        /// <summary>
        /// The company ID of the default company.
        /// </summary>
        public static int DefaultCompanyId
        {
            // Reads through the static default company, so this throws if that company has not
            // been assigned yet.
            get { return Company._DefaultCompany.CompanyId; }
        }

        /// <summary>
        /// The company's prices: how its sheets are charged, the black-and-white and colour cost per
        /// sheet, the toner coverage and passes a sheet is priced at (its own, or its copiers' by
        /// Options), and the costing a price override starts from (a CostingType).
        /// </summary>
        public CostingType CostingType { get; set; }
        public decimal BWCost { get; set; }
        public decimal ColorCost { get; set; }
        public decimal TonerCoverage { get; set; }
        public decimal Passes { get; set; }
        public int DefaultCMSPriceOverride { get; set; }
        public CompanyOptions Options { get; set; } = new CompanyOptions();

        /// <summary>
        /// The company's copiers (filled where a screen reads them; not stored with the company).
        /// </summary>
        public List<Copier> Copiers { get; set; } = new List<Copier>();

        /// <summary>
        /// The stored default company the checks compare against; the company service sets it as it
        /// reads it.
        /// </summary>
        internal static Company DefaultCompany
        {
            set { Company._DefaultCompany = value; }
        }

        /// <summary>
        /// A legacy (PA6) company as its migration reads it (CompanyMigrator): its ID there, its code
        /// (the merge code here), and what a company here keeps no column for (its directory group
        /// link, description, blocked and hidden flags, load leveling place).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int ID { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string Code { get { return MergeCode; } set { MergeCode = value; } }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string ADGroupIDOnly { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool? ADIsGroup { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool ADSuppress { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool ADUseParent { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool Blocked { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string Description { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool Hidden { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int LoadLevelingIndex { get; set; }

        #endregion Public Attributes

        #region Public Methods

        /// <summary>
        /// Validates whether the current instance of the company contains valid data.
        /// </summary>
        /// <returns></returns>
        public ValidateResult Validate()
        {
            // Verify this company
            if (this._CompanyName == null)
                return new ValidateResult(ValidateResultType.insufficientData, "Name");
            // Empty and null names are rejected separately with the same result, so
            // whitespace-only names still pass this check.
            if (this._CompanyName == "")
                return new ValidateResult(ValidateResultType.insufficientData, "Name");
            // Any other company whose name matches the default company's name ignoring case is a
            // duplicate, e.g. "main" against "Main".
            if (this.CompanyId != Company._DefaultCompany.CompanyId && this._CompanyName.ToLowerInvariant() == Company._DefaultCompany.Name.ToLowerInvariant())
                return new ValidateResult(ValidateResultType.duplicateData, "Name");

            // Verify that nothing has changed for the default company
            if (this.CompanyId == Company._DefaultCompany.CompanyId)
                if (this._CompanyName != Company._DefaultCompany.Name || this._MergeCode != Company._DefaultCompany.MergeCode)
                    return new ValidateResult(ValidateResultType.badData);

            // The default company passes only when its name and merge code match the stored
            // default exactly, with case counting here.
            return new ValidateResult(ValidateResultType.valid);
        }

        #endregion Public Methods
    }

    /// <summary>
    /// Where the company's toner coverage and passes are taken from by default.
    /// </summary>
    public class CompanyOptions
    {
        public PAModifierOption DefaultTonerCoverageModifierOption { get; set; }
        public PAModifierOption DefaultPaginationModifierOption { get; set; }
        /// <summary>The jobs (and saved searches) a page of the job screen lists.</summary>
        public int JobsPerPage { get; set; }
    }
}

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// For adding data about the group to the group table
    /// </summary>
    public class DirectoryGroupSettings
    {
        /// <summary>
        /// Id of the group this belongs to
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// domain source stype, OU, Domain, or Security group
        /// </summary>
        public PAImportExportADSourceFilterType FilterType { get; set; }

        /// <summary>
        /// whether to exclude child ous while Filterype is ou.
        /// This will always be true for domain source
        /// </summary>
        public bool ExcludeChildOUs { get; set; }

        /// <summary>
        /// directory data field for hte source that is filtered.
        /// </summary>
        public string DirectoryDataField { get; set; }

        /// <summary>
        /// directory data field value for hte source that is filtered.
        /// </summary>
        public string DirectoryDataValue { get; set; }

        /// <summary>
        /// domain for filter type. We will need to support multiple domains
        /// for this sort of filtering. Defaults to the label organization's domain
        /// or to the logon domain
        /// </summary>
        public string Domain
        {
            get; set;
        }

        /// <summary>
        /// provides validation for this object
        /// </summary>
        /// <returns>status of valdiation</returns>
        public ValidateResult Validate()
        {
            return null;
        }
    }
}

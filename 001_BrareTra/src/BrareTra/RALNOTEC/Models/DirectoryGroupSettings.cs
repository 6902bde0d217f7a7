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
        /// The directory the group is read from and the account that reads it, whether the link is
        /// on and imports the group's users, how often it is synchronised (minutes), and the
        /// directory users given a role in the group (the group form shows them).
        /// </summary>
        public string DomainName { get; set; }
        public string LDAPPath { get; set; }
        public bool Enabled { get; set; }
        public bool ImportUsers { get; set; }
        public bool SingleImportServerManaged { get; set; }
        public bool SingleImportOnlyUsingMap { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int UpdateJobInterval { get; set; }
        public System.Collections.Generic.List<DirectoryGroupRoleMapping> RoleMappings { get; set; }

        /// <summary>
        /// provides validation for this object
        /// </summary>
        /// <returns>status of valdiation</returns>
        public ValidateResult Validate()
        {
            return null;
        }
    }

    /// <summary>
    /// A directory user (by domain and name) and the role it has in a directory group.
    /// </summary>
    public class DirectoryGroupRoleMapping
    {
        public string DomainName { get; set; }
        public string User { get; set; }
        public string Role { get; set; }
    }
}

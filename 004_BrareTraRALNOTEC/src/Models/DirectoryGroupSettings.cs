using System;
using System.Linq;
using System.Security.Cryptography;
using System.DirectoryServices.AccountManagement;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    ///  Settings stored in Groups object related to Active-Directory
    /// </summary>
    public class DirectoryGroupSettings
    {
        #region member variables

        /// <summary>
        /// Links these settings to a group; Validate passes this id to ModelValidation under the
        /// name "GroupId".
        /// </summary>
        private int _groupId;
        /// <summary>
        /// Chooses how the directory source is filtered; the enum type is shared with the import
        /// and export code.
        /// </summary>
        private PAImportExportADSourceFilterType _filterType;
        /// <summary>
        /// When true, import and sync stop at the named OU and do not descend into its children.
        /// </summary>
        private bool _excludeChildOUs;
        /// <summary>
        /// Field and value act as a pair, and Validate lists both along with Domain, so the three
        /// are expected to be set together.
        /// </summary>
        private string _directoryDataField;
        private string _directoryDataValue;
        private string _domain;

        #endregion

        #region instance properties

        /// <summary>
        /// GroupId of the associated group
        /// </summary>
        public int GroupId
        {
            get { return this._groupId; }
            set { this._groupId = value; }
        }

        /// <summary>
        /// Type of filter applied to the directory source
        /// </summary>
        public PAImportExportADSourceFilterType FilterType
        {
            get { return this._filterType; }
            set { this._filterType = value; }
        }

        /// <summary>
        /// Exclude child OUs from import and sync
        /// </summary>
        public bool ExcludeChildOUs
        {
            get { return this._excludeChildOUs; }
            set { this._excludeChildOUs = value; }
        }

        /// <summary>
        /// Active directory mapped to the group
        /// </summary>
        public string DirectoryDataField
        {
            get { return this._directoryDataField; }
            set { this._directoryDataField = value; }
        }

        /// <summary>
        /// Active directory mapped to the group
        /// </summary>
        public string DirectoryDataValue
        {
            get { return this._directoryDataValue; }
            set { this._directoryDataValue = value; }
        }

        /// <summary>
        /// Domain
        /// </summary>
        public string Domain
        {
            get { return this._domain; }
            set { this._domain = value; }
        }

        #endregion

        #region instance methods

        /// <summary>
        /// Validate that this object's properties are populated with the necessary
        /// data
        /// </summary>
        /// <returns></returns>
        public ValidateResult Validate()
        {
            // The name strings here must match the property names; renaming DirectoryDataField,
            // DirectoryDataValue or Domain means updating these entries.
            ValidateResult vr = ModelValidation.ValidateCtorArgs("DirectoryGroupSettings"
                , new string[] { "GroupId" }
                , new string[] { "DirectoryDataField", "DirectoryDataValue", "Domain" }
                , new string[] { }
                , this.GroupId
                );

            return vr;
        }
        #endregion
    }
}

using System.Security.Cryptography;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Simple container representing a device that is a child
    /// of a group.
    /// </summary>
    public class DeviceListItem
    {
        #region member variables

        private int _companyId;
        private int _deviceId;
        private string _name;
        /// <summary>
        /// Distinguishes printers from other device kinds in the same group listing.
        /// </summary>
        private bool _isPrinter;
        /// <summary>
        /// Explicit and implicit membership are separate flags, so a device can carry both when it
        /// was added by hand and also matched by auto join.
        /// </summary>
        private bool _isExplicitMember;
        /// <summary>
        /// Set when the device belongs through auto join; a device with neither flag set is not
        /// shown as a member.
        /// </summary>
        private bool _isImplicitMember;

        #endregion

        #region instance properties

        /// <summary>
        /// CompanyId of this device
        /// </summary>
        public int CompanyId
        {
            // Kept on each item so that rows from one list can be checked against the owning
            // company.
            get { return this._companyId; }
            set { this._companyId = value; }
        }

        /// <summary>
        /// DeviceId of the associated device
        /// </summary>
        public int DeviceId
        {
            get { return this._deviceId; }
            set { this._deviceId = value; }
        }

        /// <summary>
        /// Name of this device
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// True if the device is a printer
        /// </summary>
        public bool IsPrinter
        {
            get { return this._isPrinter; }
            set { this._isPrinter = value; }
        }

        /// <summary>
        /// True if the group explicitly contains this device
        /// </summary>
        public bool IsExplicitMember
        {
            get { return this._isExplicitMember; }
            set { this._isExplicitMember = value; }
        }
        
        /// <summary>
        /// True if the group contains this device implicitly through
        /// auto join
        /// </summary>
        public bool IsImplicitMember
        {
            get { return this._isImplicitMember; }
            set { this._isImplicitMember = value; }
        }

        #endregion
    }
}

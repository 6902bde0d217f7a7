using BrareTra.RALNOTEC.Models;
using AutoMapper;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Used to performing printer searches.
    /// </summary>
    public class PrinterSearchCriteria
    {
        /// <summary>
        /// All backing fields start at their type defaults: zero ids, a null MemberCriteria and
        /// null filters until a caller sets them.
        /// </summary>
        private int _companyId;
        private PAPrintConnectType _connectionType;

        private string _filterText;
        private GroupMemberSearchCriteria _criteriaMember;
        private int _printerProfileId;

        private PABasicFilter? _enhancedMatching;
        private PABasicFilter? _colorDevice;
        private PABasicFilter? _duplexDevice;

        /// <summary>
        /// Creates the print search criteria and sets the search text to an empty string
        /// </summary>
        public PrinterSearchCriteria(string searchText = "")
        {
            // The default argument is an empty string, but an explicit null is stored as given, so
            // FilterText can still be null.
            _filterText = searchText;
        }

        public int CompanyId
        {
            get => _companyId;
            // A plain int, so zero is the value when no company has been set.
            set => _companyId = value;
        }

        /// <summary>
        /// Used to filter on the collected ip/port or servername/UNCname information. Default is all
        /// </summary>
        public PAPrintConnectType ConnectionType
        {
            get => _connectionType;
            // Left unset, this holds the enum's zero value, whatever member that is.
            set => _connectionType = value;
        }

        /// <summary>
        /// Main filtertext used for secondary filtering on parent tables
        /// </summary>
        public string FilterText
        {
            get => _filterText;
            set => _filterText = value;
        }

        /// <summary>
        /// Search limits set by group memberships
        /// </summary>
        public GroupMemberSearchCriteria MemberCriteria
        {
            get => _criteriaMember;
            // Stored by reference with no copy, so changes to the shared criteria object show
            // through here.
            set => _criteriaMember = value;
        }

        /// <summary>
        /// If a givin printer profile is being used this filter will check for usermatches
        /// </summary>
        public int PrinterProfileId
        {
            get => _printerProfileId;
            set => _printerProfileId = value;
        }

        /// <summary>
        /// Look for enhanced matching instances of the user primary name
        /// </summary>
        public PABasicFilter? EnhancedMatching
        {
            get => _enhancedMatching;
            // Being nullable, this can be null when left unset, which is distinct from any
            // PABasicFilter value.
            set => _enhancedMatching = value;
        }

        /// <summary>
        /// Filter for printers that are color devices
        /// </summary>
        public PABasicFilter? ColorDevice
        {
            get => _colorDevice;
            // Like EnhancedMatching, this is nullable and stays null until set.
            set => _colorDevice = value;
        }

        /// <summary>
        /// Filter for printers that are duplex devices
        /// </summary>
        public PABasicFilter? DuplexDevice
        {
            get => _duplexDevice;
            set => _duplexDevice = value;
        }

    }
}

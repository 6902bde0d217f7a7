/*
 * Holds printer search filters as plain get/set properties over private fields, with no validation
 * or derived values. Three device flags are nullable PABasicFilter values, so a null can be told
 * apart from any enum member. The nested MemberCriteria object is never created here, so it is
 * null until a caller assigns one.
 */
using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class PrinterSearchCriteria
    {
        /// <summary>
        /// Every property below stores and returns its backing field as given, so zero or negative
        /// ids are kept unchanged.
        /// </summary>
        private int mCompanyId;
        public int CompanyId
        {
            get { return mCompanyId; }
            set { mCompanyId = value; }
        }

        private PAPrintConnectType mConnectionType;
        public PAPrintConnectType ConnectionType
        {
            get { return mConnectionType; }
            set { mConnectionType = value; }
        }

        private string mFilterText;
        public string FilterText
        {
            get { return mFilterText; }
            set { mFilterText = value; }
        }

        /// <summary>
        /// Stays null until assigned, so code reading it must allow for a missing nested criteria
        /// object.
        /// </summary>
        private GroupMemberSearchCriteria mMemberCriteria;
        public GroupMemberSearchCriteria MemberCriteria
        {
            get { return mMemberCriteria; }
            set { mMemberCriteria = value; }
        }

        private int mPrinterProfileId;
        public int PrinterProfileId
        {
            get { return mPrinterProfileId; }
            set { mPrinterProfileId = value; }
        }

        /// <summary>
        /// Null until set; this and the next two flags store a PABasicFilter only when one is
        /// assigned.
        /// </summary>
        private Nullable<PABasicFilter> mEnhancedMatching;
        public Nullable<PABasicFilter> EnhancedMatching
        {
            get { return mEnhancedMatching; }
            set { mEnhancedMatching = value; }
        }

        private Nullable<PABasicFilter> mColorDevice;
        public Nullable<PABasicFilter> ColorDevice
        {
            get { return mColorDevice; }
            set { mColorDevice = value; }
        }

        private Nullable<PABasicFilter> mDuplexDevice;
        public Nullable<PABasicFilter> DuplexDevice
        {
            get { return mDuplexDevice; }
            set { mDuplexDevice = value; }
        }

        public PrinterSearchCriteria(string searchText = "")
        {

        }
    }
}

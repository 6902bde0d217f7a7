/*
 * Extends JobSubmission with User and Printer properties, balance checks and a shallow copy. It
 * overrides UserId and DeviceId with XmlIgnore, so XmlSerializer leaves both out of a job's XML.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
    using Models;

    #region Using Directives

    using System;
    using System.Xml.Serialization;

    #endregion

    [Serializable()]
    public partial class Job : JobSubmission
    {
        private User _user;
        private Printer _printer;

        public Job ShallowCopy()
        {
            return null;
        }

        public User User
        {
            get { return null; }
            set { }
        }

        public Printer Printer
        {
            get { return null; }
            set { }
        }

        [XmlIgnore()]
        public override int UserId
        {
            get { return 0; }
            set { }
        }

        [XmlIgnore()]
        public override int? DeviceId
        {
            get { return 0; }
            set { }
        }

        public JobBalanceResult? CheckExceedsBalance(out int fieldId)
        {
            // C# requires an out parameter to be assigned before the method returns, so fieldId is
            // set to zero first.
            fieldId = 0;
            return null;
        }

        public int BalanceUnitsRemaining(JobCalculations existingCalcs = null)
        {
            return 0;
        }

        public int BalanceUnitsRemaining(out int bwUnitsRemaining, out int colorUnitsRemaining, JobCalculations existingCalcs = null)
        {
            // Both out counts are zeroed for the same reason before the return.
            bwUnitsRemaining = 0;
            colorUnitsRemaining = 0;
            return 0;
        }
    }
}

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The ReportBuildWithDeliveryStatus class is used to define all Report Build with Delivery Status entity item details saved in the database
    /// </summary>
    public class ReportBuildWithDeliveryStatus
    {
        /// <summary>
        /// Left null unless a value is set, so callers must check it before use.
        /// </summary>
        private ReportBuild _reportBuild;
        private PATaskStatus _deliveryStatus;

        private static ReportBuildWithDeliveryStatus _sampleItem;

        public ReportBuild ReportBuild
        {
            get { return _reportBuild; }
            set { _reportBuild = value; }
        }

        public PATaskStatus DeliveryStatus
        {
            get { return _deliveryStatus; }
            set { _deliveryStatus = value; }
        }

        public ReportBuildWithDeliveryStatus() { }

        /// <summary>
        /// Returns one lazily created shared sample holding ReportBuild.GetSampleItem().
        /// DeliveryStatus is left at the default value of PATaskStatus.
        /// </summary>
        internal static ReportBuildWithDeliveryStatus GetSampleItem() { if (_sampleItem == null) { _sampleItem = new ReportBuildWithDeliveryStatus { ReportBuild = ReportBuild.GetSampleItem() }; } return _sampleItem; }
    }
}

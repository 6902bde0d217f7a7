/*
 * Pairs a report build with the task status of its delivery.
 */
namespace BrareTra.RALNOTEC.Models
{
    public class ReportBuildWithDeliveryStatus
    {
        public ReportBuild ReportBuild { get; set; }
        public PATaskStatus DeliveryStatus { get; set; }
    }
}

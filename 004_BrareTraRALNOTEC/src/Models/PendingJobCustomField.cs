/*
 * Links one pending job to one custom field by their two ids.
 */
namespace BrareTra.RALNOTEC.Models
{
    public class PendingJobCustomField
    {
        public int PendingJobId { get; set; }
        public int CustomFieldId { get; set; }
    }
}

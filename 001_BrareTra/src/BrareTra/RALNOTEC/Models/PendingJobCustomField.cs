
namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    ///     Holds the information for pending custom fields. I got in the habit of using this for pending jobs. This might be
    ///     worth utilizing for a future build of jobs.
    /// </summary>
    public class PendingJobCustomField
    {
        /// <summary>
        ///     The PendingJobId for reporting custom field Id and Value.
        /// </summary>
        public int PendingJobId { get; set; }

        /// <summary>
        ///     The CustomFieldId is used by the platforms to identify specifically which field from the custom field
        ///     configuration page is being submitted.
        /// </summary>
        public int CustomFieldId { get; set; }
    }
}

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// represents a PageSet that is part of the queue of pending PageSets
    /// </summary>
    public class PendingJobPageSet : PageSet
    {
        /// <summary>
        /// the Id of this PendingJobPageSet
        /// </summary>
        [Key][DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int PendingJobPageSetId { get; set; }

        /// <summary>
        /// the ObjectId for the PendingJob that this PendingJobPageSet is part of.
        /// </summary>
        public int PendingJobId { get; set; }
    }
}

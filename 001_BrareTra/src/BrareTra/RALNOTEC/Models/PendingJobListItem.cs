using System;

namespace BrareTra.RALNOTEC.Models
{
    public class PendingJobListItem
    {
        public int PendingJobId { get; set; }
        /// <summary>The pending job's id as the held job list's buttons name it (PendingJobId).</summary>
        public int Id { get { return PendingJobId; } }
        public int UserId { get; set; }
        public int UserGroupId { get; set; }
        public string UserNetworkName { get; set; }
        public int DeviceId { get; set; }
        public string DeviceName { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue until it is assigned.
        /// </summary>
        public DateTime SubmittedDate { get; set; }
        /// <summary>The same date (the job's DatePrinted), as the pending job repository orders the list by it.</summary>
        public DateTime DateCreated { get; set; }
        public string DocumentName { get; set; }
        /// <summary>
        /// The black-and-white and colour costs are held separately as decimal amounts. Nothing
        /// here combines them into a total.
        /// </summary>
        public decimal BWCost { get; set; }
        public decimal ColorCost { get; set; }

        public PendingJobListItem() {}
    }
}

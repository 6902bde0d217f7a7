/*
 * Carries one released print job as a list row: which job it is, who released it, where it went,
 * when, with what status and how many pages. Every member is a plain get/set with no checks, so
 * values are kept exactly as the caller assigns them.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
    public class ReleaseJobListItem
    {
        /// <summary>
        /// Left unset, this holds DateTime.MinValue, because it is a struct field with no
        /// initializer.
        /// </summary>
        private DateTime releaseDate;

        /// <summary>
        /// The releaser appears both as a name here and as a number in releasedByUserId, and
        /// nothing here keeps the two in step.
        /// </summary>
        private string releasedBy;
        private int releasedByUserId;
        private string releasedTo;
        /// <summary>
        /// Pairs with the releasedTo name, and the print server and spool name fields sit alongside
        /// it for the same target.
        /// </summary>
        private int releasedToQueueId;
        private string releasedToPrintServer;
        private string releasedToPrintSpoolName;
        private FenvoVoJobStatus releaseStatus;

        private int totalPages;

        public Guid JobIdentifier { get; set; }

        public int ReleaseJobId { get; set; }

        public string DocumentName { get; set; }

        public int ReleasedByUserId
        {
            get { return releasedByUserId; }
            set { releasedByUserId = value; }
        }

        public string ReleasedBy
        {
            get { return releasedBy; }
            set { releasedBy = value; }
        }

        public int ReleasedToQueueId
        {
            get { return releasedToQueueId; }
            set { releasedToQueueId = value; }
        }

        public string ReleasedTo
        {
            get { return releasedTo; }
            set { releasedTo = value; }
        }

        public FenvoVoJobStatus ReleaseStatus
        {
            get { return releaseStatus; }
            set { releaseStatus = value; }
        }

        public string ReleasedToPrintSpoolName
        {
            get { return releasedToPrintSpoolName; }
            set { releasedToPrintSpoolName = value; }
        }

        public string ReleasedToPrintServer
        {
            get { return releasedToPrintServer; }
            set { releasedToPrintServer = value; }
        }

        public DateTime ReleaseDate
        {
            get { return releaseDate; }
            set { releaseDate = value; }
        }

        public int TotalPages
        {
            get { return totalPages; }
            set { totalPages = value; }
        }
    }
}

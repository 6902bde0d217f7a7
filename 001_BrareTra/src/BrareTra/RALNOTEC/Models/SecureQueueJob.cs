using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The SecureQueueJob class represents a Secure Spool Job that can appear in the Client's printer Queue.
    /// </summary>
    public class SecureQueueJob
    {
        /// <summary>
        /// Gets/sets the SecureJob's primary key ID in the Database
        /// </summary>        
        public Int32 SecureJobId { get; set; }

        /// <summary>
        /// Gets/sets the name of the document submitted to Secure Spooling
        /// </summary>        
        public string DocumentName { get; set; }

        /// <summary>
        /// Gets/sets the Total Page Count of the submitted document
        /// </summary>        
        public Int32 TotalPageCount { get; set; }

        /// <summary>
        /// Gets/sets the number of releases remaining for this job.
        /// </summary>        
        public Int32 ReleasesRemaining { get; set; }

        /// <summary>
        /// Gets/sets the date the job was submitted.
        /// </summary>        
        public DateTime DateSubmitted { get; set; }

        /// <summary>
        /// Gets/sets if the Job is Color
        /// </summary>        
        public Boolean ColorJob { get; set; }

        /// <summary>
        /// Gets/sets if the Job is Duplexed
        /// </summary>        
        public Boolean DuplexJob { get; set; }

        /// <summary>
        /// Gets/sets the estimated cost of the job. 
        /// </summary>        
        public decimal EstCost { get; set; }

        /// <summary>
        /// Gets if the Job can still be Released.
        /// <remarks>
        /// Note: This May be deprecated since Non-Releasable jobs are no longer shown in this object.
        /// </remarks></summary>        
        public bool Releasable { get { return true; } }

        /// <summary>
        /// The enum is not written to XML directly. CancelReasonSerialize carries it as an integer
        /// instead.
        /// </summary>
        [XmlIgnore]
        public PAJobCancellationReason CancelReason { get; set; }

        /// <summary>
        /// This is hidden from designers and IntelliSense because it exists only for XML
        /// serialization.
        /// </summary>
        [XmlElement("CancelReason")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int CancelReasonSerialize
        {
            get { return (int)CancelReason; }
            // The cast is unchecked, so any integer read from XML is accepted, even one that
            // matches no defined PAJobCancellationReason.
            set { CancelReason = (PAJobCancellationReason)value; }
        }
    }
}

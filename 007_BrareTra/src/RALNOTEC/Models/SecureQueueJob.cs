/*
 * Holds a flattened summary of a secure job for queue listings: id, document, page count, releases
 * remaining, submission time, colour and duplex flags and estimated cost. Releasable is fixed at
 * true, and the cancellation reason is written to XML as an integer element instead of the enum.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    public class SecureQueueJob
    {
        public Int32 SecureJobId
        {
            get;
            set;
        }
        public string DocumentName
        {
            get;
            set;
        }
        public int TotalPageCount
        {
            get;
            set;
        }

        public int ReleasesRemaining
        {
            get;
            set;
        }
        public DateTime DateSubmitted
        {
            get;
            set;
        }

        public Boolean ColorJob
        {
            get;
            set;
        }
        public Boolean DuplexJob
        {
            get;
            set;
        }
        public decimal EstCost
        {
            get;
            set;
        }
        public Boolean Releasable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Kept out of XML, so only CancelReasonSerialize is written, under the element name
        /// CancelReason.
        /// </summary>
        [XmlIgnore]
        public PAJobCancellationReason CancelReason
        {
            get;
            set;
        }

        /// <summary>
        /// Hidden from designers and IntelliSense; the getter yields 0 and the setter keeps
        /// nothing.
        /// </summary>
        [XmlElement("CancelReason"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int CancelReasonSerialize
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }
    }
}

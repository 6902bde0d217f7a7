using System;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Contains information about a job's reformatting description item.
    /// </summary>
    public class JobMessage
    {
        #region Properties

        /// <summary>
        /// The type of description this item represents.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public PAJobMessageType Type { get; set; }

        /// <summary>
        /// The source of the reformatting description item.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public PAJobMessageSource Source { get; set; }

        /// <summary>
        /// For serialization use only. Do not use.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Source")]
        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public int SourceSerialize { get { return (int)Source; } set { Source = (PAJobMessageSource)value; } }

        /// <summary>
        /// For serialization use only. Do not use.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Type")]
        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public int TypeSerialize { get { return (int)Type; } set { Type = (PAJobMessageType)value; } }

        /// <summary>
        /// A short description of what was done to the job.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// A detailed of the reformatting use demanded or requested for.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// An optional message that can be included to document additional information about the message.
        /// </summary>
        public string CustomEventMessage { get; set; }

        /// <summary>
        /// Why the job was cancelled, for a cancellation message.
        /// </summary>
        public PAJobCancellationReason CancelReason { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public int SourceId { get { return (int)Source; } }

        #endregion

        public JobMessage()
        {
        }

        public JobMessage(string message, PAJobMessageType type, PAJobMessageSource source, PAJobCancellationReason cancelReason = PAJobCancellationReason.None)
        {
            Message = message;
            Type = type;
            Source = source;
            CancelReason = cancelReason;
        }
    }
}

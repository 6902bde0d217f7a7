/*
 * Carries one message about a job: its type, source, title, text and a custom event text, all held
 * as plain stored values. For XML the two enum properties are ignored and written instead as
 * integers under the element names Type and Source, so stored messages keep the enums' numbers
 * rather than their names.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    public class JobMessage
    {
        private PAJobMessageType type;
        private PAJobMessageSource source;
        private string title;
        private string message;
        private string customEventMessage;

        [XmlIgnore]
        public PAJobMessageType Type
        {
            get { return type; }
            set { type = value; }
        }
        [XmlIgnore]
        public PAJobMessageSource Source
        {
            get { return source; }
            set { source = value; }
        }

        /// <summary>
        /// The cast on read accepts any int, so a number without a matching PAJobMessageSource
        /// member loads without error.
        /// </summary>
        [XmlElement("Source")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public int SourceSerialize
        {
            get
            {
                return (int)source;
            }
            set
            {
                source = (PAJobMessageSource)value;
            }
        }

        [XmlElement("Type")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public int TypeSerialize
        {
            get
            {
                return (int)type;
            }
            set
            {
                type = (PAJobMessageType)value;
            }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public string CustomEventMessage
        {
            get { return customEventMessage; }
            set { customEventMessage = value; }
        }

    }
}

using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DesktopClientCommunication
{
    /// <summary>
    ///   Base XML commands sent from the server to the desktop client.
    /// </summary>
    public abstract class BaseDesktopCommand
    {
        /// <summary>
        ///   Case sensitive name of the command being sent from the server to be 
        ///   executed by the client. Reserved names:
        ///   <list type="table">
        ///     <item>
        ///       <term>Error</term>
        ///       <description>Gives the user an error message generally containing error text about the last request.</description>
        ///     </item>
        ///   </list>
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        // ReSharper disable once InconsistentNaming
        public string Name { get; set; }
    }

    /// <summary>
    /// Every client command is written under the same ClientCommand root element. The client tells
    /// commands apart by the name attribute, not by the element name.
    /// </summary>
    [XmlRoot(ElementName = "ClientCommand")]
    public class DisplayMessagesCommand : BaseDesktopCommand
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor.
        /// </summary>
        public DisplayMessagesCommand() { }

        public List<JobMessage> Parameters { get; set; }
    }

    public abstract class BaseDesktopResponse
    {
        /// <summary>
        /// This is serialized as an attribute, so it appears as success="true" or success="false"
        /// on the response element.
        /// </summary>
        [XmlAttribute(AttributeName = "success")]
        public bool Success { get; set; }

        /// <summary>
        /// The client's message about the request (ERROR when there was no answer).
        /// </summary>
        [XmlAttribute(AttributeName = "message")]
        public string Message { get; set; }
    }
}

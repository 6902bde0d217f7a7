/*
 * Maps a ClientResponse XML element whose text content, not a child element, fills
 * CancelMessageIndex.
 */
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.DesktopClientCommunication
{
    [XmlRoot(ElementName = "ClientResponse")]
    public class DisplayMessagesResponse : BaseDesktopResponse
    {
        [XmlText]
        public string CancelMessageIndex { get; set; }
    }
}

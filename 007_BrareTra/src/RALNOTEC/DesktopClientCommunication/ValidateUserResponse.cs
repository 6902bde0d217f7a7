/*
 * Maps a ClientResponse XML element carrying the validated User in its User element.
 */
using BrareTra.RALNOTEC.ClientServices;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.DesktopClientCommunication
{
    [XmlRoot(ElementName="ClientResponse")]
    public class ValidateUserResponse : BaseDesktopResponse
    {
        public User User { get; set; }
    }
}

/*
 * Maps a ClientCommand XML element whose Parameters element carries the ClientSettings list sent
 * for user validation.
 */
using BrareTra.RALNOTEC.ClientServices;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.DesktopClientCommunication
{
    [XmlRoot(ElementName="ClientCommand")]
    public class ValidateUserCommand : BaseDesktopCommand
    {
        public List<ClientSettings> Parameters { get; set; }
    }
}

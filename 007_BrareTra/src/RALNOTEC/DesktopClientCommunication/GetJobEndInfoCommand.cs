/*
 * Maps a ClientCommand XML element whose Parameters element holds the DesktopJob list for a
 * job-end request.
 */
using BrareTra.RALNOTEC.ClientServices;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.DesktopClientCommunication
{
    [XmlRoot(ElementName = "ClientCommand")]
    public class GetJobEndInfoCommand : BaseDesktopCommand
    {
        public List<DesktopJob> Parameters { get; set; }
    }
}

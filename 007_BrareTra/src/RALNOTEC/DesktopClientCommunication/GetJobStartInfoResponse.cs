/*
 * Maps a ClientResponse XML element that returns one DesktopJob in its Job element for job-start
 * info.
 */
using BrareTra.RALNOTEC.ClientServices;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.DesktopClientCommunication
{
    [XmlRoot(ElementName="ClientResponse")]
    public class GetJobStartInfoResponse : BaseDesktopResponse
    {
        public DesktopJob Job { get; set; }
    }
}

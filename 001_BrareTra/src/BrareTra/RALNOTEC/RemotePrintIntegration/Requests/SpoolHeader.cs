/*
 * Holds the blob name, pop receipt, spool id and reservation minutes for a spool request, and
 * Serialize writes the header, with BaseHeader's public properties, as JSON.
 */
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using System.Web;
using System.Web.Script.Serialization;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    public class SpoolHeader : BaseHeader
    {
        public string BlobName { get; set; }

        public string PopReceipt { get; set; }

        public string SpoolId { get; set; }

        public int ReserveMinutes { get; set; }

        public string Serialize()
        {
            return new JavaScriptSerializer().Serialize(this);
        }
    }
}

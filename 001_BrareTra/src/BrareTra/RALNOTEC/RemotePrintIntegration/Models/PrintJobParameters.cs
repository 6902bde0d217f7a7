/*
 * Top-level job parameters: nested Print settings plus a version string.
 */
using System.Web;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
    public class PrintJobParameters { 
        public Print print {get; set; }
        public string version { get; set; }
    }
}

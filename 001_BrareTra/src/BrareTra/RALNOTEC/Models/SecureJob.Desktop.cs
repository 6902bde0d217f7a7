using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A held job as the release service's spool monitor hands it to the desktop client: its
    /// control file (SecureJobFormData as XML), its job file (SecureJobFileData as XML) and the
    /// portal it is released from.
    /// </summary>
    public partial class SecureJob
    {
        [NotMapped]
        public string ControlFile { get; set; }
        [NotMapped]
        public string JobFile { get; set; }
        [NotMapped]
        public SecurePortal Portal { get; set; }

        /// <summary>
        /// The job's id, as its control file names it.
        /// </summary>
        public int JobId
        {
            get
            {
                int id;
                var element = string.IsNullOrEmpty(ControlFile) ? null : XDocument.Parse(ControlFile).Root?.Element(nameof(SecureJobFormData.JobId));
                return element != null && int.TryParse(element.Value, out id) ? id : 0;
            }
        }
    }

    /// <summary>
    /// How a held job is printed when released.
    /// </summary>
    public class SecureJobFormData
    {
        public int JobId { get; set; }
        public int CopyCount { get; set; }
        public DuplexOption DuplexSetting { get; set; }
        public ColorOption ColorOption { get; set; }
        public string PCName { get; set; }
        public string JobName { get; set; }
        public int PageCountTk { get; set; }
        public string Location { get; set; }
    }

    /// <summary>
    /// The file a held job's data is kept in.
    /// </summary>
    public class SecureJobFileData
    {
        public string FileName { get; set; }
        public string DocumentType { get; set; }
        public string EncodingType { get; set; }
        public string PDLType { get; set; }
    }

    public class SecurePortal
    {
        public string FQDN { get; set; }
    }

    public enum DuplexOption
    {
        DuplexOff = 0,
        DuplexLongEdge,
        DuplexShortEdge
    }

    public enum ColorOption
    {
        ColorAlways = 0,
        Monochrome
    }
}

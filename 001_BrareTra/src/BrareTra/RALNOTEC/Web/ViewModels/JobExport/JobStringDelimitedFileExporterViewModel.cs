using BrareTra.RALNOTEC.JobExport;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport
{
    public class JobStringDelimitedFileExporterViewModel : BaseJobExporterViewModel
    {
        public string FieldDelimiter { get; set; }

        /// <summary>
        /// Required only while RowDelimiterType is Custom, so predefined row delimiters can be
        /// saved with this field left empty.
        /// </summary>
        [RequiredIf("RowDelimiterType", PAJobExportRowDelimiterType.Custom, false, ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.WebResources.JobExport.JobStringDelimitedFileExporter), ErrorMessageResourceName = "RowDelimiterEmptyError")]
        public string CustomRowDelimiter { get; set; }

        public PAJobExportRowDelimiterType RowDelimiterType { get; set; }

        public bool WriteColumnHeaders { get; set; }

        public bool DelimiterOnRowStart { get; set; }

        public bool DelimiterOnRowEnd { get; set; }

        public bool StripDuplicatedDelimiters { get; set; }

        public bool EscapeFields { get; set; }

        /// <summary>
        /// Fixed per view model class, so the exporter type follows from which class is bound and
        /// is never read from form input.
        /// </summary>
        public override PAJobExporterType ExporterType
        {
            get { return PAJobExporterType.StringDelimited; }
        }
    }
}

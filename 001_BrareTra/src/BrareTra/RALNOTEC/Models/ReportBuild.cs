using System;
using System.IO;
using BrareTra.RALNOTEC.Enums;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A report build is persisted file(s) of some canned report run by a user.
    /// The file will not exist for a canned report until it is created by the user.
    /// </summary>
    public class ReportBuild : IModelValidate
    {
        /// <summary>
        /// Default ctor - used by EF, so it has to be public.
        /// </summary>
        public ReportBuild()
        {
        }

        /// <summary>
        /// Getter/Setter of ID
        /// </summary>
        public int ReportBuildId { get; set; }

        /// <summary>
        /// How to get from simple DB to TR models?
        /// </summary>
        public int? ReportId { get; set; }

        /// <summary>
        /// How do we know how to render the data?
        /// </summary>
        public ReportType ReportType { get; set; }

        /// <summary>
        /// Human-readable, for display purposes
        /// </summary>
        public string ReportName { get; set; }

        /// <summary>
        /// The report's name (ReportName).
        /// </summary>
        public string Name
        {
            get { return ReportName; }
        }

        /// <summary>
        /// Where have we stored the HTML payload of the build? 
        /// null value indicates that file(s) are not set, and it is time to serve up "generate" button
        /// </summary>
        public string HtmlPayloadPath { get; set; }

        /// <summary>
        /// Where have we stored the PDF payload of the build?
        /// </summary>
        public string PdfPayloadPath { get; set; }

        /// <summary>
        /// Date/time the report build this object refers to has completed and has been persisted.
        /// </summary>
        public DateTime CompletionTimeStamp { get; set; }

        /// <summary>
        /// Complete once the build was persisted at its completion (CompletionTimeStamp set).
        /// </summary>
        public ReportBuildStatus Status
        {
            get { return CompletionTimeStamp == default(DateTime) ? ReportBuildStatus.Incomplete : ReportBuildStatus.Complete; }
        }

        /// <summary>
        /// Set on a build waiting to be deleted.
        /// </summary>
        public bool MarkedForDelete { get; set; }

        /// <summary>
        /// Check that report build files exist if they are populated
        /// </summary>
        /// <returns></returns>
        public bool PathsExist()
        {
            // The stored paths are checked as they are; a relative one is taken from the current
            // directory.
            string htmlFilePath = HtmlPayloadPath;
            bool doesHtmlFileExist = File.Exists(htmlFilePath);
            // PdfPayloadPath is checked even when the HTML file is already missing.
            string pdfFilePath = PdfPayloadPath;
            bool doesPdfFileExist = File.Exists(pdfFilePath);
            // The build counts as present only when both files exist. If either one is missing,
            // this returns false.
            return (doesHtmlFileExist && doesPdfFileExist);
        }

        /// <summary>
        /// Validate method of IModelValidate interface
        /// </summary>
        /// <returns></returns>
        public ValidateResult Validate()
        {
            // Always reports OK. Neither path nor ReportId is checked here.
            return new ValidateResult();
        }
    }
}

namespace BrareTra.RALNOTEC.Reporting.ReportBuilder
{
    using BrareTra.RALNOTEC.Models;

    /// <summary>
    /// Represents the result object returned for a rendered report
    /// </summary>
    public class PARenderedReportResult : ValidateResult
    {
        /// <summary>
        /// The paths are stored as given. Either path may be null when that output was not
        /// rendered.
        /// </summary>
        private string _htmlPayloadPath;
        private string _pdfPayloadPath;

        public PARenderedReportResult()
        {
        }

        /// <summary>
        /// Fails the build with the message: its error replaces the earlier ones and the payloads rendered
        /// into the destination folder are no longer handed on.
        /// </summary>
        public void SetError(string message, ValidationErrorType errorType, string destFolder)
        {
            Clear();
            AddError(message, string.Empty, errorType);
            _pdfPayloadPath = null;
            _htmlPayloadPath = null;
        }

        /// <summary>The folder the report was rendered into.</summary>
        public string FolderName { get; set; }

        private Infrastructure.PaExtensionResults _reportResults;
        private System.Collections.Generic.List<ReportMessage> _messages;

        /// <summary>The files rendered (null when nothing was): they give the payload paths.</summary>
        public Infrastructure.PaExtensionResults ReportResults
        {
            get { return _reportResults; }
            set
            {
                _reportResults = value;
                _pdfPayloadPath = value?.PdfFileName;
                _htmlPayloadPath = value?.HtmlFileName;
            }
        }

        /// <summary>The build's messages; those of type Error fail the result.</summary>
        public System.Collections.Generic.List<ReportMessage> Messages
        {
            get { return _messages; }
            set
            {
                _messages = value;
                foreach (var message in value ?? new System.Collections.Generic.List<ReportMessage>())
                    if (message.MessageType == ReportMessageType.Error) AddError(message.MessageString);
            }
        }

        /// <summary>
        /// Path of the rendered PDF file, as set by whoever performed the rendering.
        /// </summary>
        public string PdfPayloadPath
        {
            get { return _pdfPayloadPath; }
            set { _pdfPayloadPath = value; }
        }

        /// <summary>
        /// Path of the rendered HTML file. The validation outcome comes from ValidateResult.
        /// </summary>
        public string HtmlPayloadPath
        {
            get { return _htmlPayloadPath; }
            set { _htmlPayloadPath = value; }
        }
    }
}

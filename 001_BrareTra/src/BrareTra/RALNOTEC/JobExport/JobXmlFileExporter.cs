using BrareTra.RALNOTEC.Tasks;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;

namespace BrareTra.RALNOTEC.JobExport {
    /// <summary>
    /// Writes one collection element wrapping an item element per job, with one child element per
    /// column.
    /// </summary>
    public class JobXmlFileExporter : BaseJobFileExporter {
        private string collectionNodeName;

        /// <summary>
        /// Gets or sets the name of the XML collection node.
        /// </summary>
        public string CollectionNodeName {
            get { return collectionNodeName; }
            set {
                if (value != collectionNodeName) {
                    collectionNodeName = value;
                }
            }
        }

        public JobXmlFileExporter() {
        }

        public override PAJobExporterType ExporterType {
            get { return PAJobExporterType.Xml; }
        }

        private string itemNodeName;
        
        /// <summary>
        /// Gets or sets the name of the XML item node.
        /// </summary>
        public string ItemNodeName {
            get { return itemNodeName; }
            set {
                if (value != itemNodeName) {
                    itemNodeName = value;
                }
            }
        }

        protected override string OutputFilename {
            get { return "export.xml"; }
        }

        #region BaseJobFileExporter overrides

        protected override void WriteDocumentEnd(StreamWriter writer) {
            writer.WriteLine();
            // The blank line before the closing tag is written even when no jobs were exported;
            // the closing tag is indented when IndentRows is set although the opening tag never
            // is.
            WriteLineOptionalIndent(writer, $"</{CollectionNodeName}>");
        }

        protected override void WriteDocumentStart(StreamWriter writer) {
            writer.WriteLine($"<{CollectionNodeName}>");
        }
        #endregion BaseJobFileExporter Overrides

        #region Base Worker Overrides

        protected override bool WriteJobEntry(StreamWriter writer, IPATaskConcierge concierge, List<string> formattedValues) {
            // Output XML line
            WriteLineOptionalIndent(writer, $"<{ItemNodeName}>");

            var i = 0;
            // formattedValues is read by position, so it must hold one entry per column in the
            // same order as base.Columns or the indexer throws or mismatches values.
            foreach (var column in base.Columns) {
                // Element names come from the column's display name and are not
                // escaped; a heading that converts to an invalid XML name yields malformed output.
                var element = to_camel_case(column.DisplayName);
                WriteElement(writer, element, formattedValues[i]);

                i++;
            }

            WriteLineOptionalIndent(writer, $"</{ItemNodeName}>");

            return true;
        }

        /// <summary>
        /// Indent item lines (and, with IndentValues, value lines one level deeper) with a tab.
        /// </summary>
        public bool IndentRows { get; set; }

        public bool IndentValues { get; set; }

        private static void WriteIndent(StreamWriter writer) {
            writer.Write('\t');
        }

        /// <summary>
        /// "Document Name" becomes "documentName": words joined, the first lower-case, the others
        /// capitalized.
        /// </summary>
        private static string to_camel_case(string heading) {
            var words = (heading ?? string.Empty).Split(new[] { ' ', '_', '-' }, System.StringSplitOptions.RemoveEmptyEntries);
            var name = new System.Text.StringBuilder();
            foreach (var word in words) {
                name.Append(name.Length == 0 ? char.ToLowerInvariant(word[0]) : char.ToUpperInvariant(word[0])).Append(word.Substring(1));
            }
            return name.ToString();
        }

        private void WriteLineOptionalIndent(StreamWriter writer, string value) {
            if (IndentRows) WriteIndent(writer);

            writer.WriteLine(value);
        }

        private void WriteElement(StreamWriter writer, string element, string value) {
            // Values are HTML-encoded so characters like & and < become entities; null becomes an
            // empty element.
            var outputValue = WebUtility.HtmlEncode(value ?? string.Empty);

            WriteValueLineOptionalIndent(writer, $"<{element}>{outputValue}</{element}>");
        }

        private void WriteValueLineOptionalIndent(StreamWriter writer, string value) {
            if (IndentRows) WriteIndent(writer);
            // With both options set a value line gets two indents, one level deeper than its item
            // tags.
            if (IndentValues) WriteIndent(writer);
            writer.WriteLine(value);
        }
        #endregion Base Worker Overrides
    }
}

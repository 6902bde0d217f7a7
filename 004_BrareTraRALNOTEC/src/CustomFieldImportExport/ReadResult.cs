/*
 * Carries one line's outcome from Read: end of file, a blank line, or a parsed value with an
 * optional parent.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    public class ReadResult
    {
        public bool EndOfFile { get; set; }
        public bool IsEmpty { get; set; }
        public bool Success { get; set; }
        public CustomFieldValue CustomFieldValue { get; set; }
        public CustomFieldValue ParentCustomFieldValue { get; set; }
    }
}

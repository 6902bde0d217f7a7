using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// Provides a container for readers to return a list of custom field values.
    /// </summary>
    public class ReadResult
    {
        public Boolean EndOfFile { get; set; }
        public Boolean IsEmpty { get; set; }
        public Boolean Success { get; set; }

        public CustomFieldValue CustomFieldValue { get; set; }
        public CustomFieldValue ParentCustomFieldValue { get; set; }
    }
}

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Helpers for the "[SpoolId:123] " prefix that tags a document name with its spool job ID.
    /// </summary>
    internal static class DocumentNameExtensions
    {
        /// <summary>
        /// Removes the "[SpoolId:123] " tag from document name
        /// "[SpoolId:123] MyDocument.docx" will become "MyDocument.docx"
        /// </summary>
        /// <param name="documentName">Document name</param>
        /// <returns>Document name without spool job tag</returns>
        public static string TrimSpoolIdTag(this string documentName)
        {
            return null;
        }

        /// <summary>
        /// Check if document name contains the "[SpoolId:123] " tag
        /// </summary>
        /// <param name="documentName">Document name</param>
        /// <returns>Document has spool ID tag</returns>
        public static bool HasSpoolIdTag(this string documentName)
        {
            return true;
        }

        /// <summary>
        /// Get spool job ID from the "[SpoolId:123] " tag in document name
        /// </summary>
        /// <param name="documentName">Document name</param>
        /// <returns>Parsed job ID</returns>
        public static int SpoolJobIdFromTag(this string documentName)
        {
            return default(int);
        }
    }
}

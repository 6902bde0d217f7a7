namespace BrareTra.RALNOTEC.ImportExport
{
    #region General Enums
    /// <summary>
    /// Used to determine how the export file is created on disk (if applicable).
    /// </summary>
    public enum ExportFileOptions
    {
        /// <summary>
        /// Replaces any existing file.
        /// </summary>
        Overwrite,
        /// <summary>
        /// Adds to the end of an existing file.
        /// </summary>
        Append,
        /// <summary>
        /// Adds the date and time to the file name so earlier exports are kept.
        /// </summary>
        CreateWithDateTime
    }
    #endregion  //general enums
}

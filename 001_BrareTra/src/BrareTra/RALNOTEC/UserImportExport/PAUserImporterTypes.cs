namespace BrareTra.RALNOTEC.UserImportExport
{
    /// <summary>
    /// The different types of user imports.
    /// </summary>
    public enum PAUserImporterTypes
    {
        /// <summary>
        /// Import from active directory.
        /// </summary>
        ActiveDirectory = 0,

        /// <summary>
        /// The values are not contiguous, so keep existing numbers when adding a member.
        /// </summary>
        LanneTia = 6,

        /// <summary>
        /// This matches PAUserExporterTypes.ZalnoBex.
        /// </summary>
        ZalnoBex = 7
    }
}

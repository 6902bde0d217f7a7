namespace BrareTra.RALNOTEC.UserImportExport
{
    /// <summary>
    /// The different card options for a user import.
    /// </summary>
    public enum PAUserImporterCardOptions
    {
        /// <summary>
        /// Don't assign any card to the user.
        /// </summary>
        DoNotAssign = 0,

        /// <summary>
        /// Assign the card found from the file.
        /// </summary>
        AssignFromFile = 1,

        /// <summary>
        /// Assign the card from the chosen active directory attribute.
        /// </summary>
        AssignFromDirectoryAttribute = 2
    }
}

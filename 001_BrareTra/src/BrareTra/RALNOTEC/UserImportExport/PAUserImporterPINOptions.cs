namespace BrareTra.RALNOTEC.UserImportExport
{
    /// <summary>
    /// The different pin options for a user import.
    /// </summary>
    public enum PAUserImporterPINOptions
    {
        /// <summary>
        /// Don't assign any PIN to the user.
        /// </summary>
        DoNotAssign = 0,

        /// <summary>
        /// Assign a generated numeric PIN to the user.
        /// </summary>
        GenerateNumeric = 1,

        /// <summary>
        /// Assign a generated alpha numeric PIN to the user.
        /// </summary>
        GenerateAlphaNumeric = 2,

        /// <summary>
        /// Assign the PIN from the active directory PIN attribute field chosen on the active directory entry.
        /// </summary>
        AssignFromDirectoryAttribute = 3,

        /// <summary>
        /// Assign the PIN from the input file.
        /// </summary>
        AssignFromFile = 4
    }
}

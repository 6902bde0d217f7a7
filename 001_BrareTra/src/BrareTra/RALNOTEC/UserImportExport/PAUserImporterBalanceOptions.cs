namespace BrareTra.RALNOTEC.UserImportExport
{
    /// <summary>
    /// The different balance options for a user import.
    /// </summary>
    public enum PAUserImporterBalanceOptions
    {    
        /// <summary>
        /// Assign balance based user's role's balance.
        /// </summary>
        UserProfileDefault = 0,

        /// <summary>
        /// Assign balance based on the input file.
        /// </summary>
        AssignFromFile = 1,

        /// <summary>
        /// Add balance from the input file to existing balances.
        /// </summary>
        AddFromFileToExisting = 3,

        /// <summary>
        /// Assign the balance specified on the user import.
        /// </summary>
        AssignSpecificBalance = 4
    }
}

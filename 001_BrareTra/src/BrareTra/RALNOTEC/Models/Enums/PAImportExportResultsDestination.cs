namespace BrareTra.RALNOTEC.Models.Enums
{
    /// <summary>
    /// Controls whether import/export results are kept with a scheduled task and whether they are
    /// e-mailed.
    /// </summary>
    public enum PAImportExportResultsDestination
    {
        /// <summary>
        /// Does not include results with scheduled tasks
        /// </summary>
        Disabled,
        /// <summary>
        /// Includes results with scheduled task
        /// </summary>
        File,
        /// <summary>
        /// Includes results with scheduled task and e-mail results to specified address
        /// </summary>
        Email
    }
}

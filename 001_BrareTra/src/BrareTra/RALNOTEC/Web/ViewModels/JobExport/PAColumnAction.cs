namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport
{
    /// <summary>
    /// Action applied to an exported job column. None is zero and is the default.
    /// </summary>
    public enum PAColumnAction
    {
        None        = 0,
        Total       = 1,
        Ascending   = 2,
        Descending  = 3,
        // a column added on the page whose action is still to be chosen
        SelectActionType = 4
    }
}

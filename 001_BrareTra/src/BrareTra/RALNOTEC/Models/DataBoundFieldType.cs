namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// How the job grid binds a data view column's value (BaseJobController.GetDataView): a custom
    /// field's column as a label, a job column as is.
    /// </summary>
    public enum DataBoundFieldType
    {
        None = 0,
        Label = 1
    }
}

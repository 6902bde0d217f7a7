namespace BrareTra.RALNOTEC.Web.ViewModels.BulkChange
{
    /// <summary>One setting of a bulk change: whether the change updates it.</summary>
    public class BulkChangeSetting
    {
        public bool Update { get; set; }
    }
}

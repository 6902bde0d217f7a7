namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Which values of a custom field a search takes; the client web API maps its
    /// CustomFieldValueSearch onto it by name. Written from its callers; no part declares it.
    /// </summary>
    public class CustomFieldValueSearchCriteria
    {
        public int FieldId { get; set; }
        public int ParentValueId { get; set; }
        public string SearchFor { get; set; }
    }
}

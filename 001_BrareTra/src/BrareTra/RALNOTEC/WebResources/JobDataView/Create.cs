namespace BrareTra.RALNOTEC.WebResources.JobDataView
{
    /// <summary>
    /// Messages of the job data view forms (the validation attributes of the JobDataView view models).
    /// </summary>
    public class Create
    {
        internal Create() { }

        public static string NameRequiredError { get { return "A data view name is required."; } }
    }

    public class Edit
    {
        internal Edit() { }

        public static string DataViewNameError { get { return "A data view name is required."; } }
    }
}

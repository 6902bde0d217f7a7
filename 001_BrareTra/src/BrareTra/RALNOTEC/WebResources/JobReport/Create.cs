namespace BrareTra.RALNOTEC.WebResources.JobReport
{
    /// <summary>
    /// Messages of the job report forms (the validation attributes of the JobReport view models);
    /// JobReport.Create.Designer.cs beside it answers null for each (its .resx is in no part).
    /// </summary>
    public class Create
    {
        internal Create() { }

        public static string NameMissingError { get { return "A report name is required."; } }
    }
}

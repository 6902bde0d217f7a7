namespace BrareTra.RALNOTEC.WebResources.CannedReport
{
    /// <summary>
    /// Messages of the new composite container form (the validation attributes of CreateCompositeContainerViewModel).
    /// </summary>
    public class CreateCompositeContainer
    {
        internal CreateCompositeContainer() { }

        public static string NameRequiredError { get { return "A name is required."; } }
        public static string DateRangeStartMissingError { get { return "A custom date range needs a start date."; } }
        public static string DateRangeEndMissingError { get { return "A custom date range needs an end date."; } }
    }

    /// <summary>
    /// Messages of the composite container edit form (EditCompositeContainerViewModel).
    /// </summary>
    public class EditCompositeContainer
    {
        internal EditCompositeContainer() { }

        public static string DateRangeStartMissingError { get { return "A custom date range needs a start date."; } }
        public static string DateRangeEndMissingError { get { return "A custom date range needs an end date."; } }
    }

    /// <summary>
    /// Messages of the new sub report form (CreateSubReportViewModel).
    /// </summary>
    public class CreateSubReport
    {
        internal CreateSubReport() { }

        public static string InstanceTitleRequiredError { get { return "A title is required."; } }
    }
}

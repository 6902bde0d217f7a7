namespace BrareTra.RALNOTEC.WebResources.Dashboard
{
    /// <summary>
    /// Messages of the dashboard component form (the validation attributes of AddEditViewModel).
    /// </summary>
    public class Create
    {
        internal Create() { }

        public static string DashboardTitleRequired { get { return "A title is required."; } }
        public static string DashboardTitleTooLong { get { return "A title has at most 50 characters."; } }
    }
}

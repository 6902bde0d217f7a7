namespace BrareTra.RALNOTEC.WebResources.Application
{
    /// <summary>
    /// Messages of the application form (the validation attributes of the application EditViewModel).
    /// </summary>
    public class Edit
    {
        internal Edit() { }

        public static string ProcessNameError { get { return "A process name is required."; } }
    }
}

namespace BrareTra.RALNOTEC.WebResources.PrinterProfile
{
    /// <summary>
    /// Messages of the printer profile forms (the validation attributes of the PrinterProfile view models).
    /// </summary>
    public class Edit
    {
        internal Edit() { }

        public static string NameError { get { return "A profile name is required."; } }
    }
}

namespace BrareTra.RALNOTEC.ImportExport.Resources
{
    /// <summary>
    /// Messages of the export destinations' forms (the validation attributes of the e-mail destination's view model).
    /// </summary>
    public class ExportDestination
    {
        internal ExportDestination() { }

        public static string EmailSubjectInvalid { get { return "Enter the subject of the e-mail."; } }
        public static string EmailFromInvalid { get { return "Enter the sender's e-mail address."; } }
        public static string EmailToInvalid { get { return "Enter one or more recipients' e-mail addresses, separated by ; or ,."; } }
    }
}

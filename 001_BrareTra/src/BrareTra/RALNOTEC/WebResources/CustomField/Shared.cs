namespace BrareTra.RALNOTEC.WebResources.CustomField
{
    /// <summary>
    /// Messages of the custom field screens' forms (the validation attributes of the CustomField
    /// view models).
    /// </summary>
    public class Shared
    {
        internal Shared() { }

        public static string CaptionMissingError { get { return "A caption is required."; } }
        public static string CaptionTooLongError { get { return "A caption has at most 15 characters."; } }
        public static string ChildCaptionMissingError { get { return "A linked field needs the caption of its second field."; } }
        public static string ChildCaptionTooLongError { get { return "The second field's caption has at most 15 characters."; } }
        public static string CodeTooLongError { get { return "A code has at most 50 characters."; } }
    }
}

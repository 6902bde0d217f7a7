namespace BrareTra.RALNOTEC.WebResources.User
{
    /// <summary>
    /// Messages of the user screens' forms (the validation attributes of the User view models).
    /// </summary>
    public class Edit
    {
        internal Edit() { }

        public static string NetworkNameRequiredError { get { return "A network name is required."; } }
        public static string PINLengthError { get { return "A PIN has 3 to 15 characters."; } }
        public static string AlphanumericPINError { get { return "A PIN has only letters and digits."; } }
        public static string EmptyNumericFieldError { get { return "A number is required."; } }
        public static string EmailAddressError { get { return "The e-mail address is not valid."; } }
        public static string EmailAddressListError { get { return "One of the e-mail addresses is not valid."; } }
    }
}

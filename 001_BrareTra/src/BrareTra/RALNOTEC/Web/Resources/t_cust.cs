namespace BrareTra.RALNOTEC.Web.Resources
{
    /// <summary>
    /// Texts of the custom field screens: the message a form shows above its errors.
    /// </summary>
    public class t_cust
    {
        internal t_cust() { }

        public static string CustomField_CreateField_Invalid_Field { get { return "The custom field could not be created."; } }
        public static string CustomField_EditField_Invalid_Field { get { return "The custom field could not be saved."; } }
        public static string CustomField_CreateValue_Invalid_Value { get { return "The value could not be created."; } }
        public static string CustomField_EditValue_Invalid_Value { get { return "The value could not be saved."; } }
    }
}

namespace BrareTra.RALNOTEC.DataLayer.Resources
{
    /// <summary>
    /// Messages of the licence activation forms.
    /// </summary>
    public static class Licensing
    {
        public static string InvalidActivationKey => "Enter the activation key.";
        public static string InvalidCompany => "Enter the company name.";
    }
}

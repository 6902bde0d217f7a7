namespace BrareTra.RALNOTEC.WebResources.SecurityProfile
{
    /// <summary>
    /// Messages of the security profile form (SecurityProfileViewModel's validation attributes).
    /// </summary>
    public class Edit
    {
        internal Edit() { }

        public static string NameError { get { return "A profile name is required."; } }
    }
}

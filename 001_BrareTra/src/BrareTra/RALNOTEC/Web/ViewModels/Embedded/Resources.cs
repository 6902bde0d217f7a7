namespace BrareTra.RALNOTEC.Web.ViewModels.Embedded
{
    /// <summary>
    /// The rules pages' texts (BLL.Resources in the version the activity models were written on).
    /// </summary>
    public static class Resources
    {
        /// <summary>The name of the global default profile's rules (EmbeddedId 0).</summary>
        public const string DefaultText = "Default";
    }
}

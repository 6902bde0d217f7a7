namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Limits of the client web API.
    /// </summary>
    public static class PAConstants
    {
        /// <summary>The most values a custom field value search answers (CustomFieldsController.Search).</summary>
        public const int MaxCustomFieldSearchResults = 100;
    }
}

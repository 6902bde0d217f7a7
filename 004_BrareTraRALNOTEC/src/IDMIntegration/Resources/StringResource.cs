namespace BrareTra.RALNOTEC.IDMIntegration.Resources
{
    /// <summary>
    /// The IDM integration service's messages under the names its web API lookup reads; the texts
    /// are IDMIntegrationService's.
    /// </summary>
    internal static class StringResource
    {
        internal static string Message_IDMIntegrationService_IDMIntegration_not_enabled
        {
            get { return IDMIntegrationService.IntegrationDisabled; }
        }

        internal static string IDMIntegrationService_GetWebApiService_Unable_to_resolve_your_IDM_API__
        {
            get { return string.Format(IDMIntegrationService.IDMApiFailedFormat, nameof(IIDMIntegrationWebApiService)); }
        }
    }
}

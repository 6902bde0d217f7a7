namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// The request header telling how the device screens' data is translated on its way to the
    /// device; "None": the site talks to the device itself, so it registers the app on it.
    /// </summary>
    public static class DataTranslationMiddlewareConstant
    {
        public const string MIDDLEWARE_XHEADER_NAME = "X-Data-Translation";
    }
}

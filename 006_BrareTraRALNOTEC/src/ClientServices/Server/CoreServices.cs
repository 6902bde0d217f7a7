namespace BrareTra.RALNOTEC.Server.Core.Services
{
    using System;

    /// <summary>
    /// Finds the server's core services (spool and printer monitoring, the server writer) for the
    /// API's info endpoints: the kernel the API builds at its start (NinjectWebCommon) makes them.
    /// </summary>
    public static class CoreServices
    {
        public static IServiceProvider Services { get; set; }

        /// <summary>The service, or null when the API hasn't started its kernel.</summary>
        public static T Locate<T>() where T : class
        {
            return Services == null ? null : (T)Services.GetService(typeof(T));
        }
    }
}

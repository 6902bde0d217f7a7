/*
 * Adds a UseOAuthWindowsGrants extension method to the OWIN IAppBuilder, taking
 * AuthenticationOptions.
 */
namespace BrareTra.RALNOTEC.ClientServices.Infrastructure
{
    using Microsoft.Owin.Security;

    using Owin;

    public static class PA7OAuthWindowsGrantExtensions
    {
        public static IAppBuilder UseOAuthWindowsGrants(this IAppBuilder app, AuthenticationOptions options)
        {
            return null;
        }
    }
}

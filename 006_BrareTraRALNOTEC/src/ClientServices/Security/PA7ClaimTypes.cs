namespace BrareTra.RALNOTEC.ClientServices.Security
{
    using System;
    using System.Security.Principal;
    using BrareTra.RALNOTEC.Authentication;
    using BrareTra.RALNOTEC.Models;
    using Microsoft.Owin.Security;
    using Microsoft.Owin.Security.OAuth;
    using NLog;

    /// <summary>Claim types of a token issued by a Windows sign-in (PA7OAuthProvider).</summary>
    public static class PA7ClaimTypes
    {
        private const string Prefix = "http://schemas.braretra.local/claims/";
        public const string PasswordNoExpiry = Prefix + "passwordnoexpiry";
        public const string ADContextIdentity = Prefix + "adcontextidentity";
        public const string ADContextHost = Prefix + "adcontexthost";
        public const string ADContextFQDN = Prefix + "adcontextfqdn";
        public const string ADContextPort = Prefix + "adcontextport";
        public const string ADContextUsername = Prefix + "adcontextusername";
        public const string Provider = Prefix + "provider";
        public const string ApiServerId = Prefix + "apiserverid";
        public const string PrimaryRole = Prefix + "primaryrole";
        public const string PATokenResourceId = Prefix + "patokenresourceid";
        public const string HomeSite = Prefix + "homesite";
    }

    /// <summary>Fixed values of the client web API's token endpoint.</summary>
    public static class AppSettings
    {
        /// <summary>The grant_type of a Windows sign-in.</summary>
        public const string ExternalGrantType = "windows";
        public const string AppAuthenticationType = "Bearer";
        public const string DefaultRole = "User";
        public const string RefreshTokenApiServer = "as:apiServer";
        public const string RefreshTokenClientProperty = "as:client_id";
        public const string RefreshTokenClientType = "as:clientType";
    }

    public static class OAuthResponses
    {
        /// <summary>The content type of a token request.</summary>
        public const string CONTENT_TYPE = "application/x-www-form-urlencoded";
    }

    public static class PA7APIService
    {
        public static class ApiResource
        {
            public static readonly ILogger Logger = LogManager.GetLogger("PA7APIService");
        }
    }

    /// <summary>Where the data the API reads comes from.</summary>
    public enum PA7TrafficSource
    {
        AdoNet
    }

    public static class PA7DataServiceManager
    {
        /// <summary>A Windows sign-in is taken over https only.</summary>
        public static bool IsSecureConnection(string scheme)
        {
            return string.Equals(scheme, "https", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The data layer is set up when the API starts (NinjectWebCommon); nothing is left to do.</summary>
        public static bool InitializeEntityProvider(bool create, PA7TrafficSource source, bool reset)
        {
            return true;
        }
    }

    /// <summary>
    /// Stand-in for the Windows sign-in (a domain controller or LDAP server checks the caller's Windows
    /// account): a host that is not rebuilt. It takes its settings and always refuses: no network
    /// connectivity to a directory, so the provider answers INVALID_GRANT.
    /// </summary>
    public class AdapterWindowsGrantAccess
    {
        public AuthenticationOption AuthType { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string PathStr { get; set; }
        public System.DirectoryServices.AccountManagement.ContextType AuthContext { get; set; }
        public string Domain { get; set; }

        public void CheckAuthenticationOption(object remoteIpAddress) { }
        public void ValidateConfiguration() { }
        public void ConfigureNetworkInformation(string hostname, string port) { }
        public void ValidateConfigurationSettings() { }

        /// <summary>Refuses: no directory is reached here.</summary>
        public bool CheckNetConnectivity()
        {
            return false;
        }

        public AuthenticatedUser VerifyAccount(OAuthGrantCustomExtensionContext context)
        {
            return new AuthenticatedUser { WindowsPrincipalToken = new GenericIdentity(string.Empty) };
        }

        public void GenerateToken(OAuthGrantCustomExtensionContext context, AuthenticationTicket ticket) { }
    }
}

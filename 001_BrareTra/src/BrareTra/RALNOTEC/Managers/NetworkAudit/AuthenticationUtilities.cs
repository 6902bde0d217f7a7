using System;
using System.Net;
using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Managers.NetworkAudit
{
    /// <summary>
    /// Decisions about where a sign-in comes from.
    /// </summary>
    public static class AuthenticationUtilities
    {
        /// <summary>
        /// The current request comes from the privileged network. With no network set, every
        /// address is privileged.
        /// </summary>
        public static bool DetectPrivileged(NetworkSecurity networkSecurity)
        {
            var context = HttpContext.Current;
            return context == null || IsPrivileged(networkSecurity, PAStatics.GetRequestIPAddress(new HttpRequestWrapper(context.Request)));
        }

        public static bool IsPrivileged(NetworkSecurity networkSecurity, IPAddress address)
        {
            IPAddress network, mask;
            if (networkSecurity == null || !IPAddress.TryParse(networkSecurity.NetworkAddress ?? "", out network)
                || !IPAddress.TryParse(networkSecurity.SubnetMask ?? "", out mask))
                return true;
            if (address == null)
                return false;
            var addressBytes = address.GetAddressBytes();
            var networkBytes = network.GetAddressBytes();
            var maskBytes = mask.GetAddressBytes();
            if (addressBytes.Length != networkBytes.Length || networkBytes.Length != maskBytes.Length)
                return false;
            for (var i = 0; i < addressBytes.Length; i++)
                if ((addressBytes[i] & maskBytes[i]) != (networkBytes[i] & maskBytes[i]))
                    return false;
            return true;
        }

        /// <summary>
        /// Configuration changes are allowed from the privileged network only.
        /// </summary>
        public static bool AllowAdminPrivileges(PAAuthenticationOption option, HttpRequestBase request, NetworkSettings networkSettings)
        {
            return IsPrivileged(networkSettings?.NetworkSecurity, PAStatics.GetRequestIPAddress(request));
        }

        /// <summary>
        /// The network segment when it is enabled, else the site's own users.
        /// </summary>
        public static PAAuthenticationOption DefaultAuthenticationOption(NetworkSecurity networkSecurity, HttpRequestBase request)
        {
            return networkSecurity?.NetworkSegmentEnabled == true ? PAAuthenticationOption.NetworkSegment : PAAuthenticationOption.ExplicitLanraRixUser;
        }
    }

    public static class IPAISecurityADSearch
    {
        /// <summary>
        /// A directory account is configured to search the directory with.
        /// </summary>
        public static bool VerifyADPrivAccess(NetworkSecurity networkSecurity)
        {
            var info = networkSecurity?.ActiveDirectoryInfo;
            return info != null && !string.IsNullOrEmpty(info.Domain) && !string.IsNullOrEmpty(info.UserName);
        }
    }

    public static class QUASATOSecurityUtilities
    {
        /// <summary>
        /// The Windows (Negotiate/NTLM) token the browser sent, and whether there was one.
        /// </summary>
        public static Tuple<string, bool?> GetWindowsAuthResponseToken(HttpRequestBase request)
        {
            var header = request.Headers["Authorization"] ?? "";
            foreach (var scheme in new[] { "Negotiate ", "NTLM " })
                if (header.StartsWith(scheme, StringComparison.OrdinalIgnoreCase))
                    return Tuple.Create(header.Substring(scheme.Length), (bool?)true);
            return Tuple.Create((string)null, (bool?)false);
        }
    }

    public static class PAStatics
    {
        public const bool ShowElement = true;
        public const bool HiddenElement = false;

        public static IPAddress GetRequestIPAddress(HttpRequestBase request)
        {
            IPAddress address;
            return IPAddress.TryParse(request?.UserHostAddress ?? "", out address) ? address : IPAddress.None;
        }
    }

    public static class PAUitilties
    {
        public static bool? ConvertBoolToNullableBool(string value, bool? defaultValue)
        {
            bool result;
            return bool.TryParse(value, out result) ? result : defaultValue;
        }
    }
}

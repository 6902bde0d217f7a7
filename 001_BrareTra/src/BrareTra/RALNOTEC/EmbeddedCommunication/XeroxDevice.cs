using System;
using System.Net;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    /// <summary>
    /// A Xerox device as the Xerox screen reaches it itself (no Xerox server between): its address,
    /// the administrator sign-in (AuthAdminIDPasswordAlt: the password of devices that take one of at
    /// most 20 characters), the OAuth token the app holds on it and what it reports of itself.
    /// </summary>
    public class XeroxDevice
    {
        public int MFPDeviceId { get; set; }
        public string MFPIPAddressV4 { get; set; }
        public string AuthAdminID { get; set; }
        public string AuthAdminIDPassword { get; set; }
        public string AuthAdminIDPasswordAlt { get; set; }
        public bool AuthOnDeviceMode { get; set; }
        public string AuthUserIDInApp { get; set; }
        public string AuthUserPasswordInApp { get; set; }
        public int MFDVendorID { get; set; }
        public string DevModelName { get; set; }
        public string SerialNumber { get; set; }
        public string OAuthAccessToken { get; set; }
    }

    /// <summary>
    /// What the screen does with the device: add it, register it again, or unregister it.
    /// </summary>
    public enum PIMode
    {
        Create,
        Register,
        Unregister
    }

    /// <summary>
    /// The device's OAuth control answer to a registration start or end (its transaction code).
    /// </summary>
    public enum eOAuthCtrlErrorTablerecord
    {
        OAUTH_CTRL_ERRORS_OK = 0,
        OAUTH_CTRL_ERRORS_BAD_PATH_DATA = 1,
        OAUTH_CTRL_ERRORS_INTERNAL_FAILURE = 2
    }

    /// <summary>
    /// The device's answer to a registration start or end: its HTTP status and transaction code.
    /// </summary>
    public class OAuthCtrlResult
    {
        public HttpStatusCode ResultCode { get; set; }
        public int TransactionCode { get; set; }
    }

    /// <summary>
    /// A call to the device that failed (it could not be reached or refused it).
    /// </summary>
    public class PIEmbeddedRequestException : Exception
    {
        public PIEmbeddedRequestException(string message, Exception inner = null) : base(message, inner) { }
    }

    /// <summary>
    /// The device's address is no address.
    /// </summary>
    public class PIBadRequestException : PIEmbeddedRequestException
    {
        public PIBadRequestException(string message) : base(message) { }
    }

    /// <summary>
    /// The device refused the administrator sign-in.
    /// </summary>
    public class PIUnauthorizedException : PIEmbeddedRequestException
    {
        public PIUnauthorizedException(string message) : base(message) { }
    }

    /// <summary>
    /// The device functions a copier may offer; named as the terminal's restrictions
    /// (RestrictionFunctionType) where it restricts them.
    /// </summary>
    public enum eFeatureID
    {
        AllPrints,
        AllCopies,
        AllScans,
        AllFaxes,
        Email
    }

    /// <summary>
    /// The functions the device's administrator controls (by the same numbers as eFeatureID).
    /// </summary>
    public enum AdminControlFeatureID
    {
        AllCopies = 1,
        AllScans = 2,
        AllFaxes = 3
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Serialization;
using BrareTra.RALNOTEC.EmbeddedCommunication;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Embedded
{
    /// <summary>
    /// Copier settings are serialized, so the Xerox configuration type is registered here for SOAP
    /// serialization of the configuration it carries.
    /// </summary>
    [Serializable()]
    [SoapInclude(typeof(XeroxEmbeddedConfiguration))]
    public class XeroxEmbeddedCopier : EmbeddedCopier
    {
        /// <summary>
        /// Default constructor. Serialized copier objects require a parameterless constructor, but do not have to do anything.
        /// </summary>
        public XeroxEmbeddedCopier()
        {
        }

        [NonSerialized]
        private readonly XeroxEmbeddedConfiguration _device;

        /// <summary>
        /// The copier of a device reached as its configuration says (its address, Xerox server and
        /// administrator password).
        /// </summary>
        public XeroxEmbeddedCopier(XeroxEmbeddedConfiguration device) : base(PACopierType.XeroxEmbedded)
        {
            _device = device;
        }

        [NonSerialized]
        private readonly XeroxDevice _xeroxDevice;

        [NonSerialized]
        private readonly PIMode _mode;

        /// <summary>
        /// The copier of a device the Xerox screen reaches itself, at its address, for the mode's work.
        /// </summary>
        public XeroxEmbeddedCopier(XeroxDevice device, PIMode mode) : base(PACopierType.XeroxEmbedded)
        {
            _xeroxDevice = device;
            _mode = mode;
            Name = device.DevModelName;
            SerialNumber = device.SerialNumber;
            Host = device.MFPIPAddressV4;
        }

        /// <summary>
        /// A device reached itself needs its address and the administrator's ID (and, to be added or
        /// registered again, a password); other copiers need a name.
        /// </summary>
        public override ValidateResult Validate()
        {
            if (_xeroxDevice == null)
                return base.Validate();
            var result = new ValidateResult();
            if (string.IsNullOrWhiteSpace(_xeroxDevice.MFPIPAddressV4))
                result.AddError("The device's IP address is required", "IPAddress");
            if (string.IsNullOrWhiteSpace(_xeroxDevice.AuthAdminID))
                result.AddError("The administrator ID is required", "AdministratorId");
            if (_mode != PIMode.Unregister && string.IsNullOrEmpty(_xeroxDevice.AuthAdminIDPassword) && string.IsNullOrEmpty(_xeroxDevice.AuthAdminIDPasswordAlt))
                result.AddError("The administrator password is required", "AdministratorPassword");
            return result;
        }

        /// <summary>
        /// Signs in on the device as its administrator and takes the access token it issues for the app.
        /// </summary>
        public async Task<MFPAuthInfo> GetAccessTokenAndBuildMFPAuthInfoAsync()
        {
            var answer = await PostToDeviceAsync("oauth/token", null).ConfigureAwait(false);
            if (answer.Item1 != HttpStatusCode.OK)
                throw new PIEmbeddedRequestException("The device issued no token (" + (int)answer.Item1 + ")");
            return new MFPAuthInfo { OAuthToken = answer.Item2.Trim(), MFPIPAddressV4 = _xeroxDevice.MFPIPAddressV4, IPAddress = _xeroxDevice.MFPIPAddressV4 };
        }

        /// <summary>
        /// Registers the app on the device with the token.
        /// </summary>
        public Task<OAuthCtrlResult> StartRegistrationAsync(MFPAuthInfo authInfo)
        {
            return RegistrationAsync("registration/start", authInfo);
        }

        /// <summary>
        /// Removes the app's registration of the token from the device.
        /// </summary>
        public Task<OAuthCtrlResult> EndRegistrationAsync(MFPAuthInfo authInfo)
        {
            return RegistrationAsync("registration/end", authInfo);
        }

        private async Task<OAuthCtrlResult> RegistrationAsync(string path, MFPAuthInfo authInfo)
        {
            var answer = await PostToDeviceAsync(path, authInfo.OAuthToken).ConfigureAwait(false);
            int transactionCode;
            int.TryParse(answer.Item2.Trim(), out transactionCode);
            return new OAuthCtrlResult { ResultCode = answer.Item1, TransactionCode = transactionCode };
        }

        /// <summary>
        /// Posts the administrator sign-in (and the token) as a form to http://{address}/{path}; the
        /// device's status and answer. An address that is none, a refused sign-in or a device that can't
        /// be reached throws.
        /// </summary>
        private async Task<Tuple<HttpStatusCode, string>> PostToDeviceAsync(string path, string token)
        {
            Uri uri;
            if (string.IsNullOrWhiteSpace(_xeroxDevice.MFPIPAddressV4) || !Uri.TryCreate("http://" + _xeroxDevice.MFPIPAddressV4.Trim() + "/" + path, UriKind.Absolute, out uri))
                throw new PIBadRequestException("Not a device address: " + _xeroxDevice.MFPIPAddressV4);
            var form = new Dictionary<string, string>
            {
                { "adminId", _xeroxDevice.AuthAdminID ?? "" },
                { "adminPassword", _xeroxDevice.AuthAdminIDPassword ?? "" },
                { "adminPassword9", _xeroxDevice.AuthAdminIDPasswordAlt ?? "" },
                { "token", token ?? _xeroxDevice.OAuthAccessToken ?? "" },
                { "serialNumber", _xeroxDevice.SerialNumber ?? "" }
            };
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
                {
                    var response = await client.PostAsync(uri, new FormUrlEncodedContent(form)).ConfigureAwait(false);
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                        throw new PIUnauthorizedException("The device refused the administrator sign-in");
                    return Tuple.Create(response.StatusCode, await response.Content.ReadAsStringAsync().ConfigureAwait(false));
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
            {
                throw new PIEmbeddedRequestException("The device could not be reached: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// The device's settings as T, read from the device by its Xerox server: each member takes the
        /// setting of its name (name=value lines); a setting the device has not keeps T's default.
        /// </summary>
        public async Task<T> GetSettings<T>() where T : new()
        {
            if (_device == null)
                throw new InvalidOperationException("The device was not registered through a Xerox server");
            var result = new APIResult();
            var answer = await DeviceServerRequest.PostAsync(_device.IUMXeroxServer, "settings", new MFPAuthInfo { IPAddress = _device.MFPHostOrIP, AdminPassword = _device.MFPAdminPassword }, null, result).ConfigureAwait(false);
            if (answer == null)
                throw new InvalidOperationException(result.Message);

            var settings = new T();
            foreach (var line in answer.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var at = line.IndexOf('=');
                var member = at < 0 ? null : typeof(T).GetProperty(line.Substring(0, at).Trim());
                if (member != null && member.CanWrite)
                    member.SetValue(settings, Convert.ChangeType(line.Substring(at + 1).Trim(), member.PropertyType, CultureInfo.InvariantCulture));
            }
            return settings;
        }

        /// <summary>
        /// Indicates if the protocol implementation automatically retrieved and stored the serial number for the machine. If true, a required configuration parameter has been omitted by the administrator.
        /// </summary>
        public override bool AutoSerialNumber
        {
            // Always true: the device reports its own serial number, so the administrator need not
            // enter one.
            get { return true; }
        }

        /// <summary>
        /// Flags if this copier can be registered remotely, by automatically pushing application and configuration settings to the device.
        /// </summary>
        public override bool CanRemoteRegister
        {
            // Always true, so the service may push application and configuration settings to these
            // devices.
            get { return true; }
        }
    }
}

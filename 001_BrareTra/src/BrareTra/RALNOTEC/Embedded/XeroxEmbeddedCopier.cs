using System;
using System.Globalization;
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

/*
 * Holds a printer's connection details for a form and uses data-annotation attributes to declare
 * which fields must be filled in, depending on ConnectionType. Each property only wraps its
 * backing field, so model binding sets ConnectionType and the address fields independently. The
 * RequiredIf checks name ConnectionType as a string, so that property must keep exactly that name.
 * Error texts are looked up by name in the Shared printer resources.
 */
#region Using Statements

using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.WebResources.Printer;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;

#endregion

namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{

    public class ConnectionSettingsViewModel
    {
        #region Fields

        /// <summary>
        /// The connection kind the printer uses; the RequiredIf attributes on the other properties
        /// compare against this value.
        /// </summary>
        private PAPrintConnectType _ConnectionType;
        private string _DeviceName;
        private string _Host;
        private string _IpAddress;
        private string _MACAddress;
        private string _UncPath;
        /// <summary>
        /// Port is kept as a string and only its presence is checked, so a value such as "9100x"
        /// passes this class's attributes.
        /// </summary>
        private string _Port;

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the ConnectionType of the printer you are trying to get connection settings for.
        /// </summary>
        public PAPrintConnectType ConnectionType
        {
            get
            {
                return _ConnectionType;
            }
            set
            {
                _ConnectionType = value;
            }
        }

        /// <summary>
        /// Direct IP
        /// Network
        /// </summary>
        [RequiredIf("ConnectionType", PAPrintConnectType.Local, false, ErrorMessageResourceType = typeof(WebResources.Printer.Shared), ErrorMessageResourceName = "DeviceNameMissingError")]
        public string DeviceName
        {
            get
            {
                return _DeviceName;
            }
            set
            {
                _DeviceName = value;
            }
        }

        /// <summary>
        /// Unlike the other RequiredIf uses, this one passes an array, so its condition covers both
        /// DirectIP and Local rather than a single connection type.
        /// </summary>
        [RequiredIf("ConnectionType", new object[] { PAPrintConnectType.DirectIP, PAPrintConnectType.Local }, false, ErrorMessageResourceType = typeof(WebResources.Printer.Shared), ErrorMessageResourceName = "HostMissingError")]
        public string Host
        {
            get
            {
                return _Host;
            }
            set
            {
                _Host = value;
            }
        }

        [RequiredIf("ConnectionType", PAPrintConnectType.DirectIP, false, ErrorMessageResourceType = typeof(WebResources.Printer.Shared), ErrorMessageResourceName = "IpAddressMissingError")]
        [RegularExpression("^(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$", ErrorMessageResourceType = typeof(WebResources.Printer.Shared), ErrorMessageResourceName = "IpAddressFormatError")]
        public string IpAddress
        {
            get
            {
                return _IpAddress;
            }
            set
            {
                _IpAddress = value;
            }
        }

        /// <summary>
        /// No validation attribute is declared here, so any string, null or empty, passes model
        /// validation.
        /// </summary>
        public string MACAddress
        {
            get
            {
                return _MACAddress;
            }
            set
            {
                _MACAddress = value;
            }
        }

        /// <summary>
        /// Network
        /// </summary>
        [RequiredIf("ConnectionType", PAPrintConnectType.Network, false, ErrorMessageResourceType = typeof(WebResources.Printer.Shared), ErrorMessageResourceName = "PathMissingError")]
        public string UncPath
        {
            get
            {
                return _UncPath;
            }
            set
            {
                _UncPath = value;
            }
        }

        /// <summary>
        /// Direct IP
        /// Local
        /// </summary>
        [RequiredIf("ConnectionType", PAPrintConnectType.Local, false, ErrorMessageResourceType = typeof(WebResources.Printer.Shared), ErrorMessageResourceName = "PortMissingError")]
        public string Port
        {
            get
            {
                return _Port;
            }
            set
            {
                _Port = value;
            }
        }


        #endregion

        /// <summary>
        /// Returns a result with no errors; the attribute checks above run
        /// separately during model binding.
        /// </summary>
        public ValidateResult Validate()
        {
            ValidateResult result = new ValidateResult();

            return result;
        }
    }
}

using System.Runtime.CompilerServices;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;

using Newtonsoft.Json;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    /// <summary>
    /// The Device Header is to be included in all device-level communication with
    /// PrintCaddie to define the device and the user behind it.
    /// </summary>
    public class DeviceHeader : BaseHeader
    {
        #region Members

        /// <summary>
        /// Unlike DeviceAccessHeader, this header has no user field; the device travels under the
        /// JSON key Name, not DeviceName.
        /// </summary>
        string _deviceName;

        #endregion Members

        #region Properties

        /// <summary>
        /// The device name shown in the printer admin interface in PrintCaddie. 
        /// Required.
        /// </summary>
        public string Name
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }

        #endregion Properties


        #region Methods

        /// <summary>
        /// Writes the current object out as a JSON string.
        /// </summary>
        /// <returns>The object as a JSON-formatted string.</returns>
        public string Serialize()
        {
            // The output includes the public members of BaseHeader, so the key set depends on that
            // base class too.
            return JsonConvert.SerializeObject(this);
        }

        #endregion Methods

    }
}

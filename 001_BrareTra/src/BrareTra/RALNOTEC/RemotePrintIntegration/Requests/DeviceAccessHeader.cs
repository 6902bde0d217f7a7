using System.Runtime.CompilerServices;
using System.Net.Http;
using System.Net.Http.Headers;

using Newtonsoft.Json;

using BrareTra.RALNOTEC.RemotePrintIntegration.Models;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    /// <summary>
    /// The Device Access Header is to be included in all tenant-level communication with
    /// PrintCaddie to define the device and the user behind it.
    /// </summary>
    public class DeviceAccessHeader : BaseHeader
    {
        #region Members

        /// <summary>
        /// Both fields are serialized by the public properties below, so the JSON keys are
        /// DeviceName and UserEmail plus whatever BaseHeader contributes.
        /// </summary>
        string _deviceName;
        string _userEmail;

        #endregion Members

        #region Properties

        /// <summary>
        /// The device name shown in the printer admin interface in PrintCaddie. 
        /// Required.
        /// </summary>
        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }

        /// <summary>
        /// The email address of the active user (does not need to be the jobs' owner).
        /// If no active user, set to null.
        /// </summary>
        public string UserEmail
        {
            // A null value is still written to the JSON header as a null field, because the
            // default serializer settings keep nulls.
            get { return _userEmail; }
            set { _userEmail = value; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Writes the current object out as a JSON string.
        /// </summary>
        /// <returns>The object as a JSON-formatted string.</returns>
        public string Serialize()
        {
            // The whole object, inherited members included, becomes the header value, so adding a
            // public property here changes what every request sends.
            return JsonConvert.SerializeObject(this);
        }

        #endregion Methods



    }
}

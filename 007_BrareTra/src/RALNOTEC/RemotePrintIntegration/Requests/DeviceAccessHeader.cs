/*
 * Wraps a header whose DeviceName and UserEmail values live in the BaseHeader field store under
 * fixed keys; Serialize returns whatever the base's SerializeInternal builds from those fields.
 */
using BrareTra.RALNOTEC.RemotePrintIntegration.Constants;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    public class DeviceAccessHeader : BaseHeader
    {
        /// <summary>
        /// Each key is shared by a getter and setter, so a value set through a property is read
        /// back from the same field.
        /// </summary>
        private string _deviceNameFieldName = "DeviceName";
        private string _userEmailFieldName = "UserEmail";

        public string DeviceName
        {
            get { return this.GetHeaderField<string>(_deviceNameFieldName); }
            set { this.SetHeaderField(_deviceNameFieldName, value); }
        }

        public string UserEmail
        {
            get { return this.GetHeaderField<string>(_userEmailFieldName); }
            set { this.SetHeaderField(_userEmailFieldName, value); }
        }

        public string Serialize()
        {
            return this.SerializeInternal();
        }
    }
}

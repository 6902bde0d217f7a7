/*
 * Exposes one header value, Name, stored in the BaseHeader field store under the key DeviceName,
 * the same key DeviceAccessHeader uses for its DeviceName property; Serialize returns the base's
 * SerializeInternal output.
 */
using BrareTra.RALNOTEC.RemotePrintIntegration.Constants;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    public class DeviceHeader : BaseHeader
    {
        #region Private

        private string _nameFieldName = "DeviceName";

        #endregion Private

        #region Public

        public string Name
        {
            get { return this.GetHeaderField<string>(_nameFieldName); }
            set { this.SetHeaderField<string>(_nameFieldName, value); }
        }

        public string Serialize()
        {
            return this.SerializeInternal();
        }

        #endregion Public
    }
}

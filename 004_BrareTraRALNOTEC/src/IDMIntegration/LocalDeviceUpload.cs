using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.IDMIntegration.Resources;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.IDMIntegration
{
    /// <summary>
    /// The Local Device Upload task collects information off of the Devices configuration on the 
    /// server, and forwards it to the IDM interface, if present (see
    /// https://WebServerUrl/IntegratedDeviceManagement/Wiki).  
    /// </summary>
    public class LocalDeviceUpload : PATask
    {
        private bool _integrationEnabled;
        private string _integrationToken;
        private bool _uploadEnabled;
        private string _uploadDestination;
        private int _uploadFrequency;
        private string _deviceFilter;
        private IIDMIntegrationService _idmService;

        /// <summary>
        /// Leaves the IDM service null; only the other constructor sets it.
        /// </summary>
        public LocalDeviceUpload()
        {
        }

        public LocalDeviceUpload(IIDMIntegrationService idmService)
        {
            _idmService = idmService;
        }

        public bool IntegrationEnabled { get { return _integrationEnabled; } set { _integrationEnabled = value; } }
        public string IntegrationToken { get { return _integrationToken; } set { _integrationToken = value; } }
        public bool UploadEnabled { get { return _uploadEnabled; } set { _uploadEnabled = value; } }
        public string UploadDestination { get { return _uploadDestination; } set { _uploadDestination = value; } }
        public int UploadFrequency { get { return _uploadFrequency; } set { _uploadFrequency = value; } }
        public string DeviceFilter { get { return _deviceFilter; } set { _deviceFilter = value; } }

        /// <summary>
        /// Reports that this task cannot be scheduled.
        /// </summary>
        public override bool IsSchedulable => false;

        public override PATaskClass TaskClass => PATaskClass.IDMIntegration;


        /// <summary>
        /// Uploads the server's devices to the IDM the server is registered with.
        /// </summary>
        public override async Task<PATaskResult> ExecuteAsync(IPATaskConcierge concierge)
        {
            var upload = await (_idmService ?? new IDMIntegrationService()).UploadLocalDevicesAsync().ConfigureAwait(false);
            var result = new PATaskResult();
            result.State = upload.Success ? PATaskResultState.Success : PATaskResultState.Failed;
            result.Message = upload.Success ? string.Format(Resources.IDMIntegrationService.UploadedDevicesFormat, upload.TotalUploaded, upload.TotalUploaded) : upload.ToString();
            return result;
        }

        /// <summary>
        /// This method returns false if the form data validation contains errors. If false, consider storing
        /// the result of this method in a ValidationResult field so that you can see what is wrong.
        /// </summary>
        /// <returns>whether the task has valid configuration values</returns>
        public override ValidateResult Validate()
        {
            // No checks add to this list, so validation always passes with an empty error array.
            List<string> errors = new List<string>();
            var result = new ValidateResult();
            errors.ForEach(error => result.AddError(error));
            return result;
        }
    }
}

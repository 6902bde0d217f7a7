using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.EmbeddedCommunication.Models;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceLexmark;
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.HtmlHelpers
{
    /// <summary>
    /// A form's model state as the device screens' scripts take it, and a copier's account and
    /// features onto the Lexmark configure form.
    /// </summary>
    public static class ModelHelper
    {
        public static List<ValidationError> GetValidationErrors(ModelStateDictionary modelState)
        {
            return modelState.SelectMany(entry => entry.Value.Errors.Select(e => new ValidationError(e.ErrorMessage, entry.Key))).ToList();
        }

        public static void SetCommunicationFields(EmbeddedCopier copier, ConfigureViewModel model)
        {
            model.MFPIPOrHost = copier.CommunicationHost;
            model.SerialNumber = copier.DeviceSerialNumber;
            model.CommunicationUserName = copier.CommunicationUserName;
            model.CommunicationUserAuthOption = copier.CommunicationUserAuthInfo.AuthOption;
            model.ProfileId = copier.ProfileId;
            model.EnhancedAuditLogsEnabled = copier.Features.EnhancedAuditLogs;
            model.HardwareManagementEnabled = copier.Features.HardwareManagement;
            model.ServerlessJobUploadEnabled = copier.Features.ServerlessJobUpload;
            model.EnhancedEmbeddedModeEnabled = copier.Features.EnhancedEmbeddedMode > 0;
            model.ExtendedRelayAgentModeEnabled = copier.Features.ExtendedRelayAgentMode;
            model.AllowLoginWithBarcodes = copier.Features.AllowLoginWithBarcodes;
            if (Dto.EmbeddedMapper.TryGetLexmarkEmbeddedDevice(copier.DeviceCustomData, out var regInfo))
                model.ClientServicesUrl = regInfo.ClientServicesUrl;
        }

        /// <summary>
        /// The embedded profiles to choose from, the one of the id selected.
        /// </summary>
        public static List<SelectListItem> GetSelectListItems(this List<CopierProfileListItem> profiles, int selectedId)
        {
            return profiles.Select(p => new SelectListItem { Value = p.CopierProfileId.ToString(), Text = p.Name, Selected = p.CopierProfileId == selectedId }).ToList();
        }
    }
}

namespace BrareTra.RALNOTEC.Web.Helpers
{
    public static class EmbeddedHelpers
    {
        /// <summary>
        /// The API servers to choose from (by their key).
        /// </summary>
        public static List<SelectListItem> CreateAPIServers(APIResult<List<ApiServer>> servers)
        {
            return (servers?.Data ?? new List<ApiServer>()).Where(s => !string.IsNullOrEmpty(s.ApiKey1)).Select(s => new SelectListItem { Value = s.ApiKey1, Text = string.IsNullOrEmpty(s.Description) ? s.Host : s.Description }).ToList();
        }

        /// <summary>
        /// The register form's defaults: the help text and the first API server chosen.
        /// </summary>
        public static void AddDefaultRegistrationValues(RegisterViewModel model)
        {
            if (model.APIServers.Count > 0 && !model.APIServers.Any(s => s.Selected))
                model.APIServers[0].Selected = true;
            model.DeviceHelpInfo = model.DeviceHelpInfo ?? Resources.LexmarkStrings.RegInfoHelp;
        }
    }
}

namespace BrareTra.RALNOTEC.Dto
{
    /// <summary>
    /// A Lexmark copier onto its register and configure forms and back; its registration data
    /// (DeviceCustomData) read.
    /// </summary>
    public static class EmbeddedMapper
    {
        public class LexmarkRegisterInfo : LexmarkRegInfo
        {
        }

        public static RegisterViewModel MapRegisterLexmark(EmbeddedCopier copier)
        {
            var model = new RegisterViewModel { Id = copier.Id, CopierId = copier.CopierId, Name = copier.Name, MFPIPOrHost = copier.CommunicationHost, SerialNumber = copier.DeviceSerialNumber };
            if (TryGetLexmarkEmbeddedDevice(copier.DeviceCustomData, out var regInfo))
                model.ClientServicesUrl = regInfo.ClientServicesUrl;
            return model;
        }

        /// <summary>
        /// False when the copier holds no registration data.
        /// </summary>
        public static bool TryGetLexmarkEmbeddedDevice(string deviceCustomData, out LexmarkRegisterInfo regInfo)
        {
            regInfo = string.IsNullOrEmpty(deviceCustomData) ? null : JsonConvert.DeserializeObject<LexmarkRegisterInfo>(deviceCustomData);
            return regInfo != null;
        }

        /// <summary>
        /// The posted profile and account option onto the copier (the features and password are set by the service).
        /// </summary>
        public static void MapConfigureLexmark(ConfigureViewModel model, EmbeddedCopier copier)
        {
            if (model.ProfileId > 0)
                copier.ProfileId = model.ProfileId;
            copier.CommunicationUserAuthInfo.AuthOption = model.CommunicationUserAuthOption;
        }
    }
}

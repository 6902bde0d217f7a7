using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.EmbeddedCommunication;
using BrareTra.RALNOTEC.EmbeddedCommunication.Consts;
using BrareTra.RALNOTEC.EmbeddedCommunication.Models;
using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceRicoh;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// What the Ricoh device screen's create and registration call beside its actions.
    /// </summary>
    public partial class EmbeddedDeviceRicohController
    {
        /// <summary>
        /// The outcome of a registration as the page shows it after.
        /// </summary>
        public class PostRegistrationMessage
        {
            public EmbeddedConsts.RegistrationResult Result { get; set; }

            public string Message { get; set; }

            public bool IsSuccess { get; set; }
        }

        /// <summary>
        /// The stored Ricoh copier's device registered again: its serial number and address taken (another
        /// copier's refused), the application installed through RicohService; the outcome in the message.
        /// </summary>
        private async Task<ActionResult> RegisterAsync(RegisterViewModel viewModel, PostRegistrationMessage message)
        {
            var copier = _embeddedService.GetEmbedded(viewModel.DeviceId);
            if (copier == null || copier.Type != PACopierType.RicohEmbedded)
            {
                message.Result = EmbeddedConsts.RegistrationResult.Failed;
                message.Message = string.Format(EmbeddedStrings.Postregistration_Failure, "no such device");
                return HttpNotFound();
            }

            var regInfo = RegInfoOf(viewModel.MFPIPOrHost, viewModel.MFPAdminLoginName, viewModel.MFPAdminPassword, viewModel.MFPInstallationPassword, viewModel.InactivityTimeout, viewModel.LogLevel);
            var result = await EmbeddedRegistration.RegisterAgainAsync(_embeddedService, copier, viewModel.MFPIPOrHost,
                () => _ricohService.GetSerialNumber(regInfo), device => device.SerialNumber, async () => await _ricohService.Register(regInfo, viewModel.ClientServicesUrl, PackagePath()));

            message.IsSuccess = result.Success;
            message.Result = result.Success ? EmbeddedConsts.RegistrationResult.Success : EmbeddedConsts.RegistrationResult.Failed;
            message.Message = result.Success ? "The device was registered." : string.Format(EmbeddedStrings.Postregistration_Failure, result);
            return Json(new { success = result.Success, message = message.Message }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The application removed from the device (the copier stays stored here); the outcome in the message.
        /// </summary>
        private async Task<ActionResult> UnregisterAsync(RicohRegInfo regInfo, PostRegistrationMessage message)
        {
            var result = await _ricohService.Unregister(regInfo, null, PackagePath());
            message.IsSuccess = result.Success;
            message.Result = result.Success ? EmbeddedConsts.RegistrationResult.Success : EmbeddedConsts.RegistrationResult.Failed;
            message.Message = result.Success ? "The application was removed from the device." : result.ToString();
            return Json(new { success = result.Success, message = message.Message }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The languages a device's application can show.
        /// </summary>
        private List<SelectListItem> GetLanguageDropdown()
        {
            return EnumHelper<Enumerations.DeviceLanguage>.GetList(Enum.GetValues(typeof(Enumerations.DeviceLanguage)).Cast<Enumerations.DeviceLanguage>().ToArray())
                .Select(l => new SelectListItem { Text = l.DisplayValue, Value = l.StringValue }).ToList();
        }
    }
}

namespace BrareTra.RALNOTEC.DataLayer
{
    public static class ApiServerServiceExtensions
    {
        /// <summary>
        /// The API servers of the answer (GetAll's) in the order of the key.
        /// </summary>
        public static IOrderedEnumerable<ApiServer> OrderBy<TKey>(this APIResult<List<ApiServer>> servers, Func<ApiServer, TKey> key)
        {
            return servers.Data.OrderBy(key);
        }
    }
}

namespace BrareTra.RALNOTEC.Web.ViewModels
{
    /// <summary>
    /// A user as the user picker shows one: its public id and name.
    /// </summary>
    public class Select2User
    {
        public string Id { get; set; }
        public string Text { get; set; }
    }
}

namespace BrareTra.RALNOTEC.Web.Consts
{
    public static class TempDataKeys
    {
        public const string SuccessMessage = "SuccessMessage";
        public const string PostRegistrationMessage = "PostRegistrationMessage";
    }

    public static class GeneralMessages
    {
        public const string AddSuccess = "The item was added.";
    }

    public static class ErrorMessages
    {
        public const string CannotChangeUser = "Choose another user than yourself.";
    }
}

namespace BrareTra.Web.Infrastructure
{
    public static class ValidateResultModelStateExtensions
    {
        /// <summary>
        /// The result's errors added to the model state by field.
        /// </summary>
        public static void ToModelState(this ValidateResult result, ModelStateDictionary modelState)
        {
            foreach (var error in result.Errors)
                modelState.AddModelError(error.Field ?? string.Empty, error.Message);
        }

        /// <summary>
        /// The model state's errors as a reply carries them: the messages by field.
        /// </summary>
        public static Dictionary<string, string[]> ToResponseDictionary(this ModelStateDictionary modelState)
        {
            return modelState.Where(e => e.Value.Errors.Count > 0).ToDictionary(e => e.Key, e => e.Value.Errors.Select(x => x.ErrorMessage).ToArray());
        }

        /// <summary>
        /// An error added to the model state (its type tells nothing more here).
        /// </summary>
        public static void AddModelError(this ModelStateDictionary modelState, string key, string message, ValidationErrorType errorType)
        {
            modelState.AddModelError(key, message);
        }
    }
}

namespace BrareTra.Web.Infrastructure.DataLayer
{
    /// <summary>
    /// Stores a copier with its configuration through the embedded service.
    /// </summary>
    public class EmbeddedDataLayer
    {
        private readonly Func<IEmbeddedService> _embeddedService;

        public EmbeddedDataLayer(Func<IEmbeddedService> embeddedService)
        {
            _embeddedService = embeddedService;
        }

        /// <summary>
        /// The copier created (a refused one throws with the reasons) and its configuration stored with it.
        /// </summary>
        public Task AddAsync(EmbeddedDeviceRecord device)
        {
            var embedded = _embeddedService();
            var result = embedded.CreateEmbedded(device.Device);
            if (!result.Success)
                throw new InvalidOperationException(result.ToString());
            if (device.RicohConfiguration != null)
                embedded.UpdateConfiguration(device.Device.DeviceId, device.RicohConfiguration);
            return Task.FromResult(0);
        }
    }
}

// namespaces the Ricoh screen imports that hold nothing it uses here
namespace BrareTra.RALNOTEC.EmbeddedCommunication.Enums { }
namespace BrareTra.RALNOTEC.EmbeddedCommunication.Models.UpdateRegInfoModels { }
namespace BrareTra.RALNOTEC.Web.Controllers.Api { }
namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDevice.ReportTest { }
// and those the embedded devices screen imports
namespace BrareTra.Web.Controllers { }
namespace BrareTra.RALNOTEC.Web.ViewModels.Embedded.CreateOptions { }

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// What the Ricoh device screen's create and registration call beside its actions.
    /// </summary>
    public partial class EmbeddedDeviceRicohController
    {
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

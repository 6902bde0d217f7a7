using Newtonsoft.Json;
using BrareTra.RALNOTEC.GoogleIntegration;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.SecureSettings;
using BrareTra.Web.Infrastructure;
using System;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.UI;
using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// The admin policy applies to every action in this controller, including the script endpoints.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.BrareTraAdmin)]
    public class SecureSettingsController : InlineUpdateController
    {
        /// <summary>
        /// Services to be injected by Ninject.
        /// </summary>
        private readonly IGoogleAPIService _googleService;
        private readonly ISettingsService _service;
        
        /// <summary>
        /// Class-level logger to track messages to a current logger class.
        /// </summary>
        private static NLog.Logger _log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// A class-level instance of the Controller class (SecureSettingsController).
        /// </summary>
        private static SecureSettingsController _instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="SecureSettingsController" /> class.
        /// </summary>
        /// <param name="service">The Settings service provider.</param>
        /// <param name="googleService">The Google API service provider.</param>
        public SecureSettingsController(ISettingsService service, IGoogleAPIService googleService)
        {
            _service = service;
            _googleService = googleService;
        }

        /// <summary>
        /// Handles the main edit form for the Secure Settings area of the module.
        /// </summary>
        /// <returns>
        /// A View containing the edit form for settings.
        /// </returns>
        [HttpGet]
        public ActionResult Edit()
        {
            // Settings record 1 is requested here. Once TempData holds the record, later calls
            // return that cached copy.
            var model = GetSecureSettings(1);
            var googleModel = GetGoogleSettings(1);

            ViewBag.GoogleModel = googleModel;
            // ViewBag is only for rendering this view.
            TempData["GoogleModel"] = googleModel;
            return View(new SecureSettingsMapper().MapToModel(model));
        }

        /// <summary>
        /// The edit form's post: the fields it posts are set on the stored settings, checked and saved.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Edit(FormCollection form)
        {
            var settings = GetSecureSettings(1);
            var model = new SecureSettingsMapper().MapToModel(settings);
            if (!TryUpdateModel(model, form))
                return View(model);

            new SecureSettingsMapper().MapToDomain(settings, model);
            var result = _service.UpdateSecureSettings(settings);
            if (result.Success)
                return RedirectToAction("Edit");
            foreach (var error in result.Errors)
                ModelState.AddModelError("", error.Message);
            return View(model);
        }

        /// <summary>
        /// Test the Google API impersonation.
        /// </summary>
        /// <returns>
        /// JSON to indicate pass or fail.
        /// </returns>
        [HttpGet]
        [AjaxOnly]
        public async Task<ActionResult> GoogleTestAsync()
        {
            string val;
            // Page scripts receive sd_passed as the string "true" or "false", not as a JSON
            // boolean.
            if (await _googleService.TestAsync())
            {
                val = "true";
            }
            else
            {
                val = "false";
            }

            return Json(new
            {
                sd_passed = val
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The enable page's links back to the secure settings.
        /// </summary>
        public ActionResult Index()
        {
            return RedirectToAction("Edit");
        }

        /// <summary>
        /// Check whether the Google API impersonation can be enabled.
        /// </summary>
        /// <returns>
        /// The enable page: the box for the code Google's consent page gives (its form posts to
        /// the POST below), the check of the stored settings as its message.
        /// </returns>
        [HttpGet]
        public async Task<ActionResult> GoogleEnableAsync()
        {
            // Get the settings.
            var model = await _service.GetGoogleSettingsAsync(1);
            // This GET variant only validates and reports the result. It never calls EnableAsync.
            var valResult = await _googleService.ValidateAsync(model);

            var enable = new GoogleEnableViewModel { AuthorizationUrl = _googleService.GetAuthorizationUrl() };
            TempData["Message"] = valResult.IsValid ? "Google Cloud Print can be enabled for " + model.AuthUserEmail + "."
                : string.Join(" ", valResult.Errors.Select(e => e.Message)) + " Google's consent page gives the code: " + enable.AuthorizationUrl;
            return View("GoogleEnable", enable);
        }

        /// <summary>
        /// Enable the Google API impersonation.
        /// </summary>
        /// <param name="enable">The enable.</param>
        /// <returns>
        /// JSON to indicate whether the request was successful.
        /// </returns>
        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> GoogleEnableAsync(GoogleEnableViewModel enable)
        {
            // The code Google's consent page gave is exchanged for the tokens first.
            if (!string.IsNullOrWhiteSpace(enable?.AuthorizationCode))
                await _googleService.AuthorizeAsync(enable.AuthorizationCode, PAGoogleTokenType.AccessToken);

            // Get the settings.
            var model = await _service.GetGoogleSettingsAsync(1);
            var valResult = await _googleService.ValidateAsync(model);

            // Impersonation is enabled only after validation passes. Otherwise the validation
            // result is returned so the page can show why it failed.
            if (valResult.IsValid)
            {
                // EnableAsync receives the same model that passed validation.
                await _googleService.EnableAsync(model);
                return Json(new
                {
                    success = true,
                    enabled = true,
                    validateResult = valResult
                }, JsonRequestBehavior.DenyGet);
            }
            
            return Json(new
            {
                success = false,
                enabled = false,
                validateResult = valResult
            }, JsonRequestBehavior.DenyGet);
        }

        /// <summary>
        /// Disable the Google API impersonation.
        /// </summary>
        /// <returns>
        /// JSON to indicate whether the request was successful.
        /// </returns>
        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> GoogleDisableAsync()
        {
            // Get the settings.
            var model = await _service.GetGoogleSettingsAsync(1);
            // Disabling skips validation, and the response always reports success with enabled set
            // to false.
            await _googleService.DisableAsync(model);

            return Json(new
            {
                success = true,
                enabled = false
            }, JsonRequestBehavior.DenyGet);
        }

        /// <summary>
        /// Updates the inline.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateInline(int id, string name, string value)
        {
            var model = GetSecureSettings(id);
            var success = false;

            // When no settings are found, the call reports failure and returns the submitted value
            // unchanged.
            if (model == null)
            {
                success = false;
                return Json(new
                {
                    success,
                    value
                }, JsonRequestBehavior.DenyGet);
            }

            try
            {
                // Get all of the properties names passed from the view.
                var propList = from prop in model.GetType().GetProperties()
                               select prop.Name;

                // Iterate through all of the properties.
                foreach (var propName in propList)
                {
                    // If the property matches the name of the control being edited, update the value of the model property.
                    if (propName == name)
                    {
                        // Get the specific specification for the property being evaluated.
                        var propType = model.GetType().GetProperty(name);

                        // Only int and string properties are written. A name that matches no
                        // property, or a property of another type, changes nothing, yet success is
                        // still reported as true.
                        if (propType.PropertyType == typeof(int))
                        {
                            // Convert.ToInt32 turns a null value into 0 and throws FormatException
                            // for text that is not a number. Reading the property back sends the
                            // normalised number to the page, so "007" is returned as "7".
                            var val = Convert.ToInt32(value);
                            propType.SetValue(model, Convert.ChangeType(val, propType.PropertyType), null);

                            // Set the value of the control.
                            value = propType.GetValue(model, null).ToString();
                        }
                        else if (propType.PropertyType == typeof(string))
                        {
                            // Convert.ChangeType with a null value keeps null for string
                            // properties.
                            propType.SetValue(model, Convert.ChangeType(value, propType.PropertyType), null);
                        }
                    }
                }

                // Arbitrarily set success to true.
                success = true;
            }
            catch (ArgumentNullException argEx)
            {
                _log.Error(argEx, $"Got inline settings update POST but with an invalid argument.");
            }
            catch (InvalidCastException castEx)
            {
                _log.Error(castEx, $"Got inline settings update POST but with an invalid cast.");
            }
            catch (FormatException formatEx)
            {
                _log.Error(formatEx, $"Got inline settings update POST but with an invalid format.");
            }
            catch (TargetInvocationException targetEx)
            {
                _log.Error(targetEx, $"Got inline settings update POST but with an invalid target.");
            }
            
            // The save runs whether or not a conversion exception was caught above. Any property
            // set before the exception stays on the cached model and is saved with it.
            _service.UpdateAsync(model);

            return Json(new
            {
                success,
                value
            }, JsonRequestBehavior.DenyGet);
        }

        /// <summary>
        /// Handles the Post update of a single inline field change for Google service settings.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateInlineGoogle(int id, string name, string value)
        {
            var googleModel = GetGoogleSettings(id);
            var success = false;

            // When no Google settings are found, the call reports failure and returns the
            // submitted value unchanged.
            if (googleModel == null)
            {
                success = false;
                return Json(new
                {
                    success,
                    value
                }, JsonRequestBehavior.DenyGet);
            }

            try
            {
                // Get all of the properties names passed from the view.
                var propList = from prop in googleModel.GetType().GetProperties()
                               select prop.Name;

                // Iterate through all of the properties.
                foreach (var propName in propList)
                {
                    // If the property matches the name of the control being edited, update the value of the model property.
                    if (propName == name)
                    {
                        // Get the specific specification for the property being evaluated.
                        var propType = googleModel.GetType().GetProperty(name);

                        if (propType.PropertyType == typeof(int))
                        {
                            // This uses the same int rules as UpdateInline: a null value becomes
                            // 0, a non-numeric value throws FormatException, and the returned
                            // value is the normalised number.
                            var val = Convert.ToInt32(value);
                            propType.SetValue(googleModel, Convert.ChangeType(val, propType.PropertyType), null);

                            // Set the value of the control.
                            value = propType.GetValue(googleModel, null).ToString();
                        }
                        else if (propType.PropertyType == typeof(string))
                        {
                            propType.SetValue(googleModel, Convert.ChangeType(value, propType.PropertyType), null);
                        }
                    }
                }

                // Arbitrarily set success to true.
                success = true;
            }
            catch (ArgumentNullException argEx)
            {
                _log.Error(argEx, $"Got inline Google settings update POST but with an invalid argument.");
            }
            catch (InvalidCastException castEx)
            {
                _log.Error(castEx, $"Got inline Google settings update POST but with an invalid cast.");
            }
            catch (FormatException formatEx)
            {
                _log.Error(formatEx, $"Got inline Google settings update POST but with an invalid format.");
            }
            catch (TargetInvocationException targetEx)
            {
                _log.Error(targetEx, $"Got inline Google settings update POST but with an invalid target.");
            }

            // As in UpdateInline, the Google settings are saved whether or not the conversion
            // succeeded.
            _googleService.UpdateAsync(googleModel);

            return Json(new
            {
                success,
                value
            }, JsonRequestBehavior.DenyGet);
        }

        #region Private Methods

        /// <summary>
        /// Gets the secure settings.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        private SecureSettings GetSecureSettings(int id)
        {
            // TempData entries are removed once read, so the settings are stored back right after
            // being read. This keeps one cached object alive across requests, and each inline edit
            // changes that same object. While TempData holds a value, the id argument is not used
            // and the service is not called. The .Result call blocks the request thread until the
            // service returns.
            var returnValue = TempData["SecureSettings"] as SecureSettings ?? _service.GetSettingsAsync(id).Result;
            TempData["SecureSettings"] = returnValue;

            return returnValue;
        }

        /// <summary>
        /// Gets the google settings as stored.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        private GoogleSettings GetGoogleSettings(int id)
        {
            var returnValue = _service.GetGoogleSettingsAsync(id).Result;
            TempData["GoogleModel"] = returnValue;

            return returnValue;
        }
        #endregion
    }
}

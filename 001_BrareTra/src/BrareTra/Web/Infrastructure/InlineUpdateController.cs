using System;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Abstract: only derived controllers are instantiated.
    /// </summary>
    public abstract class InlineUpdateController : BaseController
    {
        /// <summary>
        /// The list move a list screen posts (First, Up, Down, Last, any case).
        /// </summary>
        protected PAListOrderType GetOrderActionEnumValue(string orderAction)
        {
            return (PAListOrderType)System.Enum.Parse(typeof(PAListOrderType), orderAction, true);
        }

        /// <summary>
        /// A message for the next page the user sees (TempData "Notification", with its type).
        /// </summary>
        protected void SetNotification(string message, NotificationType type)
        {
            TempData["Notification"] = message;
            TempData["NotificationType"] = type;
        }

        /// <summary>
        /// Sets the model's public property of the posted name (an inline edit) to the posted value,
        /// converted to the property's type. False when the model has no such writable property or
        /// the value doesn't convert.
        /// </summary>
        protected bool UpdateApplicationModel(object model, string name, string value)
        {
            var property = string.IsNullOrEmpty(name) ? null : model.GetType().GetProperty(name);
            if (property == null || !property.CanWrite || property.GetSetMethod() == null)
                return false;
            try
            {
                var converter = System.ComponentModel.TypeDescriptor.GetConverter(property.PropertyType);
                property.SetValue(model, value == null ? null : converter.ConvertFromInvariantString(value));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The model state's errors by field, for a JSON answer to an inline edit.
        /// </summary>
        protected object CreateModelStateErrors()
        {
            return ModelState.Where(m => m.Value.Errors.Any())
                .Select(m => new { Field = m.Key, Errors = m.Value.Errors.Select(e => e.ErrorMessage).ToArray() }).ToArray();
        }

        /// <summary>
        /// An ajax action's answer: its result (ViewActionResult) and what it is about (a failure's
        /// input errors).
        /// </summary>
        protected AjaxResult ConstructResult(string result, object data = null)
        {
            return new AjaxResult { ResultStatus = result == ViewActionResult.Success ? AjaxResultStatus.Success : AjaxResultStatus.Error, StatusMessage = result, Data = data };
        }

        /// <summary>
        /// An ajax action's answer that shows the view with the model when the site has the view,
        /// else the result's notification.
        /// </summary>
        protected AjaxResult ConstructResult(ViewResultBase view, object model, AjaxResult result)
        {
            view.ViewData.Model = model;
            return AjaxResult.CheckResult(view, result);
        }

        /// <summary>
        /// Drops the site's cached copies of changed data; the site caches only settings and the
        /// licence, so there is nothing to drop for the screens that call it.
        /// </summary>
        protected void ClearAppDataCache()
        {
        }

        /// <summary>
        /// Validates a model changed by an inline edit; a controller whose models have rules of
        /// their own overrides it.
        /// </summary>
        protected virtual ValidateResult InlineValidate(IModelValidate model, string fieldName = null)
        {
            return model.Validate();
        }
    }

    public enum NotificationType
    {
        Success,
        Warning,
        Error
    }
}

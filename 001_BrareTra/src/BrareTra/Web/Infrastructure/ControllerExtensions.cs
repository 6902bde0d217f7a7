using System;
using System.IO;
using System.Web.Mvc;

namespace BrareTra.Web.Infrastructure
{
    public static class ControllerExtensions
    {
        /// <summary>
        /// A partial view of the controller rendered with the given model, as HTML text (a form sent back inside JSON).
        /// </summary>
        public static string RenderRazorViewToString(this Controller controller, string viewName, object model)
        {
            controller.ViewData.Model = model;
            var view = ViewEngines.Engines.FindPartialView(controller.ControllerContext, viewName).View;
            using (var writer = new StringWriter())
            {
                view.Render(new ViewContext(controller.ControllerContext, view, controller.ViewData, controller.TempData, writer), writer);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Turns a device's data into the settings model of the controller's configuration form
        /// (ViewModels.{controller}.EditCustomViewModel): each member of the model takes the data's
        /// member of the same name.
        /// </summary>
        public static Func<object, object> GetSettingsModelMapping(this Controller controller)
        {
            var name = controller.GetType().Name;
            var modelType = controller.GetType().Assembly.GetType("BrareTra.RALNOTEC.Web.ViewModels." + name.Substring(0, name.Length - "Controller".Length) + ".EditCustomViewModel", true);
            return data =>
            {
                var model = Activator.CreateInstance(modelType);
                foreach (var property in modelType.GetProperties())
                {
                    var source = data.GetType().GetProperty(property.Name);
                    if (source != null && property.CanWrite && property.PropertyType.IsAssignableFrom(source.PropertyType))
                        property.SetValue(model, source.GetValue(data));
                }
                return model;
            };
        }
    }
}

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
    }
}

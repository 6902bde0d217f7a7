/*
 * Creates the concrete report parameter view model before MVC binds its properties. It reads the
 * posted ParameterType value and builds the model through the matching BaseParameterMapper, as
 * ReportParameterFactory.CreateViewModel does.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;
using System;
using System.Web;
using System.Web.Mvc;
using System.Linq.Expressions;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    /// <summary>
    /// Custom model binder for report parameters.
    /// Handles all ReportParameter view models.
    /// </summary>
    public class ReportParameterModelBinder : PAModelBinder
    {
       protected override object CreateModel(ControllerContext controllerContext, ModelBindingContext bindingContext, Type modelType)
        {
            // No prefix is passed, so the bare ParameterType form key is read whatever the binding
            // context's model name.
            ReportParameterKind parameterType = (ReportParameterKind)controllerContext.HttpContext.Request.Form[this.GetPropertyName(i => i.ParameterType)].ToSafeInt();
            Type type = parameterType.GetViewModelType();

            // Instantiate Generic mapping via the Type parameter
            var baseMapperType = typeof(BaseParameterMapper<>);
            var concreteType = baseMapperType.MakeGenericType(type);
            dynamic mapper = Activator.CreateInstance(concreteType);

            return mapper.CreateViewModel(); ;
        }

        private string GetPropertyName(Expression<Func<BaseReportParameterViewModel, object>> expression, string prefix = null)
        {
            // Joins the prefix and the name from the expression with a dot; a null or empty prefix
            // returns the name alone.
            return string.IsNullOrEmpty(prefix) ? expression.PropertyName() : prefix + "." + expression.PropertyName();
        }

    }
}

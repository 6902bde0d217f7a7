using System;
using System.Linq.Expressions;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    /// <summary>
    /// What the report parameter binder (ReportParameterModelBinder) reads: the view model of a
    /// parameter kind, a posted number, a property's name.
    /// </summary>
    public static class ReportParameterViewModelTypes
    {
        /// <summary>
        /// The Parameter*ViewModel whose ParameterType is the kind; a kind without an editor throws.
        /// </summary>
        public static Type GetViewModelType(this ReportParameterKind type)
        {
            switch (type)
            {
                case ReportParameterKind.String: return typeof(ParameterStringViewModel);
                case ReportParameterKind.Number: return typeof(ParameterNumberViewModel);
                case ReportParameterKind.Bool: return typeof(ParameterBoolViewModel);
                case ReportParameterKind.DateRange: return typeof(ParameterDateRangeViewModel);
                case ReportParameterKind.Selectable: return typeof(ParameterSelectableViewModel);
                case ReportParameterKind.Company: return typeof(ParameterCompanyViewModel);
                case ReportParameterKind.Group: return typeof(ParameterGroupViewModel);
                default: throw new ArgumentOutOfRangeException("type", type, "No editor for this kind of report parameter.");
            }
        }

        /// <summary>
        /// The number the text holds; 0 for none or text that is no number.
        /// </summary>
        public static int ToSafeInt(this string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : 0;
        }

        /// <summary>
        /// The name of the property the expression reads (through a boxing conversion for a value type).
        /// </summary>
        public static string PropertyName<T>(this Expression<Func<T, object>> expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            return ((MemberExpression)body).Member.Name;
        }
    }

    /// <summary>
    /// Makes the empty view model of a parameter kind (the binder picks TModel by the posted kind).
    /// </summary>
    public class BaseParameterMapper<TModel> where TModel : BaseReportParameterViewModel, new()
    {
        public TModel CreateViewModel()
        {
            return new TModel();
        }
    }
}

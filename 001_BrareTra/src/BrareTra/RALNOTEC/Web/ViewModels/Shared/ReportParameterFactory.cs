/*
 * Converts report parameters between domain and view-model form by their ReportParameterKind.
 * Dynamic dispatch picks the concrete mapper or overload at run time, and list order is kept.
 */
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public abstract partial class ReportParameterFactory
    {
        public static BaseReportParameterViewModel CreateViewModel(ReportParameterKind type)
        {
            // Instantiate Generic mapping via the Type parameter
            var baseMapperType = typeof(BaseParameterMapper<>);
            // GetViewModelType supplies the type argument, so Activator needs the closed mapper to
            // have a public parameterless constructor, and the dynamic call binds CreateViewModel
            // at run time.
            var concreteType = baseMapperType.MakeGenericType(type.GetViewModelType());
            dynamic mapper = Activator.CreateInstance(concreteType);

            return mapper.CreateViewModel();
        }

        public static List<BaseReportParameterViewModel> MapToModel(List<ReportParameter> source, DateTimePreference dateTimePreferences)
        {
            // Casting to dynamic picks the MapToModel overload by each element's runtime type;
            // results not derived from BaseReportParameterViewModel become null, and a null list
            // throws.
            return source.Cast<dynamic>()
                         .Select(s => ReportParameterFactory.MapToModel((ReportParameterKind)s.ParameterType, s, dateTimePreferences))
                         .Select(m => m as BaseReportParameterViewModel)
                         .ToList();
        }

        public static List<ReportParameter> MapToDomain(List<BaseReportParameterViewModel> source, DateTimePreference dateTimePreferences)
        {
            List<ReportParameter> result = new List<ReportParameter>();

            source.ToList().ForEach(item =>
            {
                // The dynamic cast makes MapViewModelToParameter resolve on the item's concrete
                // view-model type, and an empty source gives an empty list.
                var dropDownItem = (dynamic)item;

                result.Add(ReportParameterFactory.MapViewModelToParameter(item.ParameterType, dropDownItem, dateTimePreferences));
            });

            return result;

        }
    }
}

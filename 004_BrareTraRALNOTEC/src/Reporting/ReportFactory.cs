using System;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting.Parameters;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// Defines a factory for a report and parameter
    /// </summary>
    public abstract class ReportFactory
    {
        /// <summary>
        /// Converts the specified <see cref="ReportParameter"/> to its derived type
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static object ToDerived(ReportParameter source)
        {
            // The source is serialised and then deserialised as the concrete type, so only
            // properties whose JSON names match carry across. A null source throws a
            // NullReferenceException here.
            switch (source.ParameterType)
            {
                case EvnoNiaParameterType.Site:
                    // The ParameterType in the source decides the target type. No check is made
                    // that the JSON really belongs to that type, and unknown members are dropped.
                    return  JsonConvert.DeserializeObject<ParameterSite>(source.ToJson());
                case EvnoNiaParameterType.StartDate:
                    return JsonConvert.DeserializeObject<ParameterStartDate>(source.ToJson());
                case EvnoNiaParameterType.EndDate:
                    return JsonConvert.DeserializeObject<ParameterEndDate>(source.ToJson());
                case EvnoNiaParameterType.Workgroup:
                    return JsonConvert.DeserializeObject<ParameterWorkgroup>(source.ToJson());
                case EvnoNiaParameterType.User:
                    return JsonConvert.DeserializeObject<ParameterUser>(source.ToJson());
                case EvnoNiaParameterType.Device:
                    return JsonConvert.DeserializeObject<ParameterDevice>(source.ToJson());
                case EvnoNiaParameterType.ByOption:
                    return JsonConvert.DeserializeObject<ParameterByOption>(source.ToJson());
                case EvnoNiaParameterType.PageSize:
                    return JsonConvert.DeserializeObject<ParameterPageSize>(source.ToJson());
                case EvnoNiaParameterType.Department:
                    return JsonConvert.DeserializeObject<ParameterDepartment>(source.ToJson());
                case EvnoNiaParameterType.JobType:
                    return JsonConvert.DeserializeObject<ParameterJobType>(source.ToJson());
                case EvnoNiaParameterType.Rows:
                    return JsonConvert.DeserializeObject<ParameterRows>(source.ToJson());
                case EvnoNiaParameterType.Columns:
                    return JsonConvert.DeserializeObject<ParameterColumns>(source.ToJson());
                case EvnoNiaParameterType.Axis:
                    return JsonConvert.DeserializeObject<ParameterAxis>(source.ToJson());
                case EvnoNiaParameterType.Api:
                    return JsonConvert.DeserializeObject<ParameterApi>(source.ToJson());
                case EvnoNiaParameterType.ApiVersion:
                    return JsonConvert.DeserializeObject<ParameterApiVersion>(source.ToJson());
                case EvnoNiaParameterType.LimitRecords:
                    return JsonConvert.DeserializeObject<ParameterLimitRecords>(source.ToJson());
                case EvnoNiaParameterType.SortColumn:
                    return JsonConvert.DeserializeObject<ParameterSortColumn>(source.ToJson());
                case EvnoNiaParameterType.SortDirection:
                    return JsonConvert.DeserializeObject<ParameterSortDirection>(source.ToJson());
                case EvnoNiaParameterType.MeanNumbers:
                    return JsonConvert.DeserializeObject<ParameterMeanNumbers>(source.ToJson());
                case EvnoNiaParameterType.Incremental:
                    return JsonConvert.DeserializeObject<ParameterIncremental>(source.ToJson());
                case EvnoNiaParameterType.SortDevicesBy:
                    return JsonConvert.DeserializeObject<ParameterSortDevicesBy>(source.ToJson());
                case EvnoNiaParameterType.Printer:
                    return JsonConvert.DeserializeObject<ParameterPrinter>(source.ToJson());
                case EvnoNiaParameterType.Analysis:
                    return JsonConvert.DeserializeObject<ParameterAnalysis>(source.ToJson());
                case EvnoNiaParameterType.ValidateUser:
                    return JsonConvert.DeserializeObject<ParameterValidateUser>(source.ToJson());
                case EvnoNiaParameterType.BillingCode:
                    return JsonConvert.DeserializeObject<ParameterBillingCode>(source.ToJson());
                case EvnoNiaParameterType.PaperSize:
                    return JsonConvert.DeserializeObject<ParameterPaperSize>(source.ToJson());
                case EvnoNiaParameterType.Review:
                    return JsonConvert.DeserializeObject<ParameterReview>(source.ToJson());
                case EvnoNiaParameterType.Company:
                    return JsonConvert.DeserializeObject<ParameterCompany>(source.ToJson());
                case EvnoNiaParameterType.ReportMode:
                    return JsonConvert.DeserializeObject<ParameterReportMode>(source.ToJson());
                case EvnoNiaParameterType.FolderType:
                    return JsonConvert.DeserializeObject<ParameterFolderType>(source.ToJson());
                default:
                    // Any parameter type without a case throws. A new parameter type needs its own
                    // case here before it can be converted.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Converts the specified <see cref="ReportParameter"/> to its derived type
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T ToDerived<T>(ReportParameter source) where T:ReportParameter
        {
            // The cast throws InvalidCastException when T does not match the type picked from
            // ParameterType. For example, a Site parameter asked for as ParameterUser fails here.
            return (T)ToDerived(source);
        }
    }
}

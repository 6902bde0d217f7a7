/*
 * Turns a base ReportParameter into the concrete parameter class named by its ParameterType, by
 * writing it out with ToJson and deserializing that JSON as the target class. The non-generic
 * method does the mapping, and the generic one casts its result for callers that know the expected
 * type. Each call returns a new object built from the JSON, so changes to it do not reach the
 * source parameter.
 */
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
            // A null source throws NullReferenceException here. Only JSON properties whose names
            // match the target class are filled, and others keep the target's defaults. A new
            // ReportParameterKind value needs its own case here, otherwise it falls to the default
            // branch.
            switch (source.ParameterType)
            {
                // Each kind maps to exactly one parameter class, and the choice depends only on
                // ParameterType, not on which properties the JSON happens to contain.
                case ReportParameterKind.Site:
                    return  JsonConvert.DeserializeObject<ParameterSite>(source.ToJson());
                case ReportParameterKind.StartDate:
                    return JsonConvert.DeserializeObject<ParameterStartDate>(source.ToJson());
                case ReportParameterKind.EndDate:
                    return JsonConvert.DeserializeObject<ParameterEndDate>(source.ToJson());
                case ReportParameterKind.Workgroup:
                    return JsonConvert.DeserializeObject<ParameterWorkgroup>(source.ToJson());
                case ReportParameterKind.User:
                    return JsonConvert.DeserializeObject<ParameterUser>(source.ToJson());
                case ReportParameterKind.Device:
                    return JsonConvert.DeserializeObject<ParameterDevice>(source.ToJson());
                case ReportParameterKind.ByOption:
                    return JsonConvert.DeserializeObject<ParameterByOption>(source.ToJson());
                case ReportParameterKind.PageSize:
                    return JsonConvert.DeserializeObject<ParameterPageSize>(source.ToJson());
                case ReportParameterKind.Department:
                    return JsonConvert.DeserializeObject<ParameterDepartment>(source.ToJson());
                case ReportParameterKind.JobType:
                    return JsonConvert.DeserializeObject<ParameterJobType>(source.ToJson());
                case ReportParameterKind.Rows:
                    return JsonConvert.DeserializeObject<ParameterRows>(source.ToJson());
                case ReportParameterKind.Columns:
                    return JsonConvert.DeserializeObject<ParameterColumns>(source.ToJson());
                case ReportParameterKind.Axis:
                    return JsonConvert.DeserializeObject<ParameterAxis>(source.ToJson());
                case ReportParameterKind.Api:
                    return JsonConvert.DeserializeObject<ParameterApi>(source.ToJson());
                case ReportParameterKind.ApiVersion:
                    return JsonConvert.DeserializeObject<ParameterApiVersion>(source.ToJson());
                case ReportParameterKind.LimitRecords:
                    return JsonConvert.DeserializeObject<ParameterLimitRecords>(source.ToJson());
                case ReportParameterKind.SortColumn:
                    return JsonConvert.DeserializeObject<ParameterSortColumn>(source.ToJson());
                case ReportParameterKind.SortDirection:
                    return JsonConvert.DeserializeObject<ParameterSortDirection>(source.ToJson());
                case ReportParameterKind.MeanNumbers:
                    return JsonConvert.DeserializeObject<ParameterMeanNumbers>(source.ToJson());
                case ReportParameterKind.Incremental:
                    return JsonConvert.DeserializeObject<ParameterIncremental>(source.ToJson());
                case ReportParameterKind.SortDevicesBy:
                    return JsonConvert.DeserializeObject<ParameterSortDevicesBy>(source.ToJson());
                case ReportParameterKind.Printer:
                    return JsonConvert.DeserializeObject<ParameterPrinter>(source.ToJson());
                case ReportParameterKind.Analysis:
                    return JsonConvert.DeserializeObject<ParameterAnalysis>(source.ToJson());
                case ReportParameterKind.ValidateUser:
                    return JsonConvert.DeserializeObject<ParameterValidateUser>(source.ToJson());
                case ReportParameterKind.BillingCode:
                    return JsonConvert.DeserializeObject<ParameterBillingCode>(source.ToJson());
                case ReportParameterKind.PaperSize:
                    return JsonConvert.DeserializeObject<ParameterPaperSize>(source.ToJson());
                case ReportParameterKind.Review:
                    return JsonConvert.DeserializeObject<ParameterReview>(source.ToJson());
                // Example: a parameter whose ParameterType is Company comes back as a
                // ParameterCompany. Its CompanyId is read from a matching key in the JSON if
                // present and otherwise stays null.
                case ReportParameterKind.Company:
                    return JsonConvert.DeserializeObject<ParameterCompany>(source.ToJson());
                case ReportParameterKind.ReportMode:
                    return JsonConvert.DeserializeObject<ParameterReportMode>(source.ToJson());
                case ReportParameterKind.FolderType:
                    return JsonConvert.DeserializeObject<ParameterFolderType>(source.ToJson());
                // Any kind without a case, including a value cast from an undefined number, throws
                // ArgumentOutOfRangeException with no parameter name.
                default:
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
            // The cast throws InvalidCastException when T does not match the class chosen by
            // ParameterType, for example asking for ParameterSite from a Company parameter. A kind
            // with no case throws ArgumentOutOfRangeException before the cast is reached.
            return (T)ToDerived(source);
        }
    }
}

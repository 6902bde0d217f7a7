/*
 * Defines how job search criteria turn from the view model into pending-job search criteria. A
 * static constructor registers one SafeMapper map that casts the user, group, printer, range and
 * custom date values to the domain's types and sends the printer fields to the device fields.
 * MapToDomain leaves the domain criteria untouched.
 */
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using System;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.PendingJob
{
    public class SearchCriteriaMapper : BaseModelMapper<JobSearchCriteriaViewModel, PendingJobSearchCriteria>
    {
        private readonly DateTimePreference _dateTimePreference;

        public SearchCriteriaMapper(DateTimePreference dateTimePreference)
        {
            _dateTimePreference = dateTimePreference;
        }

        /// <summary>
        /// Runs once, before the first use of the class, so the map is registered before any
        /// instance is created.
        /// </summary>
        static SearchCriteriaMapper()
        {
            // UI to Domain
            SafeMapper.CreateMap<JobSearchCriteriaViewModel, PendingJobSearchCriteria>()
                .ForMember(m => m.UserId, opt => opt.MapFrom(s => (int)s.UserId))
                .ForMember(m => m.UserGroupId, opt => opt.MapFrom(s => (int)s.UserGroupId))
                .ForMember(m => m.DeviceId, opt => opt.MapFrom(s => (int)s.PrinterId))
                .ForMember(m => m.DeviceGroupId, opt => opt.MapFrom(s => (long)s.PrinterGroupId))
                .ForMember(m => m.DateRange, opt => opt.MapFrom(s => (PADateRangeType)s.RangeType))
                .ForMember(m => m.FromUtcDate, opt => opt.MapFrom(s => (DateTime)s.CustomFromDate))
                .ForMember(m => m.ToUtcDate, opt => opt.MapFrom(s => (DateTime)s.CustomToDate));
        }

        public override void MapToDomain(PendingJobSearchCriteria existingDomain, JobSearchCriteriaViewModel model)
        {
            // Not fully supported for now
        }
    }
}

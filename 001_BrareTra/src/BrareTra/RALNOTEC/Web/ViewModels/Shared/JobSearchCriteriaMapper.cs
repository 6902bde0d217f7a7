/*
 * Converts job search criteria between the view model and the domain object in both directions.
 * Dates are converted between the user's local time and UTC by the date-time preference given to
 * the constructor. MapToDomain copies the text filters, wraps the dates and page limits in range
 * objects, and maps only the custom field rows that hold criteria. MapToModel reverses this and
 * maps every custom field row.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using System.Linq;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
		/// <summary>
		/// A mapper that maps a job search criteria view model to a non person related domain object and vica versa.
		/// </summary>
		public class JobSearchCriteriaMapper : BaseModelMapper<JobSearchCriteriaViewModel, JobSearchCriteria>
		{
				/// <summary>
				/// Used by both directions, so the local-to-UTC date conversion and its reverse
				/// follow the same preference.
				/// </summary>
				private readonly DateTimePreference _dateTimePreference;

				/// <summary>
				/// Construct a new instance of this class.
				/// </summary>
				/// <param name="dateTimePreference"></param>
				public JobSearchCriteriaMapper(DateTimePreference dateTimePreference)
				{
						_dateTimePreference = dateTimePreference;
				}

				/// <summary>
				/// Maps an existing domain object, the model passed.
				/// </summary>
				/// <param name="existingDomain"></param>
				/// <param name="model"></param>
				public override void MapToDomain(JobSearchCriteria existingDomain, JobSearchCriteriaViewModel model)
				{
						existingDomain.ClientName = model.ClientName;
						existingDomain.ComputerName = model.ComputerName;
						existingDomain.MachineName = model.MachineName;
						// The view model's user and department captions map to the domain's User
						// and ComputerDepartment, and back again in MapToModel.
						existingDomain.User = model.UserCaption;
						// Start and end go to UTC here, and MapToModel turns them back into local
						// dates.
						existingDomain.DateRange = new PADateRange
						{
								DateRangeType = model.DateRangeType,
								Start = _dateTimePreference.GetUTCDateFromLocalDateString(model.StartDate),
								End = _dateTimePreference.GetUTCDateFromLocalDateString(model.EndDate)
						};
						// The nullable minimum and maximum page counts are copied unchanged, so a
						// blank box stays null.
						existingDomain.PageCount = new PANumberRange
						{
								Start = model.MinimumPages,
								End = model.MaximumPages
						};
						existingDomain.DocumentName = model.DocumentName;
						existingDomain.ClientIP = model.ClientIP;
						existingDomain.ComputerDepartment = model.ComputerCaption;
						var customFieldMapper = new JobCustomFieldSearchCriteriaMapper();
						// A row is kept if its parent field or its child field has criteria. For
						// example, a row with FieldId 3 and no value but ChildFieldId 5 with
						// SelectedChildValueId 7 is kept. The query is lazy, so rows are mapped
						// only when JobCustomFieldSearches is enumerated.
						existingDomain.JobCustomFieldSearches = model.JobCustomFieldSearchCriteria.Where(c => c.HasCriteria || c.HasChildCriteria).Select(c =>
						{
								var domainModel = customFieldMapper.MapToDomain(c);
								return domainModel;
						});
						existingDomain.ManagementViewId = model.ManagementViewId;
				}

				/// <summary>
				/// Maps an existing view model, the model passed.
				/// </summary>
				/// <param name="existingModel"></param>
				/// <param name="domainModel"></param>
				public override void MapToModel(JobSearchCriteriaViewModel existingModel, JobSearchCriteria domainModel)
				{
						existingModel.ClientName = domainModel.ClientName;
						existingModel.ComputerName = domainModel.ComputerName;
						existingModel.MachineName = domainModel.MachineName;
						existingModel.UserCaption = domainModel.User;
						existingModel.DateRangeType = domainModel.DateRange.DateRangeType;
						existingModel.StartDate = _dateTimePreference.GetLocalDateFromUTCDateString(domainModel.DateRange.Start);
						existingModel.EndDate = _dateTimePreference.GetLocalDateFromUTCDateString(domainModel.DateRange.End);
						existingModel.MinimumPages = domainModel.PageCount.Start;
						existingModel.MaximumPages = domainModel.PageCount.End;
						existingModel.DocumentName = domainModel.DocumentName;
						existingModel.ClientIP = domainModel.ClientIP;
						existingModel.ComputerCaption = domainModel.ComputerDepartment;
						// Every domain row is mapped without filtering, and the mapping is
						// deferred until the result is enumerated.
						existingModel.JobCustomFieldSearchCriteria = domainModel.JobCustomFieldSearches.Select(c =>
						{
								var viewModel = new JobCustomFieldSearchCriteriaMapper().MapToModel(c);
								return viewModel;
						});
						existingModel.ManagementViewId = domainModel.ManagementViewId;
				}
		}
}

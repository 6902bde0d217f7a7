using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
		/// <summary>
		/// A mapper that maps a job custom field search criteria view model to a non person related domain object and vica versa.
		/// </summary>
		public class JobCustomFieldSearchCriteriaMapper : BaseModelMapper<JobCustomFieldSearchCriteriaViewModel, JobCustomFieldSearchCriteria>
		{
				/// <summary>
				/// Maps an existing domain object, the model passed.
				/// </summary>
				/// <param name="existingDomain"></param>
				/// <param name="model"></param>
				public override void MapToDomain(JobCustomFieldSearchCriteria existingDomain, JobCustomFieldSearchCriteriaViewModel model)
				{
						// Only the four identifiers are copied to the domain object. Captions and
						// search text are left as they are, so any text search entered in the view
						// model never reaches the domain criteria through this method.
						existingDomain.ChildFieldId = model.ChildFieldId;
						existingDomain.FieldId = model.FieldId;
						existingDomain.SelectedValueId = model.SelectedValueId;
						existingDomain.SelectedChildValueId = model.SelectedChildValueId;
				}

				/// <summary>
				/// Maps an existing view model, the model passed.
				/// </summary>
				/// <param name="existingModel"></param>
				/// <param name="domainModel"></param>
				public override void MapToModel(JobCustomFieldSearchCriteriaViewModel existingModel, JobCustomFieldSearchCriteria domainModel)
				{
						// The model side takes the identifiers, captions and search texts, so a
						// round trip from view model to domain and back loses the captions and
						// search text unless the domain object already held them.
						existingModel.SelectedValueId = domainModel.SelectedValueId;
						existingModel.SelectedValueCaption = domainModel.SelectedValueCaption;
						existingModel.ValueSearchText = domainModel.ValueSearchText;
						existingModel.ChildFieldCaption = domainModel.ChildFieldCaption;
						existingModel.ChildFieldId = domainModel.ChildFieldId;
						existingModel.SelectedChildValueId = domainModel.SelectedChildValueId;
						existingModel.SelectedChildValueCaption = domainModel.SelectedChildValueCaption;
						existingModel.ChildValueSearchText = domainModel.ChildValueSearchText;
						existingModel.FieldCaption = domainModel.FieldCaption;
						existingModel.FieldId = domainModel.FieldId;
				}
		}
}

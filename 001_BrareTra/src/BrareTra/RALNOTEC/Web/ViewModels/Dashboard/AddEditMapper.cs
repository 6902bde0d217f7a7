/*
 * Copies a dashboard component's editable fields between the add/edit form model and the domain
 * object, in both directions, through the base mapper's two overrides. MapToDomain writes into an
 * existing component and leaves its id alone, while MapToModel also copies the id so the form can
 * post it back.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.Dashboard
{
    public class AddEditMapper : BaseModelMapper<AddEditViewModel, DashboardComponent>
    {
        #region Fields
        private readonly DateTimePreference dateTimePreference;
        #endregion
        #region Constructors
        public AddEditMapper(DateTimePreference dateTimePreference)
        {
        }
        #endregion

        #region Methods
        public override void MapToDomain(DashboardComponent existingDomain, AddEditViewModel model)
        {
            // The title is trimmed before it is stored, so "  Sales " is saved as "Sales"; a null
            // Title throws here.
            existingDomain.Title = model.Title.Trim();
            existingDomain.TemplateSchema = model.SelectedTemplateResourceName;
            existingDomain.Ordinal = model.Position;
        }

        public override void MapToModel(AddEditViewModel existingModel, DashboardComponent domainModel)
        {
            existingModel.DashboardComponentId = domainModel.DashboardComponentId;
            existingModel.Title = domainModel.Title;
            existingModel.Position = domainModel.Ordinal;
            existingModel.SelectedTemplateResourceName = domainModel.TemplateSchema;
        }
        #endregion
    }
}

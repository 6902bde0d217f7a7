/*
 * Copies a new custom field value's form onto the stored value and back. The budget is cleared
 * when the form does not use one, and a missing budget is reported as zero. Cost modifiers go
 * through EditValueMapper in both directions, so the create and edit forms turn modifiers into
 * stored figures the same way.
 */
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomField
{

    public class CreateValueMapper : BaseModelMapper<CreateValueViewModel, CustomFieldValue>
    {
        public override void MapToDomain(CustomFieldValue existingDomain, CreateValueViewModel model)
        {
            existingDomain.FieldId = model.FieldId;
            existingDomain.ParentValueId = model.ParentValueId;
            existingDomain.Code = model.Code;
            existingDomain.Description = model.Description;
            existingDomain.IsActive = model.IsActive;
            existingDomain.UseBudget = model.UseBudget;
            // With UseBudget false the stored budget becomes null whatever the form held; e.g.
            // UseBudget false and BudgetRemaining 50 stores null.
            existingDomain.BudgetRemaining = model.UseBudget ? model.BudgetRemaining : (decimal?)null;
            // The form's cost modifier is read as the edit form's is.
            existingDomain.Modifier = new EditValueMapper().MapToDomain(new EditValueViewModel { CostModifier = model.CostModifier }).Modifier;
        }

        public override void MapToModel(CreateValueViewModel existingModel, CustomFieldValue domainModel)
        {
            existingModel.FieldId = domainModel.FieldId;
            existingModel.ParentValueId = domainModel.ParentValueId;
            existingModel.Code = domainModel.Code;
            existingModel.Description = domainModel.Description;
            existingModel.IsActive = domainModel.IsActive;
            existingModel.UseBudget = domainModel.UseBudget;
            // A null stored budget shows on the form as 0. Mapping back with UseBudget false
            // yields null again.
            existingModel.BudgetRemaining = domainModel.BudgetRemaining ?? 0;
            // The stored modifier is turned into the form's cost inputs by EditValueMapper, as the
            // edit form's is.
            existingModel.CostModifier = new EditValueMapper().MapToModel(domainModel).CostModifier;
        }
    }

}

using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// A mapping class to map a custom field from Db model to UI model.
    /// </summary>
    public class CustomFieldMapper : BaseModelMapper<CustomField, BrareTra.RALNOTEC.Models.CustomField>
    {
        #region Overrides of BaseModelMapper<CustomField,BrareTra.RALNOTEC.Models.CustomField>

        /// <summary>
        /// Called to map to the model from EF for Mvc.
        /// </summary>
        /// <param name="existingModel">The MVC Model</param>
        /// <param name="domainModel">The EF domain to be updated.</param>
        public override void MapToModel(CustomField existingModel, BrareTra.RALNOTEC.Models.CustomField domainModel)
        {
            existingModel.Id = domainModel.FieldId;
            existingModel.Name = domainModel.Caption;
            existingModel.Type = domainModel.FieldType;
            existingModel.ParentId = domainModel.LinkParentId;
            existingModel.ChildId = domainModel.LinkChildId;
        }

        /// <summary>
        /// Called to map to the domain model (back to Entity Framework).
        /// </summary>
        /// <param name="existingDomain">The EF domain to be updated.</param>
        /// <param name="model">The model being updated in the domain.</param>
        public override void MapToDomain(BrareTra.RALNOTEC.Models.CustomField existingDomain, CustomField model)
        {
            
        }

        #endregion Overrides of BaseModelMapper<CustomField,BrareTra.RALNOTEC.Models.CustomField>
    }
}

namespace BrareTra.RALNOTEC.Web.ViewModels.JobMerge
{
    using BrareTra.RALNOTEC.Common;
    using BrareTra.RALNOTEC.DataLayer;
    using BrareTra.RALNOTEC.JobMerge;

    /// <summary>
    /// Maps CustomFieldViewModel to CustomFieldMergeCode and vice versa.
    /// </summary>
    public class CustomFieldMergeCodeMapper : BaseModelMapper<CustomFieldViewModel, CustomFieldMergeCode>
    {
        #region Methods
        /// <summary>
        /// Maps a CustomFieldMergeCode to a CustomFieldViewModel.
        /// </summary>
        /// <param name="existingModel">The view model to map into.</param>
        /// <param name="domainModel">The merge code to map from.</param>
        public override void MapToModel(CustomFieldViewModel existingModel, CustomFieldMergeCode domainModel)
        {
            base.MapToModel(existingModel, domainModel);
        }

        /// <summary>
        /// Maps a CustomFieldViewModel to a CustomFieldMergeCode.
        /// </summary>
        /// <param name="existingDomain">The merge code to map into.</param>
        /// <param name="model">The view model to map from.</param>
        public override void MapToDomain(CustomFieldMergeCode existingDomain, CustomFieldViewModel model)
        {
            base.MapToDomain(existingDomain, model);
        }
        #endregion Methods
    }
}

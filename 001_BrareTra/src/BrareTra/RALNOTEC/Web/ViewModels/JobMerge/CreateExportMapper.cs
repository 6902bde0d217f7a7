namespace BrareTra.RALNOTEC.Web.ViewModels.JobMerge
{
    using System.Collections.Generic;
    using System.Linq;
    using BrareTra.RALNOTEC.Common;
    using BrareTra.RALNOTEC.DataLayer;
    using BrareTra.RALNOTEC.ImportExport;
    using BrareTra.RALNOTEC.JobMerge;
    using BrareTra.RALNOTEC.JobMerge.Resources;
    using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

    /// <summary>
    /// Maps CreateExportViewModel to JobMergeExporter and vice versa.
    /// </summary>
    public class CreateExportMapper : BaseModelMapper<CreateExportViewModel, JobMergeExporter>
    {
        #region Fields
        /// <summary>
        /// Used only when custom field availability has not been cached yet.
        /// </summary>
        private ICustomFieldService customFieldService;

        /// <summary>
        /// Null until the first MapToModel call; after that the cached answer is reused for every
        /// later call on this mapper instance, whatever exporter type is passed.
        /// </summary>
        private bool? haveCustomFields;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// CreateExportMapper
        /// </summary>
        /// <param name="fieldService">The service used to look up custom fields.</param>
        public CreateExportMapper(
            ICustomFieldService fieldService)
        {
            this.customFieldService = fieldService;
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Map a JobMergeExporter to a CreateExportViewModel.
        /// </summary>
        /// <param name="existingModel">The existing CreateExportViewModel instance to which to map the JobMergeExporter.</param>
        /// <param name="domainModel">The JobMergeExporter object that is to be mapped.</param>
        public override void MapToModel(CreateExportViewModel existingModel, JobMergeExporter domainModel)
        {
            // Copies the matching exporter values onto the view model first; HaveCustomFields is
            // set after this, so the copy cannot leave it at a stale value.
            this.MapInto(domainModel, ref existingModel);
            if (!this.haveCustomFields.HasValue)
            {
                IEnumerable<string> noAssociatedMergeCodes;
                // The out list holds the merge codes that have no association for this job type;
                // only this list is read here.
                this.customFieldService.GetAssociatedMergeCodes(domainModel.JobMergeExporterType.ToJobType(), out noAssociatedMergeCodes);
                // Custom fields count as available unless "FULLCF" is among the unassociated
                // codes. For example, a list of { "FULLCF" } gives false, and an empty list gives
                // true.
                this.haveCustomFields = !noAssociatedMergeCodes.Contains("FULLCF");
            }
            existingModel.HaveCustomFields = this.haveCustomFields.Value;
        }


        /// <summary>
        /// Maps a CreateExportViewModel to a JobMergeExporter.
        /// </summary>
        /// <param name="existingDomain">An existing JobMergeExporter instance to which to map the specified view model.</param>
        /// <param name="model">The CreateExportViewModel instance that is to be mapped.</param>
        public override void MapToDomain(JobMergeExporter existingDomain, CreateExportViewModel model)
        {
            // Only the properties that MapInto copies are written; HaveCustomFields is never sent
            // back to the domain object.
            this.MapInto(model, ref existingDomain);
        }
        #endregion Methods
    }
}

/*
 * Maps between CreateImportViewModel and JobMergeImporter in both directions by handing each call
 * straight to BaseModelMapper, so all mapping behaviour comes from the base class; the instance
 * also keeps a custom field service supplied when it is constructed.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.JobMerge;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobMerge
{
    /// <summary>
    /// Extends the generated model mapper to handle mapping of much more complex JobMergeImporter and CreateImportViewModel models
    /// </summary>
    public class CreateImportMapper : BaseModelMapper<CreateImportViewModel, JobMergeImporter>
    {
        private ICustomFieldService _customFieldService;
        private bool? _fussyDateLoading;

        public CreateImportMapper(ICustomFieldService fieldService)
        {
            // Stores the service exactly as passed in; the constructor does not check it for null.
            _customFieldService = fieldService;
        }
        public override void MapToModel(CreateImportViewModel existingModel, JobMergeImporter domainModel)
        {
            base.MapToModel(existingModel, domainModel);
        }
        
        public override void MapToDomain(JobMergeImporter existingDomain, CreateImportViewModel model)
        {
            base.MapToDomain(existingDomain, model);
        }
    }
}

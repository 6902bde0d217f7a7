/*
 * Pairs the job merge import edit form with a JobMergeImporter; all three methods have empty
 * bodies, so none of them changes either object.
 */
using System.Web;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.JobMerge;
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BaseImportSourceViewModel = BrareTra.RALNOTEC.Web.ViewModels.ImportExport.BaseImportSourceViewModel;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobMerge
{
    public class EditImportMapper : BaseModelMapper<EditImportViewModel, JobMergeImporter>
    {
        /// <summary>
        /// Not an override, so it runs only when called by name; it takes the ImportExport source
        /// model that the alias above selects.
        /// </summary>
        public void MapSourceToDomain(JobMergeImporter existingDomain, BaseImportSourceViewModel model)
        {
        }

        public override void MapToModel(EditImportViewModel existingModel, JobMergeImporter domainModel)
        {
        }

        public override void MapToDomain(JobMergeImporter existingDomain, EditImportViewModel model)
        {
        }
    }
}

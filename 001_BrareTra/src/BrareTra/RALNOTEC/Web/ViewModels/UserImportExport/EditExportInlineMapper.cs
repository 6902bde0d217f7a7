/*
 * Mapper between the edit export view model and the base exporter whose two mapping methods have
 * empty bodies, so calls leave both objects as they are.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Common.Validation;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.UserImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    public class EditExportInlineMapper : BaseAbstractDomainModelMapper<EditExportViewModel, BaseUserExporter>
    {
        public override void MapToDomain(BaseUserExporter existingDomain, EditExportViewModel model)
        {
        }

        public override void MapToModel(EditExportViewModel existingModel, BaseUserExporter domainModel)
        {
        }

        /// <summary>
        /// Passes a fixed string key and zero to the base class constructor.
        /// </summary>
        public EditExportInlineMapper()
            : base("IRTD_UserImportExport", 0)
        {
        }
    }
}

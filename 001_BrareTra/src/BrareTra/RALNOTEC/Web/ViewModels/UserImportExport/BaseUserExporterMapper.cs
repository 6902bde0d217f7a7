/*
 * Copies an exporter's destination between its view model and its domain object, in either
 * direction, through a MapperResolver built on each call. DestinationType is copied first, and the
 * destination settings are mapped only for CSVFile.
 */
using System.Linq.Expressions;
using System.Web;
using InvalidImportExportFieldTypeException = BrareTra.RALNOTEC.ApplicationExceptions.InvalidImportExportFieldTypeException;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    public class BaseUserExporterMapper<TModel, TDomain> : BaseModelMapper<TModel, TDomain> 
        where TModel : BaseUserExporterViewModel, new()
        where TDomain : BaseUserExporter, new()
    {
        public override void MapToDomain(TDomain existingDomain, TModel model)
        {
            existingDomain.DestinationType = model.DestinationType;
            var resolver = new MapperResolver<BaseExportDestinationViewModel, IExportDestination>();

            // The switch has no default, so any other destination type leaves the target's
            // settings object as it was.
            switch (model.DestinationType)
            {
                case PAExportDestinationType.CSVFile:
                    existingDomain.DestinationSetting = resolver.MapToDomain(model.DestinationViewModel);
                    break;
            }
        }

        public override void MapToModel(TModel existingModel, TDomain domainModel)
        {
            existingModel.DestinationType = domainModel.DestinationType;
            var resolver = new MapperResolver<BaseExportDestinationViewModel, IExportDestination>();

            switch (domainModel.DestinationType)
            {
                case PAExportDestinationType.CSVFile:
                    existingModel.DestinationViewModel =
                        resolver.MapToModel((CSVExportDestination)domainModel.DestinationSetting);
                    break;
            }
        }
    }
}

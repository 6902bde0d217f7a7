using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Web.ViewModels.CustomField;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;
using Ninject;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Resources;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Web.Security;
using AutoMapper;
using BrareTra.RALNOTEC.CustomFieldImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    /// <summary>
    /// Shared mapping between an exporter and its form: target field plus export destination.
    /// </summary>
    public class BaseCustomFieldExporterMapper<TModel, TDomain> : BaseModelMapper<TModel, TDomain>
        where TModel : BaseCustomFieldExporterViewModel, new()
        where TDomain : BaseCustomFieldExporter, new()
    {
        public override void MapToDomain(TDomain existingDomain, TModel model)
        {
            existingDomain.FieldId = model.FieldId;
#if CUSTOM_FIELD_IMPORT_RECORDS
            // The destination is stored as a configuration built by the destination view model,
            // not as the view model itself.
            existingDomain.DestinationConfiguration = model.DestinationModel.GetDestinationConfiguration();
            existingDomain.DestinationType = model.DestinationType;
#endif
        }

        public override void MapToModel(TModel existingModel, TDomain domainModel)
        {
            existingModel.FieldId = domainModel.FieldId;
#if CUSTOM_FIELD_IMPORT_RECORDS
            existingModel.FieldType = domainModel.FieldType;
            // Order matters: the destination is loaded from its stored configuration, then
            // OnLoaded runs, then the file name is rebuilt from the loaded values.
            existingModel.DestinationModel.LoadDestinationFromConfiguration(domainModel.DestinationConfiguration);
            // The destination model must already be set on the form; it is never created here.
            existingModel.DestinationModel.OnLoaded();
            existingModel.DestinationModel.RebuildFileName();
#endif
        }

        public BaseCustomFieldExporterMapper()
        {
        }
    }

    public abstract class BaseCustomFieldExporterViewModel
    {
        public abstract PACustomFieldExporterType ExporterType { get; }

        public BaseCustomFieldExporterViewModel()
        {
        }

        public BaseExportDestinationViewModel DestinationModel { get; set; }

        /// <summary>
        /// Read-only and follows the destination model, so the type saved always matches the
        /// configuration saved with it.
        /// </summary>
        public PAExportDestinationType DestinationType
        {
            get
            {
                return DestinationModel.DestinationType;
            }
        }

        public int FieldId { get; set; }

        public List<ListItemViewModel> FieldList { get; set; }

        /// <summary>
        /// The field the exporter writes, as the configuration form shows it.
        /// </summary>
        public ListItemViewModel PACustomField { get; set; }

        public string FieldName { get; set; }

        public bool IsSchedulable { get; set; }

        public PACustomFieldType FieldType { get; set; }

        public List<PAExportDestinationType> ValidDestinationTypes
        {
            get
            {
                return null;
            }
        }

        public List<PACustomFieldExporterType> ValidExportTypes
        {
            get
            {
                return null;
            }
        }
    }
}

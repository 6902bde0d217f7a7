/*
 * Extends the inline edit-export mapping for the full edit page. The domain direction passes
 * straight through to the base. The model direction first adds the confirmation and scheduling
 * flags, the date and time format choices and an exporter view model. It then lets the base mapper
 * fill the settings, columns and templates.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Interfaces;
using BrareTra.RALNOTEC.Web.Mappings;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport
{
    /// <summary>
    /// Mapper class to convert our EditExport details into an export object that the query manager can work with, and vice versa.
    /// </summary>
    public class EditExportMapper : EditExportInlineMapper
    {
        public EditExportMapper(Models.DateTimePreference dateTimePreference)
            : base(dateTimePreference)
        {
        }

        /// <summary>
        /// Adds nothing to the base mapping; the extra page fields set below are only filled for
        /// display and are never read back here.
        /// </summary>
        public override void MapToDomain(BrareTra.RALNOTEC.JobExport.BaseJobExporter existingDomain, EditExportViewModel model)
        {
            base.MapToDomain(existingDomain, model);
        }

        public override void MapToModel(EditExportViewModel existingModel, BrareTra.RALNOTEC.JobExport.BaseJobExporter domainModel)
        {
            existingModel.ConfirmationRequired = domainModel.ConfirmationRequired;
            existingModel.IsSchedulable = domainModel.IsSchedulable;

            existingModel.ValidDateFormats = new List<System.Web.Mvc.SelectListItem>();
            // Each format option becomes a select item that shows its display name and posts its
            // format string.
            foreach(Models.PADateTimeFormatOption option in Models.PADateTimeFormatOptions.ValidDateFormats)
                existingModel.ValidDateFormats.Add(new System.Web.Mvc.SelectListItem() { Text = option.DisplayName, Value = option.FormatString });

            existingModel.ValidTimeFormats = new List<System.Web.Mvc.SelectListItem>();            
            foreach(Models.PADateTimeFormatOption option in Models.PADateTimeFormatOptions.ValidTimeFormats)
                existingModel.ValidTimeFormats.Add(new System.Web.Mvc.SelectListItem() { Text = option.DisplayName, Value = option.FormatString });

            // Set before the base mapping runs, from a factory-made mapper for the exporter's base
            // type.
            existingModel.ExporterViewModel = Web.Mappings.MapperFactory.CreateInlineMapper<BrareTra.RALNOTEC.JobExport.BaseJobExporter, BaseJobExporterViewModel>().MapToModel(domainModel);
            base.MapToModel(existingModel, domainModel);
        }
    }
}

/*
 * Copies an edit form's export settings onto an existing job exporter and back again. MapToDomain
 * overwrites the inline exporter settings field by field. It then rebuilds the column list from
 * the posted columns, rewriting long-date and seconds placeholders in their format expressions,
 * and replaces the search criteria. MapToModel fills the form from those settings, marks which
 * columns may be deleted and adds two column templates. Both directions share one search criteria
 * mapper, built in the constructor from the date/time preference, and each call gets its column
 * setting mapper from the mapper factory.
 */
using System;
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
    public class EditExportInlineMapper : BaseAbstractDomainModelMapper<EditExportViewModel, BrareTra.RALNOTEC.JobExport.BaseJobExporter>
    {
        /// <summary>
        /// Built once per mapper instance, so both directions convert search criteria with the same
        /// date/time preference.
        /// </summary>
        private JobSearchCriteriaMapper jobSearchCriteriaMapper;

        public EditExportInlineMapper(Models.DateTimePreference dateTimePreference)
        {
            this.jobSearchCriteriaMapper = new JobSearchCriteriaMapper(dateTimePreference);
        }

        public override void MapToDomain(BrareTra.RALNOTEC.JobExport.BaseJobExporter existingDomain, EditExportViewModel model)
        {
            // A null or empty result falls back to "MM/dd/yyyy", so this step never stores an
            // empty date format.
            var dateFormat = ValueOrExistingValueOrDefault<string>(model.DateFormat, existingDomain.InlineExporterSettings.DateFormat);
            if(String.IsNullOrEmpty(dateFormat))
                dateFormat = "MM/dd/yyyy";
            existingDomain.InlineExporterSettings.DateFormat = dateFormat;
            // The time format follows the same rule as the date format: an empty result becomes
            // "hh:mm tt".
            var timeFormat = ValueOrExistingValueOrDefault<string>(model.TimeFormat, existingDomain.InlineExporterSettings.TimeFormat);
            if(String.IsNullOrEmpty(timeFormat))
                timeFormat = "hh:mm tt";
            existingDomain.InlineExporterSettings.TimeFormat = timeFormat;
            existingDomain.InlineExporterSettings.DecimalPlaces = ValueOrExistingValueOrDefault<int>(model.DecimalPlaces, existingDomain.InlineExporterSettings.DecimalPlaces);
            existingDomain.InlineExporterSettings.ReportTitle = ValueOrExistingValueOrDefault<string>(model.Name, existingDomain.InlineExporterSettings.ReportTitle);
            existingDomain.InlineExporterSettings.SendEmailNotification = ValueOrExistingValueOrDefault<bool>(model.SendEmailNotification, existingDomain.InlineExporterSettings.SendEmailNotification);
            // Unlike the fields above, the output type comes from the posted report type alone,
            // with no stored value passed in as a fallback.
            existingDomain.InlineExporterSettings.OutputType = ValueOrNewDefault<BrareTra.RALNOTEC.JobExport.PAJobExportOutputType>(model.ReportType);
            
            Common.Mapping.ModelMapperImplementation<BrareTra.RALNOTEC.JobExport.JobExportColumnSetting, EditExportColumnSettingViewModel> columnSettingMapper =
                MapperFactory.CreateInlineMapper<BrareTra.RALNOTEC.JobExport.JobExportColumnSetting, EditExportColumnSettingViewModel>();

            // update our column settings to reflect their new state..
            existingDomain.InlineExporterSettings.JobExporterColumnSettings.Clear();
            // The stored columns were cleared just above, whatever this check finds. A null column
            // list therefore leaves the exporter with no columns; otherwise the list is rebuilt in
            // the posted order.
            if(model.Columns != null)
            {
                foreach(var col in model.Columns)
                {
                    // Each column gets a fresh setting object, so nothing carries over from the
                    // cleared ones.
                    BrareTra.RALNOTEC.JobExport.JobExportColumnSetting newSet = new BrareTra.RALNOTEC.JobExport.JobExportColumnSetting();
                    columnSettingMapper.MapToDomain(newSet, col.ColumnSettings);
                    // set the column format for display purposes if the long format is specified
                    if(col.ColumnSettings.PropertyType == BrareTra.RALNOTEC.JobExport.PAJobExportPropertyType.DATE)
                        newSet.FormattedPropertyName = col.ColumnSettings.ColumnFormatExpression.Replace("{0:LONGDATE}", "{0:dd MMM yyyy}");

                    // Only one of these three checks can match a given property type. For any
                    // other type, FormattedPropertyName keeps whatever the column mapper set.
                    // Example: a TIMESPAN column with the expression "{0:SECONDS}" ends up with
                    // "{0:HH:mm:ss}".
                    if(col.ColumnSettings.PropertyType == BrareTra.RALNOTEC.JobExport.PAJobExportPropertyType.TIMESPAN)
                        newSet.FormattedPropertyName = col.ColumnSettings.ColumnFormatExpression.Replace("{0:SECONDS}", "{0:HH:mm:ss}");

                    // DATETIME columns get the same long-date rewrite as DATE columns; a
                    // "{0:SECONDS}" token in their expression is left as it is.
                    if(col.ColumnSettings.PropertyType == BrareTra.RALNOTEC.JobExport.PAJobExportPropertyType.DATETIME)
                        newSet.FormattedPropertyName = col.ColumnSettings.ColumnFormatExpression.Replace("{0:LONGDATE}", "{0:dd MMM yyyy}");
                    
                    // This is set after the column mapper runs, so the posted action is the one
                    // stored.
                    newSet.ColumnAction = col.ColumnSettings.Action;
                    existingDomain.InlineExporterSettings.JobExporterColumnSettings.Add(newSet);
                }
            }
            // The exporter's search criteria are replaced with whatever the search criteria mapper
            // returns for the posted criteria.
            existingDomain.SearchCriteria = jobSearchCriteriaMapper.MapToDomain(model.SearchCriteriaModel);
        }

        public override void MapToModel(EditExportViewModel existingModel, BrareTra.RALNOTEC.JobExport.BaseJobExporter domainModel)
        {
            existingModel.CurrentState = domainModel.InlineExporterSettings.CurrentState;
            existingModel.DateFormat = domainModel.InlineExporterSettings.DateFormat;
            existingModel.DecimalPlaces = domainModel.InlineExporterSettings.DecimalPlaces;
            existingModel.ExportId = domainModel.ExporterID;
            existingModel.Name = domainModel.InlineExporterSettings.ReportTitle;
            existingModel.SearchCriteriaModel = jobSearchCriteriaMapper.MapToModel(domainModel.SearchCriteria);
            existingModel.SendEmailNotification = domainModel.InlineExporterSettings.SendEmailNotification;
            // Characters to strip are not read from the exporter; the form always receives an
            // empty string.
            existingModel.CharactersToStrip = String.Empty;
            existingModel.TimeFormat = domainModel.InlineExporterSettings.TimeFormat;
            existingModel.ReportType = domainModel.InlineExporterSettings.OutputType;
            
            List<JobExportColumnViewModel> columnsToPass = new List<JobExportColumnViewModel>();
            
            Common.Mapping.ModelMapperImplementation<BrareTra.RALNOTEC.JobExport.JobExportColumnSetting, EditExportColumnSettingViewModel> columnSettingMapper =
                MapperFactory.CreateInlineMapper<BrareTra.RALNOTEC.JobExport.JobExportColumnSetting, EditExportColumnSettingViewModel>();
                
            // Columns are converted in stored order, so the form lists them in the order the
            // exporter holds them.
            for(int i = 0; i < domainModel.InlineExporterSettings.JobExporterColumnSettings.Count; i++)
            {
                var origCol = domainModel.InlineExporterSettings.JobExporterColumnSettings[i];
                JobExportColumnViewModel newCol = new JobExportColumnViewModel();
                newCol.ColumnSettings = columnSettingMapper.MapToModel(origCol);
                // Every column may be deleted unless the output is EXCEL_CSV, where only
                // suppressed columns may be. Example: under EXCEL_CSV a Suppressed column gets
                // true and a Hidden one gets false; under any other output both get true.
                newCol.IsAllowDelete = (domainModel.InlineExporterSettings.OutputType != BrareTra.RALNOTEC.JobExport.PAJobExportOutputType.EXCEL_CSV) ||
                                        (newCol.ColumnSettings.Action == PAColumnAction.Suppressed);
                columnsToPass.Add(newCol);
            }

            existingModel.Columns = columnsToPass;
            // defaults for new columns added to this report etc
            existingModel.RegularColumnTemplate = new JobExportColumnViewModel();
            // The regular template starts suppressed, titled "[Example Column]", pointing at the
            // job name property and 100 wide.
            existingModel.RegularColumnTemplate.ColumnSettings.Action = PAColumnAction.Suppressed;
            existingModel.RegularColumnTemplate.ColumnSettings.Title = "[Example Column]";
            existingModel.RegularColumnTemplate.ColumnSettings.JobSettingIndex = Reflection.ReflectedMethods.GetPropertyIndex<JobSearching.JobSearchSetting>(j => j.JobName);
            existingModel.RegularColumnTemplate.ColumnSettings.Width = 100;
            // Template property types follow the output: TEXT for EXCEL_CSV and STRING for every
            // other output.
            existingModel.RegularColumnTemplate.ColumnSettings.PropertyType = domainModel.InlineExporterSettings.OutputType == BrareTra.RALNOTEC.JobExport.PAJobExportOutputType.EXCEL_CSV ? BrareTra.RALNOTEC.JobExport.PAJobExportPropertyType.TEXT : BrareTra.RALNOTEC.JobExport.PAJobExportPropertyType.STRING;
            // The dummy template is hidden with an empty title. Unlike the regular template, it
            // sets no job setting index.
            existingModel.DummyColumnTemplate = new JobExportColumnViewModel();
            existingModel.DummyColumnTemplate.ColumnSettings.Action = PAColumnAction.Hidden;
            existingModel.DummyColumnTemplate.ColumnSettings.Title = string.Empty;
            existingModel.DummyColumnTemplate.ColumnSettings.Width = 100;
            existingModel.DummyColumnTemplate.ColumnSettings.PropertyType = domainModel.InlineExporterSettings.OutputType == BrareTra.RALNOTEC.JobExport.PAJobExportOutputType.EXCEL_CSV ? BrareTra.RALNOTEC.JobExport.PAJobExportPropertyType.TEXT : BrareTra.RALNOTEC.JobExport.PAJobExportPropertyType.STRING;
        }
    }
}

/*
 * Copies a delimited-file exporter's settings both ways between the domain object and its edit
 * view model, then passes the shared exporter settings to the base mapper. One instance is created
 * on the first GetInstance call and reused after that. The row delimiter is converted rather than
 * copied: the domain keeps the actual delimiter string, while the view keeps the chosen type and a
 * custom string for Custom only. Mapping into the view also fills the columns and the job search
 * conditions, using empty ones when the exporter has none.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common;
using BrareTra.RALNOTEC.JobExport;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport
{
    public class JobStringDelimitedFileExporterMapper : BaseJobExporterMapper<JobStringDelimitedFileExporterViewModel, JobStringDelimitedFileExporter>
    {
        /// <summary>
        /// Created on the first GetInstance call and returned on every later one.
        /// </summary>
        private static JobStringDelimitedFileExporterMapper _Instance;

        public static JobStringDelimitedFileExporterMapper GetInstance() { return _Instance ?? (_Instance = new JobStringDelimitedFileExporterMapper()); }

        public override void MapToDomain(JobStringDelimitedFileExporter existingDomain, JobStringDelimitedFileExporterViewModel model)
        {
            existingDomain.DelimiterOnRowEnd = model.DelimiterOnRowEnd;
            existingDomain.DelimiterOnRowStart = model.DelimiterOnRowStart;
            existingDomain.EscapeFields = model.EscapeFields;
            existingDomain.FieldDelimiter = model.FieldDelimiter;
            existingDomain.JobExportRowDelimiterType = model.RowDelimiterType;
            // The domain always gets a concrete delimiter string. With Custom, the typed text is
            // kept as entered. With any other type, the text comes from that value's PADecode
            // attribute, so custom text is dropped once another type is chosen.
            existingDomain.CustomRowDelimiter = model.RowDelimiterType == PAJobExportRowDelimiterType.Custom
                                              ? model.CustomRowDelimiter
                                              : model.RowDelimiterType.GetAttribute<PADecodeAttribute>().Decode; ;
            existingDomain.StripDuplicatedDelimiters = model.StripDuplicatedDelimiters;
            existingDomain.WriteColumnHeaders = model.WriteColumnHeaders;
            // the settings dialog's (ASP Exporters/ConfigEdit)
            existingDomain.DecimalPlaces = model.DecimalPlace;
            existingDomain.DecimalDelimiter = model.DecimalDelimiterChar;
            existingDomain.CharacterSet = model.CharacterSet;
            existingDomain.MaxLineLength = model.MaxLineLength;
            existingDomain.BreakLineAfterMaxColumnCount = model.BreakLineAfterMaxColumnCount;
            existingDomain.BreakColumnAfterMaxLength = model.BreakColumnAfterMaxLength;
            existingDomain.DateTimeToUniversalTime = model.DateTimeToUniversalTime;
            // The base mapper runs after the fields above, so anything it sets on the same members
            // takes precedence.
            base.MapToDomain(existingDomain, model);
        }

        public override void MapToModel(JobStringDelimitedFileExporterViewModel existingModel, JobStringDelimitedFileExporter domainModel)
        {
            existingModel.DelimiterOnRowEnd = domainModel.DelimiterOnRowEnd;
            existingModel.DelimiterOnRowStart = domainModel.DelimiterOnRowStart;
            existingModel.EscapeFields = domainModel.EscapeFields;
            existingModel.FieldDelimiter = domainModel.FieldDelimiter;
            existingModel.RowDelimiterType = domainModel.JobExportRowDelimiterType;
            // For a non-custom type the stored string is only the decoded default, so the custom
            // box is shown empty rather than repeating it.
            existingModel.CustomRowDelimiter = domainModel.JobExportRowDelimiterType == PAJobExportRowDelimiterType.Custom
                                                   ? domainModel.CustomRowDelimiter
                                                   : string.Empty;
            existingModel.StripDuplicatedDelimiters = domainModel.StripDuplicatedDelimiters;
            existingModel.WriteColumnHeaders = domainModel.WriteColumnHeaders;
            existingModel.DecimalPlace = domainModel.DecimalPlaces;
            existingModel.DecimalDelimiterChar = domainModel.DecimalDelimiter;
            // without one of its own, the file's encoding is the system's code page
            existingModel.CharacterSet = string.IsNullOrEmpty(domainModel.CharacterSet) ? System.Text.Encoding.GetEncoding(0).WebName : domainModel.CharacterSet;
            existingModel.MaxLineLength = domainModel.MaxLineLength;
            existingModel.BreakLineAfterMaxColumnCount = domainModel.BreakLineAfterMaxColumnCount;
            existingModel.BreakColumnAfterMaxLength = domainModel.BreakColumnAfterMaxLength;
            existingModel.DateTimeToUniversalTime = domainModel.DateTimeToUniversalTime;
            // A null column list becomes an empty one, and each column is mapped by a new
            // JobExportColumnMapper.
            existingModel.Columns = (domainModel.Columns ?? new List<JobExportColumn>()).Select(c => new JobExportColumnMapper().MapToModel(c)).ToList();
            // A missing search criteria object is replaced by a new, empty one, so
            // ToSearchCriteriaViewModel always receives an object.
            existingModel.Conditions = BrareTra.Web.Infrastructure.BaseJobController.ToSearchCriteriaViewModel(domainModel.SearchCriteria ?? new BrareTra.RALNOTEC.Models.JobSearchCriteria());
            base.MapToModel(existingModel, domainModel);
        }
    }
}

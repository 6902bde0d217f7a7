using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.JobExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
using System.Linq;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport
{
    /// <summary>
    /// Maps between the export column screen model and its domain entity; both overrides defer
    /// entirely to the base mapper, so mapping rules live there.
    /// </summary>
    public class JobExportColumnMapper : BaseModelMapper<JobExportColumnViewModel, JobExportColumn>
    {
        public override void MapToDomain(JobExportColumn existingDomain, JobExportColumnViewModel model)
        {
            base.MapToDomain(existingDomain, model);
        }

        public override void MapToModel(JobExportColumnViewModel existingModel, JobExportColumn domainModel)
        {
            base.MapToModel(existingModel, domainModel);
        }

        /// <summary>
        /// The key of the job column shown under the name, or null when no job column has it.
        /// </summary>
        public string FriendlyNameToPropertyName(string friendlyName)
        {
            return new BrareTra.RALNOTEC.JobQueryBuilder.JobColumnService().ListReportingColumns().FirstOrDefault(c => c.DisplayName == friendlyName)?.ColumnKey;
        }
    }
}

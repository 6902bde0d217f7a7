/*
 * Copies a submitted sub-report form onto a CannedReport: the title, the chosen template and the
 * title-override flag. It then adds one ReportParameter for each form parameter, and each
 * parameter builds its own value from the injected DateTimePreference. Only the form-to-domain
 * direction does any work.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using System.Linq;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.CannedReport
{
    public class CreateSubReportMapper : BaseModelMapper<CreateSubReportViewModel, Models.CannedReport>
    {
        private readonly DateTimePreference dateTimePreference;

        public CreateSubReportMapper(DateTimePreference dateTimePreference)
        {
            this.dateTimePreference = dateTimePreference;
        }

        public override void MapToDomain(Models.CannedReport existingDomain, CreateSubReportViewModel model)
        {
            existingDomain.DefaultTitle = model.Title;
            existingDomain.SelectedTemplateResourceName = model.SelectedReportTemplateResourceName;
            // UserOverriddenTitle is the inverse of UseDefaultTitle.
            existingDomain.UserOverriddenTitle = !model.UseDefaultTitle;

            // Entries are appended to the existing ReportParameters rather than replacing them, so
            // mapping twice onto the same CannedReport adds each parameter twice.
            model.Parameters.ForEach(x =>
                                    {
                                        existingDomain.ReportParameters.Add(new ReportParameter()
                                                                           {
                                                                               ParameterName = x.ParameterName,
                                                                               ParameterValue = x.ToDictionary(dateTimePreference)
                                                                           });
            });
        }

        /// <summary>
        /// Leaves the view model unchanged.
        /// </summary>
        public override void MapToModel(CreateSubReportViewModel existingModel, Models.CannedReport domainModel)
        {
        }
    }
}

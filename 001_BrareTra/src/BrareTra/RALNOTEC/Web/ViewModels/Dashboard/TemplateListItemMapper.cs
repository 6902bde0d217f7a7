/*
 * Builds a template list item's parameters from a report template, turning each report parameter
 * into a multi-select or a single-value parameter view model, in the template's order.
 */
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.Dashboard
{
    public class TemplateListItemMapper : BaseModelMapper<TemplateListItemViewModel, ReportTemplate>
    {
        public override void MapToModel(TemplateListItemViewModel existingModel, ReportTemplate domainModel)
        {
            // A new list replaces any parameters already on the model, so mapping twice does not
            // duplicate entries.
            existingModel.Parameters = new System.Collections.Generic.List<Shared.BaseReportParameterViewModel>();
            foreach (var parameter in domainModel.ReportParameters)
            {
                // A parameter with a value list becomes a multi-select, built from the value list
                // loaded by id through a new repository rather than from the parameter itself.
                if (parameter.ValueListId != null)
                {
                    var mapperInstance = new BrareTra.RALNOTEC.Web.ViewModels.ReportParameters.MultiSelectParameterValueMapper(new Services.ReportParameters.MultiSelectParameterValueRepository());
                    var mapper = (BrareTra.RALNOTEC.Web.ViewModels.ReportParameters.MultiSelectParameterValueMapper)mapperInstance;
                    existingModel.Parameters.Add(mapper.MapToModel(null, new Services.ReportParameters.MultiSelectParameterValueRepository().GetById(parameter.ValueListId)));
                }
                else
                {
                    var mapperInstance = new BrareTra.RALNOTEC.Web.ViewModels.ReportParameters.SingleValueParameterMapper(new Services.ReportParameters.SingleValueParameterRepository());
                    var mapper = (BrareTra.RALNOTEC.Web.ViewModels.ReportParameters.SingleValueParameterMapper)mapperInstance;
                    existingModel.Parameters.Add(mapper.MapToModel(null, parameter));
                }
            }
        }
    }
}

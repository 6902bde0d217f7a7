/*
 * Maps the fields shared by every report parameter kind between a web view model and a domain
 * parameter, in both directions. MapToModel fills the view model with key, name, display name and
 * the overridden, localized and editor flags. MapToDomain writes back only key, name and the
 * overridden and editor flags.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.WebResources.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public abstract class BaseParameterMapper<TModel, TDomain> : BaseModelMapper<TModel, TDomain>
            where TModel : BaseReportParameterViewModel, new()
            where TDomain : ReportParameter, new()
    {
        public override void MapToModel(TModel existingModel, TDomain domainModel)
        {
            // When the name is localized, the display text is looked up in the parameter resources
            // under Name; ResourceManager.GetString returns null if there is no such entry.
            existingModel.DisplayName = !domainModel.IsNameLocalized? domainModel.DisplayName : Views.Report.Parameters.ResourceManager.GetString(domainModel.Name);
            existingModel.IsLocalized = domainModel.IsNameLocalized;
            existingModel.IsOverridden = domainModel.IsOverridden;
            existingModel.Key = domainModel.Key;
            existingModel.Name = domainModel.Name;
            existingModel.ShowEditor = domainModel.ShowEditor;
        }

        /// <summary>
        /// DisplayName and IsNameLocalized are not written back, so the domain keeps its own values
        /// for them.
        /// </summary>
        public override void MapToDomain(TDomain existingDomain, TModel model)
        {
            existingDomain.IsOverridden = model.IsOverridden;
            existingDomain.Key = model.Key;
            existingDomain.Name = model.Name;
            existingDomain.ShowEditor = model.ShowEditor;
        }
    }
}

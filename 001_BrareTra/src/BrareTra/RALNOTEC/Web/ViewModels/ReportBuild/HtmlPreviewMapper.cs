/*
 * Holds one page of a report build's HTML preview, with paging numbers and the action that served
 * the page. The mapper between this model and a report build copies nothing in either direction,
 * so its fields are not filled by mapping.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.ReportBuild
{
    public class HtmlPreviewMapper: BaseModelMapper<HtmlPreviewModel, Models.ReportBuild>
    {
        public override void MapToDomain(Models.ReportBuild existingDomain, HtmlPreviewModel model)
        {

        }

        public override void MapToModel(HtmlPreviewModel existingModel, Models.ReportBuild domainModel)
        {
           
        }
    }
    public class HtmlPreviewModel
    {
        public int ReportBuildId { get; set; }
        public string Name { get; set; }
        public int PageCount { get; set; }
        public int CurrentPage { get; set; }
        public string PageContent { get; set; }
        /// <summary>
        /// The page's HTML (PageContent).
        /// </summary>
        public string Content
        {
            get { return PageContent; }
            set { PageContent = value; }
        }
        /// <summary>
        /// The preview action the page was served by.
        /// </summary>
        public string ActionName { get; set; }
    }
}

using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
    /// <summary>
    /// Group tree view; only the root is held, and the tree hangs from it.
    /// </summary>
    public class TreeListViewModel
    {
        public GroupListItemViewModel RootGroup { get; set; }

        public bool InEditMode { get; set; }

        /// <summary>
        /// The groups' tree of an app (the queue's remote print service groups): the category, type
        /// and name its directory script asks for, the element it fills, and the groups to choose.
        /// </summary>
        public string CurrentAppCategory { get; set; }
        public string AppItemDivId { get; set; }
        public string AppType { get; set; }
        public string AppName { get; set; }
        public List<SelectListItem> AppItems { get; set; } = new List<SelectListItem>();

        /// <summary>The groups as a list (id ulId) of choices named RemoteServGroupName.</summary>
        public IHtmlString AppItemHtml(string ulId)
        {
            var list = new TagBuilder("ul");
            list.MergeAttribute("id", ulId);
            foreach (var item in AppItems)
            {
                var input = new TagBuilder("input");
                input.MergeAttributes(new Dictionary<string, string> { { "type", "radio" }, { "name", "RemoteServGroupName" }, { "value", item.Value } });
                if (item.Disabled) input.MergeAttribute("disabled", "disabled");
                list.InnerHtml += "<li class=\"radio\"><label>" + input.ToString(TagRenderMode.SelfClosing) + " " + HttpUtility.HtmlEncode(item.Text) + "</label></li>";
            }
            return new HtmlString(list.ToString());
        }

        public TreeListViewModel()
        {
        }
    }
}

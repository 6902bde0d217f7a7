using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
    /// <summary>
    /// One node of a tree the groups screen shows (a directory group, its members under it).
    /// </summary>
    public class TreeNode
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public List<TreeNode> Children { get; set; }
    }
}

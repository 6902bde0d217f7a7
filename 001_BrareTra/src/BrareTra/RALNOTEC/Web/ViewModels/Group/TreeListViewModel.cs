namespace BrareTra.RALNOTEC.Web.ViewModels.Group
{
    /// <summary>
    /// Group tree view; only the root is held, and the tree hangs from it.
    /// </summary>
    public class TreeListViewModel
    {
        public GroupListItemViewModel RootGroup { get; set; }

        public bool InEditMode { get; set; }

        public TreeListViewModel()
        {
        }
    }
}

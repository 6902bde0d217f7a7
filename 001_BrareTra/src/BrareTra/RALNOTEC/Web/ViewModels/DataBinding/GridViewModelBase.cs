using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.DataBinding
{
    /// <summary>
    /// A list a page shows in one of its tabs: the filters in force above it and the list itself.
    /// </summary>
    public abstract class GridViewModelBase
    {
        protected GridViewModelBase(string id, string title)
        {
            Id = id;
            Title = title;
        }

        /// <summary>The id of the tab the list is written in.</summary>
        public string Id { get; private set; }

        public string Title { get; private set; }

        public abstract IHtmlString RenderFilterMenu();

        public abstract IHtmlString RenderGrid();
    }
}

namespace BrareTra.RALNOTEC.Web.ViewModels.DataBinding
{
    /// <summary>
    /// The grids of a page and the data source its script binds first.
    /// </summary>
    public class DataBindingGrids
    {
        public DataBindingGrids(string primaryGridVariableName)
        {
            PrimaryGridVariableName = primaryGridVariableName;
        }

        public string PrimaryGridVariableName { get; private set; }

        /// <summary>The grids' script and style files: none, the grids are written on the server.</summary>
        public IHtmlString Resources()
        {
            return new HtmlString(string.Empty);
        }
    }
}

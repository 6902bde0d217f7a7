using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// The filter controls the profile lists render in their grid's form. No filter is defined for their grids
    /// in this program, so there are none to show.
    /// </summary>
    public class FiltersController : Controller
    {
        [ChildActionOnly]
        public ActionResult ShowAllFilterControls()
        {
            return Content(string.Empty);
        }
    }
}

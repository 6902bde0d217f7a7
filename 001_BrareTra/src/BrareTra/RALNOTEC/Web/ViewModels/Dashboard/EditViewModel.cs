/*
 * An empty view model that declares no members of its own.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.Dashboard
{
    public class EditViewModel
    {
    }
}

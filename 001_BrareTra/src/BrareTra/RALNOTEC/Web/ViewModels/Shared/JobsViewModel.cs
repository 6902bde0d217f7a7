using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    /// <summary>
    /// Page model of a signed-in user's own job screens: whose jobs they are.
    /// </summary>
    public class JobsViewModel
    {
        public JobsViewModel(HttpContextBase context)
        {
            UserName = context.User.Identity.Name;
        }

        public string UserName { get; private set; }
    }
}

using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Base of the admin site's controllers.
    /// </summary>
    public abstract class BaseController : Controller
    {
        /// <summary>
        /// The signed-in user, or null before login; made once for the request the controller serves.
        /// </summary>
        protected SiteUser CurrentUser
        {
            get
            {
                if (_currentUser == null && User != null && User.Identity.IsAuthenticated)
                    _currentUser = new SiteUser(User.Identity.Name);
                return _currentUser;
            }
        }

        private SiteUser _currentUser;

        /// <summary>
        /// The user a create, update or delete is made for (CurrentUser), as the change log records it.
        /// </summary>
        protected SiteUser GetCrudContext()
        {
            return CurrentUser;
        }

        /// <summary>
        /// Who made a change and from where, as a copier's change log records it.
        /// </summary>
        protected string AuditUser { get { return User?.Identity?.Name; } }
        protected string AuditIpAddress { get { return Request?.UserHostAddress; } }

        /// <summary>
        /// The signed-in user as the secure and release services take it: found in the users given by network
        /// name, else PIN; id -1 when none is.
        /// </summary>
        protected BrareTra.RALNOTEC.Authentication.AuthenticatedUser SignedInUser(IUserService users)
        {
            var user = users.GetByNetworkName(CurrentUser.UserName) ?? users.GetByPIN(CurrentUser.UserName);
            return new BrareTra.RALNOTEC.Authentication.AuthenticatedUser { UserId = user == null ? -1 : user.UserId, NetworkName = CurrentUser.UserName };
        }

        /// <summary>
        /// JSON sent as plain text: the answer to a file posted through a page's hidden frame, which a
        /// browser would offer to save as a file if it came as application/json.
        /// </summary>
        protected JsonResult PJson(object data, JsonRequestBehavior behavior = JsonRequestBehavior.DenyGet)
        {
            return Json(data, "text/plain", behavior);
        }

        /// <summary>
        /// The locale the pages are shown in: the request's thread culture.
        /// </summary>
        protected virtual int GetLocaleId()
        {
            return CultureInfo.CurrentUICulture.LCID;
        }

        /// <summary>
        /// A redirect to a URL of this site; any other goes to the home page.
        /// </summary>
        protected ActionResult RedirectToLocal(string url)
        {
            if (Url.IsLocalUrl(url))
                return Redirect(url);
            return RedirectToAction("Index", "Home");
        }
    }

    /// <summary>
    /// The signed-in user as the login cookie names them; their record and company are read once.
    /// </summary>
    public class SiteUser
    {
        public SiteUser(string userName)
        {
            UserName = userName;
        }

        public string UserName { get; private set; }

        /// <summary>
        /// The company of the user the login name (network name or PIN) names; 0 when there is none.
        /// </summary>
        public int SelectedCompanyId
        {
            get
            {
                User found = Record;
                return found == null ? 0 : found.CompanyId;
            }
        }

        /// <summary>
        /// The id of that user; 0 when there is none.
        /// </summary>
        public int UserID
        {
            get
            {
                User found = Record;
                return found == null ? 0 : found.UserId;
            }
        }

        /// <summary>
        /// As UserID (the job screen's name).
        /// </summary>
        public int UserId
        {
            get { return UserID; }
        }

        /// <summary>
        /// The public id of that user (its id as a Guid); Guid.Empty when there is none.
        /// </summary>
        public System.Guid PublicId
        {
            get { return UserID == 0 ? System.Guid.Empty : new System.Guid(UserID, 0, 0, new byte[8]); }
        }

        public string Name
        {
            get { return FullName; }
        }

        /// <summary>
        /// That user's name as shown (DisplayName, else the user name).
        /// </summary>
        public string FullName
        {
            get
            {
                return Record?.FullName ?? UserName;
            }
        }

        /// <summary>
        /// That user's record, where a screen keeps the signed-in user on a model (a job data view's owner).
        /// </summary>
        public static implicit operator User(SiteUser user)
        {
            return user?.Record;
        }

        private User Record
        {
            get
            {
                if (!_recordRead)
                {
                    IUserService users = DataLayerFactory.UserService();
                    _record = users.GetByNetworkName(UserName) ?? users.GetByPIN(UserName);
                    _recordRead = true;
                }
                return _record;
            }
        }

        private User _record;
        private bool _recordRead;
        private Company _selectedCompany;

        /// <summary>
        /// That company with its copiers.
        /// </summary>
        public Company SelectedCompany
        {
            get
            {
                if (_selectedCompany != null)
                    return _selectedCompany;
                int companyId = SelectedCompanyId;
                var repositories = new RepositoryFactory();
                Company company = repositories.Create<Company>().GetAll().Single(c => c.CompanyId == companyId);
                company.Copiers = repositories.Create<Copier>().GetAll().Where(c => c.CompanyId == companyId).ToList();
                return _selectedCompany = company;
            }
        }
    }
}

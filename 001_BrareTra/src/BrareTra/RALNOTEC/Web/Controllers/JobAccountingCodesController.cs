using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Infrastructure;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.Web.Infrastructure;
using BrareTra.Web.Infrastructure.Mailers;
using System;
using System.Data.Entity;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// The Suite license feature gates the whole controller, and the actions add the
    /// CanManageJobAccounting policy on top of it.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequireFeature = PALicenseFeatures.Suite)]
    public class JobAccountingCodesController : InlineUpdateController
    {
        private ITransactionCodeService transactionCodeService;

        public JobAccountingCodesController(ITransactionCodeService transactionCodeService) 
        {
        }

        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
        public ActionResult Index()
        {
            return null;
        }

        /// <summary>
        /// Editing codes needs the same policy as viewing them, plus an AJAX request with an
        /// anti-forgery token.
        /// </summary>
        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult UpdateAccountingCode(int id, string name, string value)
        {
            return null;
        }
    }
}

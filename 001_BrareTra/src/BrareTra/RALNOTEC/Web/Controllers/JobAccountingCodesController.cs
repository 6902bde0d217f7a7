/*
 * Lists job accounting codes and edits them inline for suite-licensed users who hold the job
 * accounting policy. Index maps every stored transaction code to a row view model.
 * UpdateAccountingCode looks up a code by job type, records the old and new values, saves, and
 * replies with JSON. Both paths go through MapToViewModel, so a grid row and an update reply share
 * one shape.
 */
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels;
using BrareTra.RALNOTEC.Web.ViewModels.JobAccountingCodes;
using BrareTra.Web.Infrastructure;
using System;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    [AuthorizeQUASATOSecurity(RequireFeature = PALicenseFeatures.Suite)]
    public class JobAccountingCodesController : InlineUpdateController
    {
        private ITransactionCodeService transactionCodeService;

        public JobAccountingCodesController(ITransactionCodeService transactionCodeService) 
        {
            this.transactionCodeService = transactionCodeService;
        }

        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
        public ActionResult Index()
        {
            var viewModel = new IndexViewModel { AccountingCodeList = transactionCodeService.ListAll().Select(MapToViewModel).ToList() };
            return View(viewModel);
        }

        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting)]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult UpdateAccountingCode(int id, string name, string value)
        {
            // id is the job type of the code, value its new accounting code.
            TransactionCode code = transactionCodeService.Get((PAJobType)id);
            // An id that matches no stored code gets a 404 instead of an update result.
            if (code == null)
                return HttpNotFound();

            // OriginalValue is read before the assignment below, so the reply holds both the old
            // and the new accounting code.
            var result = new InlineUpdateResult<JobAccountingCodeViewModel, TransactionCode> { Name = name, OriginalValue = code.AccountingCode, NewValue = value, DomainModel = code };
            code.AccountingCode = value;
            // Merge folds the service's update outcome into the reply that goes back to the
            // client.
            result.Merge(transactionCodeService.Update(code));
            result.ViewModel = MapToViewModel(code);
            return Json(result);
        }

        private static JobAccountingCodeViewModel MapToViewModel(TransactionCode code)
        {
            JobAccountingCodeViewModel viewModel = new JobAccountingCodeMapper().MapToModel(code);
            // JobType comes from the code's numeric Type, the same job type that
            // UpdateAccountingCode receives as its id.
            viewModel.JobType = (PAJobType)code.Type;
            return viewModel;
        }
    }
}

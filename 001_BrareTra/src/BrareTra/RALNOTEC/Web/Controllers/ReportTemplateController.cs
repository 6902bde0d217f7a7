using System;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    public class ReportTemplateController : InlineUpdateController
    {
        public ActionResult Index()
        {
            return null;
        }
    }
}

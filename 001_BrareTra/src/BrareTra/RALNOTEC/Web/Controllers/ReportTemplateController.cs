/*
 * An MVC controller on the inline-update base whose one action, Index, returns null, which MVC
 * sends as an empty response.
 */
using System;
using System.Web.Mvc;
using BrareTra.Web.Infrastructure;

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

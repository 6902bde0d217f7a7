using System.Collections.Generic;
using System.Web.Mvc;

namespace BrareTra.Web.Models
{
    /// <summary>
    /// A form's answer: the view of the model when the form is a page of its own, else the result's
    /// values as JSON (a dialog).
    /// </summary>
    public class ReturnResult : ActionResult
    {
        private readonly Dictionary<string, dynamic> _result;
        private readonly bool _newView;
        private readonly string _masterName;
        private readonly string _viewName;
        private readonly object _model;

        public ReturnResult(Dictionary<string, dynamic> result, bool newView, string masterName, string viewName, object model)
        {
            _result = result;
            _newView = newView;
            _masterName = masterName;
            _viewName = viewName;
            _model = model;
        }

        public override void ExecuteResult(ControllerContext context)
        {
            ActionResult answer = _newView
                ? new ViewResult { ViewName = _viewName, MasterName = _masterName, ViewData = new ViewDataDictionary(context.Controller.ViewData) { Model = _model }, TempData = context.Controller.TempData }
                : (ActionResult)new JsonResult { Data = _result };
            answer.ExecuteResult(context);
        }
    }

    public enum PageSizeOption
    {
        All = 0
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Web.Mvc;
using Newtonsoft.Json;
using NLog;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Web.ViewModels.Dashboard;
using BrareTra.Serialization;
using BrareTra.Web.Extensions;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Provides data for the website dashboard
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageReports)]
    public class DashboardController : InlineUpdateController
    {
        readonly IDashboardService mDashboardService;

        readonly IReportDataService mReportDataService;

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// DI Constructor
        /// </summary>
        /// <param name="dashboardService"></param>
        /// <param name="reportDataService"></param>
        public DashboardController(IDashboardService dashboardService, IReportDataService reportDataService)
        {
            mDashboardService = dashboardService;
            mReportDataService = reportDataService;
        }
        
        /// <summary>
        /// MVC Action
        /// Displays the website dashboard
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult Index() 
        {
            return View(new IndexViewModel { Components = mDashboardService.GetDashboard(CurrentUser.UserID).Select(c => new DashboardComponentViewModel(c)).ToList() });
        }


        /// <summary>
        /// MVC Partial
        /// Retrieves the <see cref="DashboardComponent"/> creation form.
        /// </summary>
        /// <returns>The partial HTML</returns>
        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult AddComponent()
        {
            return PartialView("_AddEditComponent", new AddEditViewModel() { Templates = GetSelectListTemplates() });
        }

        /// <summary>
        /// MVC Partial
        /// Retrieves the <see cref="DashboardComponent"/> edit form
        /// </summary>
        /// <param name="componentId">The component to edit</param>
        /// <returns>The partial HTML</returns>
        [AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult EditComponent(int componentId)
        {
            try
            {
                var component = mDashboardService.GetComponent(componentId);

                // DataSourceParameters is stored as a JSON object of string names to string
                // values, the shape AddComponent and EditComponent write.
                var toEdit = JsonConvert.DeserializeObject<Dictionary<string,string>>(component.Settings);

                return PartialView("_AddEditComponent",
                    new AddEditViewModel()
                        {
                            DataTable = GetTemplateColumns(component),
                            SelectedTemplateResourceName = component.TemplateSchema,
                            Templates = GetSelectListTemplates(),
                            Title = component.Title,
                            DashboardComponentId = componentId,
                            Position = component.Ordinal,
                            ParameterGroup = toEdit


                        });
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, so the request still fails while the cause is
                // recorded.
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// MVC Partial
        /// Replaces the parameter list to be executed
        /// </summary>
        /// <param name="templateId">The Report.ID (config.ReportID etc..)</param>
        /// <returns>The partial HTML</returns>
        [HttpGet]
        public ActionResult AddEditParametersPartial(string templateId)
        {
            // The parameter set starts empty; only the template's metadata is filled in, so the
            // form offers the template's parameters with no values.
            var model = new EditParametersViewModel
                            {
                                Parameters = new Dictionary<string, string>(),
                                MetaData = mDashboardService.GetTemplate(templateId).Parameters,
                                InlineEditable = true
                            };

            return PartialView("~/Views/Shared/_EditParametersCustom.cshtml", model);
        }
     

        /// <summary>
        /// MVC Action
        /// Performs insert on a new dashboard component
        /// </summary>
        /// <param name="toAdd">New <see cref="DashboardComponent"/> definition</param>
        /// <returns></returns>
        [ValidateAntiForgeryToken]
        [AjaxOrChildActionOnly]
        [HttpPost]
        public ActionResult AddComponent(AddEditViewModel toAdd)
        {
            if (!ModelState.IsValid)
            {
                var invalidErr = AceptaErrorList.ConvertRangeListToString(ModelState.Values.SelectMany(x => x.Errors));

                return InvalidPartialResult(invalidErr);
            }

            // The template list is not posted back, so it is rebuilt here.
            toAdd.Templates = GetSelectListTemplates();

            // Format Parameters into name value pairs
            var sqlParameters = new Dictionary<string, string>();
            if (toAdd.ParameterGroup != null)
            {
                foreach (var item in toAdd.ParameterGroup)
                {
                    // A value that is not a string becomes null through the as cast instead of
                    // failing; a repeated key would make Add throw.
                    sqlParameters.Add(item.Key, item.Value as string);
                }
            }
            // For now, only DataTables can be created via the UX
            var dc = new DashboardComponent
                         {
                             UserId = CurrentUser.UserID,
                             TemplateSchema = toAdd.SelectedTemplateResourceName,
                             Settings = JsonConvert.SerializeObject(sqlParameters),
                             Title = toAdd.Title,
                             Ordinal = toAdd.Position
                         };

            mDashboardService.AddComponent(dc);

            return new EmptyResult();
        }

        /// <summary>
        /// MVC Action
        /// Performs update on an existing dashboard component
        /// </summary>
        /// <param name="toEdit">New <see cref="DashboardComponent"/> definition</param>
        /// <returns></returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult EditComponent(AddEditViewModel toEdit)
        {
            if (!ModelState.IsValid)
            {
                var errMsg = AceptaErrorList.ConvertRangeListToString(ModelState.Values.SelectMany(x => x.Errors));
                return EmptyResult_PromptAMessage(errMsg);
            }

            // Unlike AddComponent, the edit path checks the name before saving and returns the
            // message instead of updating.
            var checkNameKeyErr = CheckNameExists(toEdit.Title, toEdit.DashboardComponentId);

            if (!checkNameKeyErr.IsNullOrEmpty())
            {
                return EmptyResult_PromptAMessage(checkNameKeyErr);      
            }
            // Format Parameters into name value pairs
            var sqlParameters = new Dictionary<string, string>();
            if (toEdit.ParameterGroup != null)
            {
                foreach (var item in toEdit.ParameterGroup)
                {
                    // Same conversion as in AddComponent: non-string values become null, and a
                    // repeated key throws.
                    sqlParameters.Add(item.Key, item.Value as string);
                }
            }

            // A new entity is built rather than loaded, so every field the service writes comes
            // from the posted form, with Id marking which row to replace.
            var dc = new DashboardComponent
                         {
                             Id = toEdit.DashboardComponentId,
                             UserId = CurrentUser.UserID,
                             TemplateSchema = toEdit.SelectedTemplateResourceName,
                             Settings = JsonConvert.SerializeObject(sqlParameters),
                             Title = toEdit.Title,
                             Ordinal = toEdit.Position
                         };

            mDashboardService.UpdateComponent(dc);

            return new EmptyResult();
        }

        /// <summary>
        /// MVC Action
        /// Removes a <see cref="DashboardComponent"/>
        /// </summary>
        /// <param name="id">The <see cref="DashboardComponent.Id"/> of the <see cref="DashboardComponent"/> to be removed.</param>
        /// <returns></returns>
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        [HttpPost]
        public ActionResult DeleteComponent(int id)
        {
            mDashboardService.RemoveComponent(id);
            return new EmptyResult();
        }


        /// <summary>
        /// MVC Partial
        /// Retrieves the updated <see cref="DashboardComponentViewModel"/> for a dashboard component to be refreshed.
        /// </summary>
        /// <param name="id">The <see cref="DashboardComponent.Id"/></param>
        /// <returns></returns>
        [AjaxOnly]
        [HttpGet]
        public ActionResult RefreshComponent(int id)
        {
            try
            {
                var dc = mDashboardService.GetComponent(id);

                return
                    PartialView("_DisplayTabVersion", new DashboardComponentViewModel(dc) { DataTable = GetTemplateColumns(dc) });
            }
            catch (Exception)
            {
                // Only rethrows; a missing component or failed render reaches the caller
                // unchanged.
                throw;
            }
        }





        #region Unexpected Implementation Helpers

        /// <summary>
        /// Runs the component's report template with its stored parameters. Any failure gives an
        /// empty table, so the dashboard shows no rows instead of an error.
        /// </summary>
        DataTable GetTemplateColumns(DashboardComponent toRefresh)
        {
            try
            {
                // The stored JSON parameters are deserialized again for every refresh, so
                // the current template data is fetched each time (the template's query).
                var parameters = JsonConvert.DeserializeObject<Dictionary<string, object>>(toRefresh.Settings);
                var returnDT = mReportDataService.GetDashboardData(mDashboardService.GetTemplate(toRefresh.TemplateSchema).Queries.FirstOrDefault(), parameters);

                return returnDT.Table ?? new DataTable();
            }
            catch (Exception)
            {
                return new DataTable();
            }
        }

        /// <summary>
        /// Builds the list of report templates available for a dashboard component.
        /// </summary>
        List<TemplateListItemViewModel> GetSelectListTemplates()
        {
            // Only each template's ID and Name are copied; the view needs nothing more for the
            // selection list.
            var templates = new List<TemplateListItemViewModel>();
            foreach (var template in mDashboardService.GetTemplates())
            {
                templates.Add(new TemplateListItemViewModel { Id = template.Schema, Name = template.Schema });
            }
            return templates;
        }

        /// <summary>
        /// The message refusing a title that another of the user's components has (an edited
        /// component may keep its own), or null.
        /// </summary>
        string CheckNameExists(string name, int componentId)
        {
            var named = mDashboardService.GetDashboard(CurrentUser.UserID).Count(c => c.Title == name && c.Id != componentId);
            return named > 0 ? "A dashboard component with this title exists." : null;
        }

        /// <summary>
        /// The refusal of a posted form: status 400 with the messages.
        /// </summary>
        ActionResult InvalidPartialResult(string message)
        {
            return new HttpStatusCodeResult(System.Net.HttpStatusCode.BadRequest, message);
        }

        /// <summary>
        /// No change made: the message for the page to show.
        /// </summary>
        ActionResult EmptyResult_PromptAMessage(string message)
        {
            return Content(message);
        }
        #endregion
    }
}

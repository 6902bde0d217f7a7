using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using NLog;
using BrareTra.RALNOTEC.DataLayer;
#if JOB_EXPORT_OTHER_VERSION
using BrareTra.RALNOTEC.DataService;
#endif
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.JobExport;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.JobReport;
using BrareTra.RALNOTEC.JobReport.Service;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Enums;
using BrareTra.RALNOTEC.Security;
#if JOB_EXPORT_OTHER_VERSION
using BrareTra.RALNOTEC.QueueService;
#endif
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.ViewModels.JobExport;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;
#if JOB_EXPORT_OTHER_VERSION
using BrareTra.RALNOTEC.WebSecurity;
#endif
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.Controllers
{
	[AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageJobAccounting,
		RequireFeature = PALicenseFeatures.Analyze)]
	public class JobExportController : BaseTaskController
	{
		#region Fields

		private readonly IJobAccountingRunService _accountingRunService;
		private readonly IJobColumnService _columnService;
		private readonly ICustomFieldService _customFieldService;
		private readonly IJobDataViewService _dataViewService;
		private readonly IJobExportService _exportService;
		private readonly IGroupService _groupService;
		private readonly IPrinterService _printerService;
		private readonly ICompanyService _companyService;
		private readonly IJobSearchCriteriaService _jobSearchCriteriaService;
		private Logger _logger;

		#endregion

		#region Constructors

#if JOB_EXPORT_OTHER_VERSION
		public JobExportController():
		    this(null, null, null, null, null, null, null, null, null, null, null, null)
		{
		}
#endif

		public JobExportController(
			IJobExportService exportService,
			IJobColumnService columnService,
			IPATaskService taskService,
			ISettingsRetrieveService settingsService,
			IUserService userService,
			IPrinterService printerService,
			IGroupService groupService,
			ICustomFieldService customFieldService,
			INotifyTaskService notifyService,
			IJobDataViewService dataViewService,
			IJobAccountingRunService accountingRunService,
			ICompanyService companyService,
			IJobSearchCriteriaService jobSearchCriteriaService)
			: base(taskService, notifyService, settingsService)
		{
			// The site's kernel hands in every service.
			this._exportService = exportService;
#if JOB_EXPORT_OTHER_VERSION
			this._columnService = columnService ?? PAIOC.Resolve<IJobColumnService>();
#else
			this._columnService = columnService;
			this._dataViewService = dataViewService;
			this._accountingRunService = accountingRunService;
#endif
			this._printerService = printerService;
			this._groupService = groupService;
			this._customFieldService = customFieldService;
#if JOB_EXPORT_OTHER_VERSION
			this._dataViewService = dataViewService ?? PAIOC.Resolve<IJobDataViewService>();
			this._accountingRunService = accountingRunService ?? PAIOC.Resolve<IJobAccountingRunService>();
#endif
		    this._companyService = companyService;
			this._jobSearchCriteriaService = jobSearchCriteriaService;
		}

		#endregion

		#region Actions


		[HttpGet]
		[AjaxOrChildActionOnly]
		public ActionResult AccountingRunStart()
		{
			// When the task starts, a plain Success is returned; otherwise the current run status
			// is shown instead.
			if (_accountingRunService.StartTask())
				return Content(ViewActionResult.Success, "text/plain");

			return AccountingRunStatus();
		}

		[HttpGet]
		[AjaxOrChildActionOnly]
		public ActionResult AccountingRunStatus()
		{
			var accountingRun = _accountingRunService.GetLatestRun();
            return PartialView("_JobAccountingRunStatus", accountingRun);
		}

		[HttpGet]
		[AjaxOrChildActionOnly]
		public ActionResult AccountingRunStop()
		{
			_accountingRunService.StopTask();
			return AccountingRunStatus();
		}

		[HttpGet]
		[AjaxOrChildActionOnly]
		public ActionResult ChangeExportColumnsBegin(int exportId)
		{
#if JOB_EXPORT_OTHER_VERSION
            var export = _exportService.GetExportById(exportId);

            // A missing export or a Placeholder-format export has no columns to edit, so this
            // returns Success instead of an error.
            if (export == null || export.ExportFormatType == PAJobExportExportFormatType.Placeholder)
                return Content(ViewActionResult.Success, "text/plain");

            var exporter = _exportService.LoadExportFromModel(export);
			if (null == exporter)
				return Content("Error: No exporter found for saved export ID " + exportId);

			// The exporter's connection is shared so the column form can reuse it.
			exporter.ShareConnection(); //share the connection across the export form

			return View("ChangeColumns/Begin", ToViewModel(exporter));
#else
			// The exporter's columns to edit.
			return WithExporter(exportId, exporter => PartialView("ExporterColumns/ColumnListEdit", ToViewModel(exporter)));
#endif
		}

        private void FilterExtraColumns(EditExportViewModel export)
        {
            //If they aren't in one of the existing fields then remove them from extra fields
            //this happens when a column was added and then removed
            int pos = 0;
            // Iterating over a copy lets items be removed from ExtraFriendlyNames inside the loop.
            foreach (var extraCol in export.ExtraFriendlyNames.ToList())
            {
                if (export.NewFriendlyNames.Contains(extraCol))
                    continue;

                // The position is looked up before Remove so the matching property name at the
                // same index can be dropped; the two lists are kept in step by index.
                pos = export.ExtraFriendlyNames.ToList().IndexOf(extraCol);
                export.ExtraFriendlyNames.Remove(extraCol);

                // The count check keeps RemoveAt from throwing when the property list is shorter
                // than the friendly-name list.
                if (export.ExtraPropertyNames.ToList().Count > pos)
                    export.ExtraPropertyNames.RemoveAt(pos);
            }
        }
         
		[BrareTra.Web.Infrastructure.AjaxOrChildActionOnly]
		[HttpPost]
		public ActionResult ChangeExportColumnsEnd(int exportId, List<JobExportColumnViewModel> columnViewModels)
		{
#if JOB_EXPORT_OTHER_VERSION
		    var export = _exportService.GetExportById(exportId);

            if (null == export || export.ExportFormatType == PAJobExportExportFormatType.Placeholder)
                return ConstructResult(PartialView("ExportColumns/End"), AjaxResult.Success);

            var exporter = _exportService.LoadExportFromModel(export);
			if (null == exporter)
				return ConstructResult(PartialView("ExportColumns/End"), new AjaxResult(
					new InvalidOperationException("No active exporter found with the given ID.")));

            
			var exportMapper = new JobExportColumnMapper(exporter);
			// Only columns whose properties match the exporter are mapped; the result fully
			// replaces the current column list.
			exportMapper.RequirePropertyMatch = true;
			var columns = exportMapper.MapPropertiesToColumns(columnViewModels);

			exporter.ExportColumns.Clear();
			exporter.ExportColumns.AddRange(columns);

			var viewModel = ToViewModel(exporter);
            // Extras no longer among the selected columns are trimmed from the view model before
            // saving, so removed columns do not linger in the form.
            FilterExtraColumns(viewModel);

            exporter.Save();

			return ConstructResult(PartialView("ExportColumns/End"), viewModel, AjaxResult.Success);
#else
			// The exporter's columns become those posted, in their order.
			return WithExporter(exportId, exporter =>
			{
				var known = (exporter.Columns ?? new List<JobExportColumn>()).Concat(DataViewColumns(0)).ToList();
				exporter.Columns = (columnViewModels ?? new List<JobExportColumnViewModel>()).Where(SelectExportColumn).Select(c => ToColumn(c, known)).ToList();
				return ValidateResultJson(_exportService.Update(exporter));
			});
#endif
		}

		private void CheckAddColumn(EditExportViewModel export, JobExportColumnMapper mapper)
		{
            // A name already among the new columns, or already among the extras, is never added
            // twice; otherwise the friendly name and its property name are appended together so
            // their indexes match.
            if(!export.NewFriendlyNames.Contains(export.ExtraFriendlyName))
            {
                //If the column is already in the new names we don't need to do anything
                //if not then check to see if it's in one of the extra names and don't do anything
                //if it isn't then add it to the extra names
                if (export.ExtraFriendlyNames.Contains(export.ExtraFriendlyName))
                    return;
                export.ExtraFriendlyNames.Add(export.ExtraFriendlyName);             
                export.ExtraPropertyNames.Add(mapper.FriendlyNameToPropertyName(export.ExtraFriendlyName));
            }   
		}


        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult ChangeExporterConfig(int id)
        {
#if JOB_EXPORT_OTHER_VERSION
	        var export = _exportService.GetExportById(id);
	        if (null == export)
	        {
		        return PartialView("_BadExportModal");
	        }

	        var exporter = _exportService.LoadExportFromModel(export);
            if (exporter == null)
                return Content("Error: No exporter found for saved export ID " + id);

            return View("ChangeExporter/EditExporter", ToViewModel(exporter));
#else
			return WithExporter(id, exporter => PartialView(ToViewModel(exporter)));
#endif
        }

        /// <summary>
        /// POST: /JobExport/ChangeExporterConfig
        /// </summary>
        /// <remarks>
        /// This doesn't allow the destination type to be changed because it's performed inline
        /// in the destination editor partial view.
        /// </remarks>
        [HttpPost]
        [ValidateAntiForgeryToken, AjaxOnly]
#if JOB_EXPORT_OTHER_VERSION
        public ActionResult ChangeExporterConfig(EditExportViewModel toUpdate, 
			PAJobExporterType exporterType, PAExportDestinationType destinationType, bool confirmedSchedulableChange = false)
		{
			string previousName;
			// The delete of the old export and the save of its replacement share this scope;
			// returning early without Complete discards both.
			using (var scope = new TransactionScope())
			{
				var exportToUpdate = _exportService.LoadExportFromModel(toUpdate.ExportId);
				if (exportToUpdate == null)
					return ConstructResult(AjaxResult.Failure(new InvalidDataException("The export you are updating does not exist.")));
                
				var previousExportType = exportToUpdate.Type;
				previousName = exportToUpdate.Name;

				// An unconfirmed change of schedulable type returns Success without saving
				// anything, so the client can ask for confirmation and post again with
				// confirmedSchedulableChange set.
				if (confirmedSchedulableChange == false && exportToUpdate.SchedulableType != (PAJobExporterSchedulableType)toUpdate.SchedulableType)
				{
					return ConstructResult(AjaxResult.Success);
				}

				//If the exporter type changes on the form then we need to
				//load the new editor into its own view
				if (exporterType != previousExportType || destinationType != exportToUpdate.DestinationType)
				{
					//1. Copy the name and description over - this is applicable in all cases.
					var newExporter = _exportService.ExportEditorFactory.CreateEditor(exporterType);
					newExporter.DestinationType = destinationType;
					newExporter.Description = exportToUpdate.Description;
					newExporter.Name = exportToUpdate.Name;
					// The replacement keeps the old ID, name, description and next run time so the
					// export stays the same record from the user's view.
					newExporter.ID = exportToUpdate.ID;
				    newExporter.SchedulableType = (PAJobExporterSchedulableType)toUpdate.SchedulableType;
					newExporter.NextRunTime = exportToUpdate.NextRunTime;
				    // A replaced exporter always starts in Basic format, whatever format the old
				    // one had.
				    newExporter.ExportFormatType = PAJobExportExportFormatType.Basic;

					//2. If the underlying editor type has changed, create a new one
					if (exporterType != previousExportType)
					{
						//3. Keep their filter settings when the exporter changes if the columns are compatible
						newExporter.ExportColumns.CopyLists(exportToUpdate.ExportColumns);
						// Copied columns are kept only when the configurations are compatible;
						// otherwise the type's defaults replace the selection, but only if any
						// exist.
						if (!newExporter.ExportConfiguration.IsCompatibleWith(exportToUpdate.ExportConfiguration))
						{
							//default columns for new export type
							var defaultColumns = _exportService.GetDefaultExportColumns(exporterType);
							if (defaultColumns.Count > 0)
							{
								newExporter.ExportColumns.SelectedColumns.CopyFrom(defaultColumns);
							}
						}

                        // The old export is deleted only when the exporter type changes; a
                        // destination-only change reuses the same ID and is overwritten by the
                        // save below.
                        _exportService.Delete(exportToUpdate);
                    }   
					exportToUpdate = newExporter;
				}

				// Copy over all of the values from the view model object, so the user can
				//  change values on the form and not have them lost when the power field 
				//  changes.
				toUpdate.CopyOntoExportEditor(exportToUpdate);
				
				//And save to complete the transaction
				exportToUpdate.Save();
				scope.Complete();
			}

		    return ConstructResult(AjaxResult.Success);
		}
#else
		public ActionResult ChangeExporterConfig(int exportId, PAJobExporterType exporterType, PAExportDestinationType destinationType)
		{
			// The form's name, date, time and number formats and the exporter kind's settings; a
			// change of kind makes a new exporter of that kind in its place, with its columns,
			// criteria and destination.
			var exporter = _exportService.Get(exportId);
			if (exporter == null)
				return Json(new { success = false, errors = new[] { "The export you are updating does not exist." } });
			if (exporter.ExporterType != exporterType)
			{
				var replacement = (BaseJobExporter)ExporterFactory.CreateDomainModel(exporterType);
				replacement.TaskId = exporter.TaskId;
				replacement.Columns = exporter.Columns;
				replacement.SearchCriteria = exporter.SearchCriteria;
				replacement.Destination = exporter.Destination;
				exporter = replacement;
			}
			if (exporter.Destination == null || exporter.Destination.DestinationType != destinationType)
				exporter.Destination = CreateDestination(destinationType);
			return ValidateResultJson(CopyFormOntoExporter(exporter, exporterType));
		}
#endif

        /// <summary>
        /// POST: /JobExport/ChangeExporterConfiguration, the settings dialog (ChangeExporterConfig) posted: the
        /// settings stored as ChangeExporterConfig stores them, then back to the edit page.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult ChangeExporterConfiguration(int exportId, PAJobExporterType exporterType, PAExportDestinationType destinationType)
        {
            var result = (JsonResult)ChangeExporterConfig(exportId, exporterType, destinationType);
            if (!(bool)((dynamic)result.Data).success)
                return result;
            return RedirectToAction("EditExport", new { id = exportId });
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult ChangeExporterFilter(int id)
        {
#if JOB_EXPORT_OTHER_VERSION
	        var export = _exportService.GetExportById(id);
	        if (null == export)
	        {
		        return PartialView("_BadExportModal");
	        }

	        var exporter = _exportService.LoadExportFromModel(export);
            if (exporter == null)
                return Content("Error: No exporter found for saved export ID " + id);

            return View("ChangeFilter/EditFilter", ToViewModel(exporter));
#else
			return WithExporter(id, exporter => PartialView(ToViewModel(exporter)));
#endif
        }

        /// <summary>
        /// POST: /JobExport/ChangeExporterFilter
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken, AjaxOnly]
        public ActionResult ChangeExporterFilter(int exportId, JobSearchCriteriaViewModel model)
		{
#if JOB_EXPORT_OTHER_VERSION
			using (var scope = new TransactionScope())
			{
			    
				var exportToUpdate = _exportService.LoadExportFromModel(exportId);
				// A null model and a missing export give the same failure, before any field is
				// touched.
				if (model == null || exportToUpdate == null)
					return ConstructResult(AjaxResult.Failure(new ArgumentNullException("The export you are updating does not exist.")));
				
                exportToUpdate.UseCriteria = model.UseCriteria;
			    exportToUpdate.ApplicationScope = model.ApplicationScope;
				exportToUpdate.AdvancedSearchCriteria = model.AdvancedSearchXml;
				exportToUpdate.BasicSearchCriteria = model.BasicSearchXml;
				// The XML criteria fields are set first, then the structured criteria are
				// refreshed from the same model.
				exportToUpdate.Criteria.UpdateCriteria(model);

				//And save to complete the transaction
				exportToUpdate.Save();
				scope.Complete();
			}

			return ConstructResult(ViewActionResult.Success);
#else
			// The jobs the exporter writes: the job search's criteria posted.
			// The page's Filter names a saved job search to take, or the export itself (its own criteria).
			string filter = ValueProvider.GetValue("Filter")?.AttemptedValue;
			return WithExporter(exportId, exporter =>
			{
				var saved = string.IsNullOrEmpty(filter) || filter == exporter.Name ? null : _jobSearchCriteriaService.ListAllForUser(User.IntId()).FirstOrDefault(c => c.Name == filter);
				exporter.SearchCriteria = saved ?? BaseJobController.ToSearchCriteria(model ?? new JobSearchCriteriaViewModel());
				return ValidateResultJson(_exportService.Update(exporter));
			});
#endif
		}

		[HttpGet]
		[AjaxOrChildActionOnly]
		public ActionResult CreateExport(JobSearchCriteriaViewModel searchViewModel = null, int jobDataViewId = 0)
		{
#if JOB_EXPORT_OTHER_VERSION
		    // Without posted search criteria, a fresh criteria model is built for the current user
		    // with date-range filtering on.
		    if (searchViewModel == null)
		    {
		        searchViewModel = new JobSearchCriteriaViewModel(CurrentUser);
                searchViewModel.PopulateListData(_printerService, _groupService, _customFieldService, _dataViewService,  _companyService,
                    DisplayedLicenseFeatures);
                searchViewModel.UseDateRange = true;
		    }
			// Copy the selection view model to the export view model.  We need
			//  an export model so that the export editor can be used to replace
			//  export-specific data.
			var exportViewModel = new CreateExportViewModel(searchViewModel);
			
            if (0 < searchViewModel.DataViewId)
                exportViewModel.StartPage = "DataViews";       
            if (0 < jobDataViewId)
                exportViewModel.JobDataViewId = jobDataViewId;
            else
                exportViewModel.JobDataViewId = _dataViewService.GetDefaultJobDataView().ID;  //default to the normal QuasatoCollect view 
            exportViewModel.ApplicationScope = CurrentLogin.ApplicationScope;

			return View("Create", exportViewModel);
#else
			// The create form: the job search to export (the job screen's, else every job) and the
			// columns of the job data view (else the main job columns), delimited to a folder.
			var exporter = new JobStringDelimitedFileExporter
			{
				SearchCriteria = searchViewModel == null ? new JobSearchCriteria() : BaseJobController.ToSearchCriteria(searchViewModel),
				Columns = DataViewColumns(jobDataViewId),
				DateFormat = GeneralSettings.SupportedDateFormats[0], TimeFormat = GeneralSettings.SupportedTimeFormats[1], DecimalPlaces = 2,
				FieldDelimiter = ",", WriteColumnHeaders = true, EscapeFields = true,
				Destination = new FileExportDestinationNetworkFolder()
			};
			return View("Create", ToViewModel(exporter));
#endif
		}

		[HttpPost]
		[ValidateAntiForgeryToken]
#if JOB_EXPORT_OTHER_VERSION
		public ActionResult CreateExport(CreateExportViewModel viewModel,
		    PAJobExporterType exporterType, PAExportDestinationType destinationType)
		{
			using (var scope = new TransactionScope())
			{
				var dataView = _dataViewService.RetrieveJobDataViewById(viewModel.JobDataViewId);
				// A missing data view returns a message with a Success result, so nothing is
				// created and the scope is left uncompleted.
				if (null == dataView)
				{
				    return ConstructResult(
				        MvcApplication.StateMessages.Create(ControllerExtensions.AppMessage_Export_NoDataViewSpecified),
				        AjaxResult.Success);
				}

				//Get the export based on the type selected
				//Add to result
				var newExport = _exportService.CreateExporter(exporterType, dataView.MasterView.ID);
				newExport.DestinationType = destinationType;
                var defaultColumns = _exportService.GetDefaultExportColumns(exporterType);
				if (defaultColumns.Count > 0)
				{
					// Default columns for the type are copied only when there are any; otherwise
					// the selection stays as the new exporter built it.
					newExport.ExportColumns.SelectedColumns.CopyFrom(defaultColumns);
				}
			    newExport.ExportFormatType = PAJobExportExportFormatType.Basic;

				// Copy the name, description, and search criteria from the view model to 
				//  the new export editor.  This lets the user change data in the 
				//  selection form and have it saved even when an export-specific portion
				//  of the creation form is submitted.
				viewModel.CopyOntoExportEditor(newExport);

				//And save to complete the transaction
				newExport.Save();
				scope.Complete();
			}

			// Redirect to the home page to show the user their newly-created export
			TempData["StartPage"] = "Exports";
			return ConstructResult(MvcApplication.ActionMessages.Create("CreateExport"), AjaxResult.Success);			
		}
#else
		public ActionResult CreateExport(PAJobExporterType exporterType, PAExportDestinationType destinationType)
		{
			// The kind's exporter with the form's name, formats, settings, columns and criteria and
			// the destination's settings (Destination.*), stored as a task the task runner runs.
			var exporter = (BaseJobExporter)ExporterFactory.CreateDomainModel(exporterType);
			exporter.Destination = CreateDestination(destinationType);
			exporter.CreatorName = User.Identity.Name;
			ValidateResult result = CopyFormOntoExporter(exporter, exporterType, true);
			if (!result.Success)
				return ValidateResultJson(result);
			return RedirectToAction("EditExport", new { id = exporter.TaskId });
		}
#endif


		[HttpPost]
		[AjaxOnly]
		[ValidateAntiForgeryToken]
		public ActionResult Delete(int id)
		{
#if JOB_EXPORT_OTHER_VERSION
			try
			{
				// An export still referenced elsewhere raises a foreign key violation, which is
				// returned as a failure message instead of an exception.
				_exportService.Delete(id);
				return ConstructResult(ViewActionResult.Success);
			}
			catch (ForeignKeyViolationException)
			{
				return ConstructResult(ViewActionResult.Failure, 
					MvcApplication.StateMessages.Create(ForeignKeyViolationMessage()));
			}
#else
			// This version's exports are task definitions, deleted with their schedules; another
			// task's id is refused.
			ValidateResult result = new ValidateResult();
			if (_exportService.Get(id) == null)
				result.AddError("No job export has the id.", "id");
			else
				result = _exportService.Delete(id);
			return Json(new { success = result.Success, errors = result.Errors.Select(e => e.Message) });
#endif
		}


		[HttpGet]
		[AjaxOrChildActionOnly]
		public ActionResult DestinationConfig(PAExportDestinationType destinationType)
		{
#if JOB_EXPORT_OTHER_VERSION
			var exporter = _exportService.ExportEditorFactory.CreateEditor(destinationType);
			exporter.DestinationType = destinationType;
			var view = View("_DestinationDetails", ToViewModel(exporter));
			return view;
#else
			// A destination's settings for the create and edit forms.
			return PartialView("_DestinationDetails", CreateDestination(destinationType));
#endif
		}

		[HttpGet]
		public ActionResult EditExport(int id)
		{
#if JOB_EXPORT_OTHER_VERSION
			ViewData["ExportId"] = id;
			return View();
#else
			return WithExporter(id, exporter => View(ToViewModel(exporter)));
#endif
		}

		/// <summary>
		/// POST: /JobExport/EditExport/N, the edit page's form: the columns it writes (columnViewModels) and its
		/// jobs (a saved search named in Filter, else the criteria model.*); back to the page when both are stored.
		/// </summary>
		[HttpPost]
		[ValidateAntiForgeryToken]
		public ActionResult EditExport(int id, List<JobExportColumnViewModel> columnViewModels, JobSearchCriteriaViewModel model)
		{
			var columns = (JsonResult)ChangeExportColumnsEnd(id, columnViewModels);
			if (!(bool)((dynamic)columns.Data).success)
				return columns;
			var filter = (JsonResult)ChangeExporterFilter(id, model);
			if (!(bool)((dynamic)filter.Data).success)
				return filter;
			return RedirectToAction("EditExport", new { id });
		}

		/// <summary>
		/// GET: /JobExport/ExporterColumnEdit?filter=N&amp;id=column: the export's columns with their widths, totals and
		/// texts (the fixed-width rows), the column named id in its edit row.
		/// </summary>
		[HttpGet]
		public ActionResult ExporterColumnEdit(int filter, string id = null)
		{
			ViewBag.EditedColumn = id;
			return WithExporter(filter, exporter => View("ExporterColumns/FixedWidthColumns", ToViewModel(exporter)));
		}

		/// <summary>POST: /JobExport/ExportColumnUpdate, a column's edit row: its width, the text of a placeholder column and its total.</summary>
		[HttpPost]
		[ValidateAntiForgeryToken]
		public ActionResult ExportColumnUpdate(string name, int filter, int size, string defaultValue, PAAggregationType aggregate)
		{
			return WithExporter(filter, exporter =>
			{
				var column = exporter.Columns.FirstOrDefault(c => c.DisplayName == name);
				if (column == null)
					return Json(new { success = false, errors = new[] { "The export has no column of that name." } });
				column.Width = size;
				column.DummyText = defaultValue;
				column.AggregationType = aggregate;
				var result = _exportService.Update(exporter);
				return result.Success ? RedirectToAction("ExporterColumnEdit", new { filter }) : (ActionResult)ValidateResultJson(result);
			});
		}

		/// <summary>POST: /JobExport/ExportColumnRemove, a column's remove row: the column named taken out (RemoveColumn).</summary>
		[HttpPost]
		[ValidateAntiForgeryToken]
		public ActionResult ExportColumnRemove(string name, int filter)
		{
			var column = _exportService.Get(filter)?.Columns.FirstOrDefault(c => c.DisplayName == name);
			var result = (JsonResult)RemoveColumn(filter, column?.ColumnKey);
			return (bool)((dynamic)result.Data).success ? RedirectToAction("ExporterColumnEdit", new { filter }) : (ActionResult)result;
		}

		/// <summary>GET: /JobExport/ExportFilter/N, back from the column rows to the export's page.</summary>
		[HttpGet]
		public ActionResult ExportFilter(int id)
		{
			return RedirectToAction("EditExport", new { id });
		}

        [HttpGet]
        public ActionResult EditJobAccountingExport()
        {
            return View();
        }

		[HttpGet]
		[AjaxOrChildActionOnly]
		public ActionResult ExporterConfig(PAJobExporterType exporterType)
		{
#if JOB_EXPORT_OTHER_VERSION
			var exporter = _exportService.ExportEditorFactory.CreateEditor(exporterType);
			return View(ToViewModel(exporter));
#else
			// The kind's settings for the create form. The page names its fields after its variable
			// csvModel, and its selects find their values by that name in the view data.
			var settings = ToViewModel((BaseJobExporter)ExporterFactory.CreateDomainModel(exporterType)).ExporterViewModel;
			ViewData["csvModel"] = settings;
			return PartialView("Exporters/ConfigEdit", settings);
#endif
		}


        [BrareTra.Web.Infrastructure.AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult ExportStart(int exportId, bool redirect = false)
		{
			
			// A running export is not started again; the current status is returned.
			if (_exportService.GetTaskStatusOfExport(exportId)?.State == PATaskState.Running)
			{
				return ExportStatus(exportId);
			}

			var task = _exportService.StartTask(exportId);
		    // A null task means no run was started, so the stored status is shown instead.
		    if (task == null)
		    {
		        return ExportStatus(exportId);
		    }

		    return PartialView("Status", task.Status);
		}

        [BrareTra.Web.Infrastructure.AjaxOrChildActionOnly]
        [HttpGet]
        public ActionResult ExportStatus(int exportId)
        {
            var taskStatus = _exportService.GetTaskStatusOfExport(exportId);
#if JOB_EXPORT_OTHER_VERSION
            var export = _exportService.GetExportById(exportId);

            // For a real (non-Placeholder) export, a missing status or a true result from
            // UpdateStatusOfTask shows the bad-export modal instead of the status.
            if (null != export && 
                export.ExportFormatType != PAJobExportExportFormatType.Placeholder && 
                (export.Status == null || UpdateStatusOfTask(export)))
            {
                return PartialView("_BadExportModal");
            }
#endif
            
            return PartialView("Status", taskStatus);
        }
    
        [BrareTra.Web.Infrastructure.AjaxOrChildActionOnly]
		[HttpGet]
		public ActionResult ExportStop(int exportId, int taskStatusId)
		{
			_taskService.Stop(exportId, taskStatusId); // the export's own run: another task's run with the id is left
		    var status = ExportStatus(exportId);
            return status;
		}
		
	    [HttpGet]
		public ActionResult Index()
		{
			// The stored exports with their latest runs.
			return View(new IndexViewModel { Exports = new ExportListItemMapper().MapToModel(_exportService.ListWithStatus()) });
		}


        [BrareTra.Web.Infrastructure.AjaxOrChildActionOnly]
		public ActionResult JobAccountingRunList()
		{
			var runList = _accountingRunService.GetAccountingRuns();
			return PartialView("_JobAccountingRunList", runList);
		}

        [HttpPost]
        [AjaxOnly]
        public ActionResult RemoveColumn(int exportId, string columnName)
        {
#if JOB_EXPORT_OTHER_VERSION
			var export = _exportService.GetExportById(exportId);
            if (null == export || export.ExportFormatType == PAJobExportExportFormatType.Placeholder)
                return ConstructResult(PartialView("ExportColumns/End"), AjaxResult.Success);

            var exporter = _exportService.LoadExportFromModel(export);
			if (null == exporter)
				return ConstructResult(PartialView("ExportColumns/End"), new AjaxResult(
					new InvalidOperationException("No active exporter found with the given ID.")));

			exporter.ExportColumns.RemoveByName(columnName);

            var viewModel = ToViewModel(exporter);
            FilterExtraColumns(viewModel);

            exporter.Save();

            return ConstructResult(PartialView("ExportColumns/End"), viewModel, AjaxResult.Success);
#else
			return WithExporter(exportId, exporter =>
			{
				exporter.Columns.RemoveAll(c => c.ColumnKey == columnName);
				return ValidateResultJson(_exportService.Update(exporter));
			});
#endif
		}

        [HttpPost]
        [ValidateAntiForgeryToken, AjaxOnly]
        public ActionResult RevertAccountingRun(int jobAccountingRunId)
        {
			return ValidateResultJson(_accountingRunService.RevertAccountingRun(jobAccountingRunId));
        }

		[HttpPost]
		[ValidateAntiForgeryToken, AjaxOnly]
		public ActionResult UpdateExportGeneralSettingsInline(int id, string name, string value)
		{
#if JOB_EXPORT_OTHER_VERSION
			// Invalid input returns the model-state errors before any data is loaded.
			if (!ModelState.IsValid)
				return UpdateExportGeneralSettingsError();

			using (var scope = new TransactionScope())
			{
				var exportToUpdate = _exportService.LoadExportFromModel(id);
				if (exportToUpdate == null)
					return UpdateExportGeneralSettingsError();

				// Only "Name" and "Description" change anything; any other name still saves the
				// export unchanged.
				switch (name)
				{
					case "Name":
						exportToUpdate.Name = value;
						break;
					case "Description":
						exportToUpdate.Description = value;
						break;
				}
				exportToUpdate.Save();
				scope.Complete();
			}

			return ConstructResult(ViewActionResult.Success);
#else
			// The exporter's name, checked as the edit page checks it, then stored; a name refused by
			// either is answered as the form's input errors.
			if (name != "Name")
				throw new ArgumentOutOfRangeException("name");
			return WithExporter(id, exporter =>
			{
				var form = ToViewModel(exporter);
				form.Name = exporter.Name = value;
				ModelState.Merge((TryValidateModel(form) ? _exportService.Update(exporter) : new ValidateResult()).ModelState);
				return ModelState.IsValid ? ConstructResult(ViewActionResult.Success) : UpdateExportGeneralSettingsError();
			});
#endif
		}

        [HttpPost]
        [ValidateAntiForgeryToken, AjaxOnly]
        public ActionResult UpdateExportFormatSettingsInline(int id, string name, string value)
        {
#if JOB_EXPORT_OTHER_VERSION
            using (var scope = new TransactionScope())
            {
                var exportToUpdate = _exportService.LoadExportFromModel(id);
                if (exportToUpdate == null)
                    return ConstructResult(AjaxResult.Failure(new InvalidDataException("The export you are updating does not exist.")));
	            // Enum.Parse accepts the enum member name or its numeric value as text and throws
	            // for anything else, which leaves the scope uncompleted.
	            exportToUpdate.ExportFormatType = (PAJobExportExportFormatType)Enum.Parse(typeof(PAJobExportExportFormatType), value);
				exportToUpdate.Save();
				scope.Complete();
            }

            var toReturn = ConstructResult(ViewActionResult.Success);
            //Let the user know they may want to edit the columns again. The form may also be open
            //so it needs to be refreshed
            toReturn.RefreshTargets.Add(JobExportRefreshTargets.ExportListItem(id));
            // The column form is refreshed too, since it may be open and a format change can
            // affect the columns.
            toReturn.RefreshTargets.Add(JobExportRefreshTargets.EditExportColumnsForm(id));

            return toReturn;
#else
			// The exporter's date, time and number formats and the characters it strips.
			return WithExporter(id, exporter =>
			{
				int decimalPlaces;
				switch (name)
				{
					case "DateFormat": exporter.DateFormat = value; break;
					case "TimeFormat": exporter.TimeFormat = value; break;
					case "CharactersToStrip": exporter.CharactersToStrip = value; break;
					case "DecimalPlaces":
						if (!int.TryParse(value, out decimalPlaces))
							return Json(new { success = false, errors = new[] { "The decimal places are a number." } });
						exporter.DecimalPlaces = decimalPlaces;
						break;
					default:
						throw new ArgumentOutOfRangeException("name");
				}
				return ValidateResultJson(_exportService.Update(exporter));
			});
#endif
        }


		#endregion

		#region Private Helper Methods

        private AjaxResult UpdateExportGeneralSettingsError()
        {
            return ConstructResult(
                    ViewActionResult.Failure,
                    CreateModelStateErrors());
        }
		
		private AjaxResult ConstructChangeColumnResult(int exportId, string headerString)
		{
			var export = _exportService.Get(exportId);
            // A Placeholder export returns an empty result, with no column view.
            if (export.ExportFormatType == PAJobExportExportFormatType.Placeholder)
                return new AjaxResult();

			var exporter = export; // the stored export is its exporter
			var viewModel = ToViewModel(exporter);
			viewModel.NewHeaderString = headerString;
			return ConstructResult(PartialView("ExportColumns/End"), viewModel, AjaxResult.Success);
		}

		private EditExportViewModel ToViewModel(BaseJobExporter exporter)
		{
#if JOB_EXPORT_OTHER_VERSION
			// Every edit view model also carries the full company list.
			return new EditExportViewModel(exporter, _exportService, CurrentUser)
			{
                CompanyList = _companyService.GetList()
			};
#else
			Uri ftp;
			if (!Uri.TryCreate((exporter.Destination as FileExportDestinationFtpUpload)?.Url, UriKind.Absolute, out ftp))
				ftp = null;
			var exporterViewModel = (BaseJobExporterViewModel)ExporterFactory.CreateViewModel(exporter.ExporterType);
			((dynamic)ExporterFactory.GetMapper(exporter.ExporterType)).MapToModel((dynamic)exporterViewModel, (dynamic)exporter);
			exporterViewModel.IsAccountingRun = exporter.IsAccountingRun;
			return new EditExportViewModel
			{
				ExportId = exporter.TaskId, Name = exporter.Name, IsSchedulable = exporter.IsSchedulable, SendEmailNotification = exporter.SendEmailNotification,
				DateFormat = exporter.DateFormat, TimeFormat = exporter.TimeFormat, DecimalPlaces = exporter.DecimalPlaces, CharactersToStrip = exporter.CharactersToStrip,
				ReportType = exporter.OutputType, ExporterViewModel = exporterViewModel,
				NewFriendlyNames = (exporter.Columns ?? new List<JobExportColumn>()).Select(c => c.DisplayName).ToList(),
				Columns = (exporter.Columns ?? new List<JobExportColumn>()).Select(c => new JobExportColumnMapper().MapToModel(c)).Select(c => { c.Filter = exporter.TaskId; c.Type = exporter.ExporterType; return c; }).ToList(),
				SearchCriteriaModel = JobSearchCriteriaModel(exporter.SearchCriteria ?? new JobSearchCriteria()),
				ValidDateFormats = GeneralSettings.SupportedDateFormats.Select(f => new SelectListItem { Text = f, Value = f }).ToList(),
				ValidTimeFormats = GeneralSettings.SupportedTimeFormats.Select(f => new SelectListItem { Text = f, Value = f }).ToList(),
				RegularColumnTemplate = new JobExportColumnViewModel(),
				DummyColumnTemplate = new JobExportColumnViewModel { IsDummyColumn = true },
				ArchiveDirectory = (exporter.Destination as FileExportDestinationNetworkFolder)?.UNCPath,
				FtpHost = ftp == null ? null : ftp.Host, FtpPort = ftp?.Port, FtpUser = (exporter.Destination as FileExportDestinationFtpUpload)?.Username,
				MessageLog = exporter.TaskId == 0 ? null : _exportService.GetTaskStatusOfExport(exporter.TaskId)?.Message,
				Enabled = exporter.TaskId != 0, SettingsAreValid = exporter.Validate().Success,
				ExportEntity = new JobExporterKind
				{
					ExporterType = exporter.ExporterType, OutputType = exporter.OutputType,
					DefaultColumns = DataViewColumns(0).Select((c, i) => new JobExportColumnChoice { Name = c.ColumnKey, Description = c.DisplayName, SortOrder = i, OutputType = exporter.OutputType }).ToList()
				}
			};
#endif
		}

        /// <summary>
        /// Explicitly removed invalid columns
        /// </summary>
	    private bool SelectExportColumn(JobExportColumnViewModel c)
			{
				// The default sorting column is always kept, before the internal-column checks
				// run.
				if (JobExportColumn.DefaultSorting.ColumnName.Equals(c.ColumnName))
			        return true;
	        var toReturn = true;
            // Both internal column names are excluded from selection.
            toReturn &= !JobColumnService.InternalColumnName.Equals(c.ColumnName);
            toReturn &= !JobColumnService.InternalColumnName2.Equals(c.ColumnName);            
	        
            return toReturn;
		}


		/// <summary>
		/// What the use of the stored exporter answers; a refusal (JSON) when no export has the id.
		/// </summary>
		private ActionResult WithExporter(int exportId, Func<BaseJobExporter, ActionResult> use)
		{
			var exporter = _exportService.Get(exportId);
			if (exporter == null)
				return Json(new { success = false, errors = new[] { "No job export has the id." } });
			return use(exporter);
		}

		/// <summary>
		/// The result as JSON: whether it succeeded, and its errors' messages.
		/// </summary>
		private JsonResult ValidateResultJson(ValidateResult result)
		{
			return Json(new { success = result.Success, errors = result.Errors.Select(e => e.Message) });
		}

		/// <summary>
		/// A new destination of the type, or null for a type no exporter of this screen delivers to.
		/// </summary>
		internal static IExportDestination CreateDestination(PAExportDestinationType destinationType)
		{
			switch (destinationType)
			{
				case PAExportDestinationType.NetworkFolder:
					return new FileExportDestinationNetworkFolder();
				case PAExportDestinationType.FtpUpload:
					return new FileExportDestinationFtpUpload();
			}
			return null;
		}

		/// <summary>
		/// The posted form onto the exporter: its name and formats, the settings of its kind
		/// (Exporter.*: the kind's own properties) and of its destination (Destination.*); a new exporter also takes
		/// its columns (Columns[i].*, else those of the job data view jobDataViewId) and its criteria
		/// (SearchCriteriaModel.*). The exporter is then stored.
		/// </summary>
		private ValidateResult CopyFormOntoExporter(BaseJobExporter exporter, PAJobExporterType exporterType, bool isNew = false)
		{
			var result = new ValidateResult();
			var viewModel = new EditExportViewModel { ExporterViewModel = (BaseJobExporterViewModel)ExporterFactory.CreateViewModel(exporterType) };
			TryUpdateModel(viewModel, null, null, new[] { "ExporterViewModel" });
			TryUpdateModel((dynamic)exporter, "Exporter", exporter.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(p => p.CanWrite).Select(p => p.Name).ToArray());
			if (exporter.Destination == null)
				result.AddError("This export does not deliver its file to that destination.", "destinationType");
			else
				TryUpdateModel((dynamic)exporter.Destination, "Destination");
			foreach (var error in ModelState.Values.SelectMany(v => v.Errors))
				result.AddError(error.ErrorMessage);
			if (!result.Success)
				return result;

			exporter.Name = viewModel.Name;
			exporter.SendEmailNotification = viewModel.SendEmailNotification;
			exporter.DateFormat = viewModel.DateFormat;
			exporter.TimeFormat = viewModel.TimeFormat;
			exporter.DecimalPlaces = viewModel.DecimalPlaces;
			exporter.CharactersToStrip = viewModel.CharactersToStrip;
			// The settings dialog's fields of the kind (ASP Exporters/ConfigEdit: csvModel.*), over
			// the kind's settings as they now stand.
			if (ValueProvider.ContainsPrefix("csvModel"))
			{
				var settings = (BaseJobExporterViewModel)ExporterFactory.CreateViewModel(exporterType);
				var mapper = (dynamic)ExporterFactory.GetMapper(exporterType);
				mapper.MapToModel((dynamic)settings, (dynamic)exporter);
				settings.DestinationModel = new ExportDestinationViewModelFactory().Create(exporter.Destination.DestinationType); // read by the binder's checks
				TryUpdateModel((dynamic)settings, "csvModel", null, new[] { "DestinationModel" });
				foreach (var error in ModelState.Values.SelectMany(v => v.Errors))
					result.AddError(error.ErrorMessage);
				if (!result.Success)
					return result;
				mapper.MapToDomain((dynamic)exporter, (dynamic)settings);
			}
			if (!isNew)
				return _exportService.Update(exporter);
			int jobDataViewId;
			var columns = DataViewColumns(int.TryParse(ValueProvider.GetValue("jobDataViewId")?.AttemptedValue, out jobDataViewId) ? jobDataViewId : 0);
			exporter.Columns = viewModel.Columns != null && viewModel.Columns.Count > 0 ? viewModel.Columns.Where(SelectExportColumn).Select(c => ToColumn(c, columns)).ToList() : columns;
			exporter.SearchCriteria = viewModel.SearchCriteriaModel == null ? new JobSearchCriteria() : BaseJobController.ToSearchCriteria(viewModel.SearchCriteriaModel);
			return _exportService.Create(exporter);
		}

		/// <summary>
		/// The columns of the job data view; without one (or with none in it), the printed jobs' main
		/// columns.
		/// </summary>
		private List<JobExportColumn> DataViewColumns(int jobDataViewId)
		{
			var columns = jobDataViewId != 0 ? _dataViewService.GetById(jobDataViewId)?.JobColumns : null;
			if (columns == null || columns.Count == 0)
				columns = new Dictionary<string, PAColumnType> { { "DatePrinted", PAColumnType.DateTime }, { "UserName", PAColumnType.String }, { "DocumentName", PAColumnType.String }, { "PhysicalPages", PAColumnType.Integer }, { "TotalCost", PAColumnType.Cost } }
					.Select(c => new JobColumn { ColumnKey = c.Key, DisplayName = c.Key, ColumnType = c.Value }).ToList();
			return columns.Select(JobExportColumn.CreateFromJobColumn).ToList();
		}

		/// <summary>
		/// A posted column (the forms post its key and heading): a copy of the known column of its key (the export's own, else
		/// the job data view's: its type, width, total and text) under the posted heading; else the column as posted.
		/// </summary>
		private static JobExportColumn ToColumn(JobExportColumnViewModel column, IEnumerable<JobExportColumn> known)
		{
			var exportColumn = known.Where(c => c.ColumnKey == column.ColumnKey).Select(c => Newtonsoft.Json.JsonConvert.DeserializeObject<JobExportColumn>(Newtonsoft.Json.JsonConvert.SerializeObject(c))).FirstOrDefault()
				?? new JobExportColumnMapper().MapToDomain(column);
			if (!string.IsNullOrEmpty(column.DisplayName))
				exportColumn.DisplayName = column.DisplayName;
			if (string.IsNullOrEmpty(exportColumn.DisplayName))
				exportColumn.DisplayName = exportColumn.ColumnKey;
			return exportColumn;
		}

		private static JobSearchCriteriaViewModel JobSearchCriteriaModel(JobSearchCriteria criteria)
		{
			return BaseJobController.ToSearchCriteriaViewModel(criteria);
		}

	    #endregion
	}
}

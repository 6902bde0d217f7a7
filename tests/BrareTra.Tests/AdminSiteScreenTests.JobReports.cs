/*
 * Exercises the job report and canned report screens through their controllers, which are resolved
 * from a shared Ninject kernel and backed by a test database that some tests fill with raw SQL.
 * Job report tests first create users and a job with AdminJobAndAnotherUser. They then make
 * reports with CreateJobReport and read them back through MyJobReportNames and JobReportEdit, so
 * every check goes through the controller's own answers. Canned report tests run inside
 * AsAdministrator, which sets the thread's principal for the call and restores it afterwards. The
 * report parameter binder and the number mapper are called directly, without users or reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.JobReport;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.Web.Infrastructure;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// Custom job reports: the signed-in user's report definitions.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        /// <summary>A report of the signed-in user made on the screen, from a search's criteria and a data view.</summary>
        private int CreateJobReport(string name, int jobDataViewId, JobSearchCriteriaViewModel criteria = null)
        {
            // The answer's "success" value is checked before its "id" is read, so a refused
            // creation fails at this assertion and not later in the test.
            var created = Controller<JobReportController>().CreateJobReport(new CreateViewModel { ReportName = name, JobDataViewId = jobDataViewId, SearchViewModel = criteria });
            Assert.True((bool)Field(created, "success"));
            return (int)Field(created, "id");
        }

        private IEnumerable<string> MyJobReportNames()
        {
            // JobReportList answers with JSON whose items have no type named here, so each item's
            // ReportName property is read by reflection.
            var list = (IEnumerable<object>)((JsonResult)Controller<JobReportController>().JobReportList()).Data;
            return list.Select(r => (string)r.GetType().GetProperty("ReportName").GetValue(r));
        }

        private EditViewModel JobReportEdit(int id)
        {
            // Edit answers with a view whose model holds the stored name, columns and search
            // criteria; the tests read saved state back through it, not from the database.
            return (EditViewModel)((ViewResult)Controller<JobReportController>().Edit(id)).Model;
        }

        [Fact]
        public void JobReportIsCreatedFromADataViewAndCriteriaAndListedForItsUserOnly()
        {
            // Index 1 is the second user. The report created straight through the service belongs
            // to that user, so it must stay out of the signed-in user's list.
            int other = AdminJobAndAnotherUser()[1];
            _kernel.Get<IJobCustomReportService>().Create(new JobCustomReport { ReportName = "Theirs", CreatorId = other });
            // The data view has two columns, and their keys become the report's columns in the
            // same order, as the column check below expects.
            int costs = CreateDataView("Costs", "DocumentName", "TotalCost");

            // The criteria posted with the report are stored with it: printer 7 and a custom
            // range, whose end day is read back from the edit model.
            int id = CreateJobReport("November", costs, new JobSearchCriteriaViewModel
            {
                PrinterId = 7, RangeType = PADateRangeType.Custom, CustomFromDate = new DateTime(2026, 11, 1), CustomToDate = new DateTime(2026, 11, 30)
            });

            Assert.Equal(new[] { "November" }, MyJobReportNames());
            var report = JobReportEdit(id);
            Assert.Equal(new[] { "DocumentName", "TotalCost" }, report.Columns.Select(c => c.ColumnKey));
            Assert.Equal(7, report.SearchCriteriaModel.PrinterId);
            Assert.Equal(PADateRangeType.Custom, report.SearchCriteriaModel.RangeType);
            Assert.Equal(new DateTime(2026, 11, 30), report.SearchCriteriaModel.CustomToDate);
        }

        [Fact]
        public void JobReportIsBuiltFromItsScreenIntoAPageHoldingTheJobsRows()
        {
            // Settings are set up and refreshed in the cache, and the schema database is switched
            // to its test configuration, before the report is created and built.
            CachedSettings.Setup(_kernel.Get<SettingsRetrieveService>(), null, _kernel.Get<BrareTra.RALNOTEC.Licensing.ILicenseService>(), new WebCachedSettingsStore(), new WebCachedLicenseStore());
            CachedSettings.RefreshSettings();
            SchemaDatabase.UseTestConfig();
            AdminJobAndAnotherUser();
            // The data view lists UserName and then DocumentName, so job 1 of admin gives a row
            // whose cells are admin and then plan.pdf, as the Html check expects.
            int id = CreateJobReport("Documents", CreateDataView("Names", "UserName", "DocumentName"));

            var built = (BuildViewModel)((ViewResult)Controller<JobReportController>().Build(id)).Model;

            Assert.Equal("Documents", built.ReportName);
            Assert.Null(built.Message);
            Assert.Contains("<tr><td>admin</td><td>plan.pdf</td>", built.Html);
        }

        [Fact]
        public void JobReportIsRenamedItsColumnsAndCriteriaChangedAndItIsDeleted()
        {
            AdminJobAndAnotherUser();
            int id = CreateJobReport("November", CreateDataView("Costs", "DocumentName", "TotalCost"));
            var reports = Controller<JobReportController>();

            // Renaming goes through the inline update by field name; the new name is read back
            // from the edit model below.
            Assert.True((bool)Field(reports.UpdateInline(id, "ReportName", "Costs by page"), "success"));
            // Three rows are posted, but the one with a blank key is dropped. This leaves two
            // stored columns, TotalCost and then PhysicalPages, each keeping the TotalOn and sort
            // direction it was posted with.
            Assert.True((bool)Field(reports.FinishEditColumns(id, new List<JobColumnViewModel>
            {
                new JobColumnViewModel { ColumnKey = "TotalCost", TotalOn = true },
                new JobColumnViewModel { ColumnKey = "" },
                new JobColumnViewModel { ColumnKey = "PhysicalPages", SortDirection = PASortDirection.Descending }
            }), "success"));
            // The criteria update replaces the range and user and also keeps the document name,
            // copy count and job-time flag that the form posted.
            Assert.True((bool)Field(reports.UpdateJobCriteriaFilters(id, new JobSearchCriteriaViewModel { RangeType = PADateRangeType.LastMonth, UserId = 3, DocumentName = "plan", CopyCount = 2, SearchJobTime = true }), "success"));

            var report = JobReportEdit(id);
            Assert.Equal("Costs by page", report.ReportName);
            Assert.Equal(new[] { "TotalCost", "PhysicalPages" }, report.Columns.Select(c => c.ColumnKey));
            Assert.Equal(new[] { true, false }, report.Columns.Select(c => c.TotalOn));
            Assert.Equal(PASortDirection.Descending, report.Columns[1].SortDirection);
            // With TotalOn set on the TotalCost column, TotalOnList answers true.
            Assert.True((bool)((JsonResult)reports.TotalOnList(id)).Data);
            Assert.Equal(PADateRangeType.LastMonth, report.SearchCriteriaModel.RangeType);
            Assert.Equal(3, report.SearchCriteriaModel.UserId);
            // the filters the form posted are shown again, so saving the form keeps them
            Assert.Equal(new object[] { "plan", 2, true }, new object[] { report.SearchCriteriaModel.DocumentName, report.SearchCriteriaModel.CopyCount, report.SearchCriteriaModel.SearchJobTime });

            // Delete of a single report succeeds even though it is the user's only report, which
            // BulkDelete refuses in the refusal test.
            Assert.True((bool)Field(reports.Delete(id), "success"));
            Assert.Empty(MyJobReportNames());
        }

        [Fact]
        public void JobReportColumnEditorGivesTheRowOfAColumnAtItsIndex()
        {
            // The template row gets back the index it was given, 3, and the display name that
            // belongs to the key RealTotalCost.
            var row = (JobColumnViewModel)((PartialViewResult)Controller<JobReportController>().EditColumnTemplate(3, "RealTotalCost")).Model;

            Assert.Equal(3, row.Index);
            Assert.Equal("RealTotalCost", row.ColumnKey);
            Assert.Equal("Total cost", row.DisplayName);
        }

        [Fact]
        public void AReportParameterIsBoundToTheEditorOfItsPostedKind()
        {
            // The binder picks the concrete parameter view model from the request form's
            // ParameterType, which is set here to the number of the DateRange kind.
            var context = Controller<JobDataViewController>().ControllerContext;
            context.HttpContext.Request.Form["ParameterType"] = ((int)ReportParameterKind.DateRange).ToString();
            // The other values, here only Name, come from the value provider built over this
            // collection.
            var posted = new System.Collections.Specialized.NameValueCollection { { "Name", "Period" } };

            // Metadata is given for the base type, yet the bound result must be a
            // ParameterDateRangeViewModel that carries the posted Name.
            var bound = new ReportParameterModelBinder().BindModel(context, new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(BaseReportParameterViewModel)),
                ValueProvider = new NameValueCollectionValueProvider(posted, System.Globalization.CultureInfo.InvariantCulture)
            });

            Assert.Equal("Period", Assert.IsType<ParameterDateRangeViewModel>(bound).Name);
        }

        [Fact]
        public void ANumberParameterTakesThePostedValueWithinItsRangeOnlyWhenItMayBeChanged()
        {
            // Bounds are 1 to 10. Because IsOverridable is set, the posted 40 is taken but brought
            // down to the maximum, 10.
            var stored = new ParameterNumber { MinValue = 1, MaxValue = 10, Value = 5, IsOverridable = true };
            new ParameterNumberMapper().MapToDomain(stored, new ParameterNumberViewModel { Value = 40 });
            Assert.Equal(10, stored.Value);

            // Once the value may not be changed, a posted 2 is ignored even though it lies within
            // range, and the value stays 10.
            stored.IsOverridable = false;
            new ParameterNumberMapper().MapToDomain(stored, new ParameterNumberViewModel { Value = 2 });
            Assert.Equal(10, stored.Value);
        }

        [Fact]
        public void JobReportRefusesNoNameAnUnknownReportAndDeletingTheLastOne()
        {
            AdminJobAndAnotherUser();
            // Data view id 0 is enough here, since these reports are used only for naming and
            // deletion.
            int first = CreateJobReport("November", 0);
            int second = CreateJobReport("December", 0);
            var reports = Controller<JobReportController>();

            // A name made only of a space counts as no name, and so does an empty name in the
            // inline update.
            Assert.False((bool)Field(reports.CreateJobReport(new CreateViewModel { ReportName = " " }), "success"));
            Assert.False((bool)Field(reports.UpdateInline(first, "ReportName", ""), "success"));
            // An unknown id gets HTTP status 400 instead of a JSON answer.
            Assert.Equal(400, ((HttpStatusCodeResult)reports.Delete(999)).StatusCode);

            // Bulk delete of both reports answers failure with this message, yet only the second
            // one stays listed: the first is removed and the last one is kept.
            var bulk = reports.BulkDelete(first + "," + second);
            Assert.False((bool)Field(bulk, "success"));
            Assert.Equal("You must have at least one report", Field(bulk, "message"));
            Assert.Equal(new[] { "December" }, MyJobReportNames());
        }

        /// <summary>The canned report service reads the rights of the thread's user: here the administrator.</summary>
        private void AsAdministrator(Action act)
        {
            // The data layer's user service is taken from the kernel, and a user named admin is
            // created, before the thread's principal is set to that name.
            DataLayerFactory.UserService = () => _kernel.Get<IUserService>();
            _kernel.Get<IUserService>().CreateUser(new User { UserName = "admin", NetworkName = "admin", IsActive = true, SecurityProfileId = 1 });
            var previous = System.Threading.Thread.CurrentPrincipal;
            // A generic identity named admin with no roles; its name matches the UserName and
            // NetworkName of the user created above.
            System.Threading.Thread.CurrentPrincipal = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity("admin"), new string[0]);
            try
            {
                act();
            }
            finally
            {
                // Restored in finally, so a failing assertion inside act still hands later code on
                // this thread the principal it had before.
                System.Threading.Thread.CurrentPrincipal = previous;
            }
        }

        [Fact]
        public void CannedReportContainersAreListedForAnAdministrator()
        {
            AsAdministrator(() =>
            {
                // SavedId of the created document is the container id that the listed item must
                // carry.
                int id = _kernel.Get<ICannedReportService>().CreateDocument(new CannedReportContainer { ContainerName = "Monthly usage" }).SavedId;

                var list = (ViewResult)Controller<CannedReportController>().Index();

                // Index answers with the ContainerList view and passes the containers in
                // ViewBag.selectedContainer, not as the view's model.
                Assert.Equal("ContainerList", list.ViewName);
                var listed = ((IEnumerable<BrareTra.RALNOTEC.Web.ViewModels.CannedReport.ContainerListItemViewModel>)list.ViewBag.selectedContainer).Single();
                Assert.Equal(new object[] { "Monthly usage", id }, new object[] { listed.Name, listed.ContainerId });
            });
        }

        [Fact]
        public void ACannedReportContainerIsRenamedInPlaceAndDeleted()
        {
            AsAdministrator(() =>
            {
                var service = _kernel.Get<ICannedReportService>();
                int id = service.CreateDocument(new CannedReportContainer { ContainerName = "Monthly usage" }).SavedId;
                int other = service.CreateDocument(new CannedReportContainer { ContainerName = "Weekly" }).SavedId;
                var reports = Controller<CannedReportController>();

                // The simple container's inline update accepts both Name and PreparedBy; the
                // service then returns the new values.
                Assert.True((bool)Field(reports.UpdateSimpleContainerInline(id, "Name", "November usage"), "success"));
                // The composite update with an unknown field name answers failure and leaves the
                // fields checked below as they were.
                Assert.False((bool)Field(reports.UpdateCompositeContainerInline(id, "NoSuchField", "x"), "success"));
                Assert.True((bool)Field(reports.UpdateSimpleContainerInline(id, "PreparedBy", "Ann"), "success"));
                Assert.Equal("November usage", service.GetContainer(id).Name);
                Assert.Equal("Ann", service.GetContainer(id).PreparedBy);
                // Bulk delete of both containers succeeds. Deleting the first one again afterwards
                // answers failure, because it no longer exists.
                Assert.True((bool)Field(reports.BulkDelete(id + "," + other), "success"));
                Assert.False((bool)Field(reports.DeleteContainer(id), "success"));
            });
        }

        [Fact]
        public void CannedReportContainersAreCreatedFromTheirFormsAndEditedOnTheSimpleOne()
        {
            AsAdministrator(() =>
            {
                var reports = Controller<CannedReportController>();
                // A simple container is stored with IsComposite false and the chosen default range
                // as its RangeType, as the service then returns.
                reports.CreateSimpleContainer(new BrareTra.RALNOTEC.Web.ViewModels.CannedReport.CreateSimpleContainerViewModel { ReportFriendlyName = "Monthly usage", DefaultDateRange = PADateRangeType.Today });
                int total;
                var stored = _kernel.Get<ICannedReportService>().GetContainers(new PagingInfo(), out total).Single();
                Assert.Equal(new object[] { "Monthly usage", false, PADateRangeType.Today }, new object[] { stored.Name, stored.IsComposite, stored.RangeType });

                // The edit controller posts a new friendly name through its form and is given a
                // new ControllerContext over a SessionContext.
                var edit = WithForm(Controller<CannedReportController>(), "ContainerId", stored.ContainerId.ToString(), "ReportFriendlyName", "November usage");
                edit.ControllerContext = new ControllerContext(new SessionContext(), new System.Web.Routing.RouteData(), edit);
                // EditContainer still shows the stored name, because only EditSimpleContainer
                // below applies the posted one.
                var form = (BrareTra.RALNOTEC.Web.ViewModels.CannedReport.EditSimpleContainerViewModel)((ViewResult)edit.EditContainer(stored.ContainerId)).Model;
                Assert.Equal("Monthly usage", form.ReportFriendlyName);
                // Exactly one of the offered date ranges has the value Custom, compared without
                // regard to case.
                Assert.Single(form.AvailableDateRanges, r => r.Value.Equals("Custom", StringComparison.OrdinalIgnoreCase));
                // EditSimpleContainer takes the new name from the form and leaves IsComposite and
                // the range unchanged.
                edit.EditSimpleContainer(stored.ContainerId);
                stored = _kernel.Get<ICannedReportService>().GetContainer(stored.ContainerId);
                Assert.Equal(new object[] { "November usage", false, PADateRangeType.Today }, new object[] { stored.Name, stored.IsComposite, stored.RangeType });
                // A container made from the composite form is stored with IsComposite set.
                reports.CreateCompositeContainer(new BrareTra.RALNOTEC.Web.ViewModels.CannedReport.CreateCompositeContainerViewModel { ReportFriendlyName = "Yearly" });
                Assert.True(_kernel.Get<ICannedReportService>().GetContainers(new PagingInfo(), out total).Single(c => c.Name == "Yearly").IsComposite);
            });
        }

        [Fact]
        public void ACannedReportContainersBuildIsATaskOfTheContainerRunNow()
        {
            AsAdministrator(() =>
            {
                int id = _kernel.Get<ICannedReportService>().CreateDocument(new CannedReportContainer { ContainerName = "Monthly usage" }).SavedId;

                var reports = Controller<CannedReportController>();
                // Build is given a UrlHelper over an empty route table before it is called.
                reports.Url = new UrlHelper(reports.ControllerContext.RequestContext, new System.Web.Routing.RouteCollection());

                Assert.True((bool)Field(reports.Build(id), "success"));

                var tasks = _kernel.Get<BrareTra.RALNOTEC.Tasks.IPATaskService>();
                // Build queues a task that is due within the next minute. Its single pending
                // schedule leads to a ReportBuildTask naming this canned container by type, id and
                // name.
                var build = (ReportBuildTask)tasks.GetTask(tasks.GetPendingSchedules(DateTime.Now.AddMinutes(1)).Single().TaskId);
                Assert.Equal(ReportType.Canned, build.ReportType);
                Assert.Equal(id, build.ReportId);
                Assert.Equal("Monthly usage", build.ReportName);
                // a container that is gone: the failure answer, like the success one, goes out on a GET
                Assert.Equal(JsonRequestBehavior.AllowGet, ((JsonResult)reports.Build(id + 1)).JsonRequestBehavior);
            });
        }

        [Fact]
        public void ACannedReportIsScheduledWithItsDeliveryThenListedAndOpenedForEdit()
        {
            AsAdministrator(() =>
            {
                int id = _kernel.Get<ICannedReportService>().CreateDocument(new CannedReportContainer { ContainerName = "Monthly usage" }).SavedId;
                // The delivery details come from form fields under DestinationModel, not from the
                // view model passed to CreateSchedule.
                var reports = WithForm(Controller<CannedReportController>(), "DestinationModel.From", "braretra@localhost", "DestinationModel.To", "ann@localhost", "DestinationModel.Subject", "Usage");

                // The next run joins RunDate with the 6:30 RunTime, and Interval 60 becomes
                // RepeatMinute 60, as the listed schedule shows.
                reports.CreateSchedule(new ScheduledReportViewModel
                {
                    Name = "Monthly", Enabled = true, RunDate = new DateTime(2026, 12, 1), RunTime = new TimeSpan(6, 30, 0), UseRecurring = true, Interval = 60,
                    ReportSource = new BrareTra.RALNOTEC.Services.Reporting.ReportSource { ReportId = id, ReportType = ReportType.Canned }
                }, BrareTra.RALNOTEC.ImportExport.PAExportDestinationType.Email);

                // ScheduleList, filtered by container id and canned type, answers with a partial
                // view whose model holds exactly this one schedule.
                var schedule = ((IEnumerable<PATaskSchedule>)((PartialViewResult)reports.ScheduleList(new PagingInfo(), id, ReportType.Canned)).Model).Single();
                Assert.Equal(new DateTime(2026, 12, 1, 6, 30, 0), schedule.NextRun);
                Assert.Equal(60, schedule.RepeatMinute);
                // kept with its creator, whom the task runner's e-mail notice goes to
                Assert.Equal("admin", _kernel.Get<BrareTra.RALNOTEC.Tasks.IPATaskService>().GetTask(schedule.TaskId).CreatorName);
                // EditSchedule answers with the stored name, run time and e-mail destination, and
                // the report task service holds the same recipient.
                var edit = (ScheduledReportViewModel)((ViewResult)reports.EditSchedule(schedule.TaskId)).Model;
                Assert.Equal("Monthly", edit.Name);
                Assert.Equal(new TimeSpan(6, 30, 0), edit.RunTime);
                Assert.Equal("ann@localhost", ((BrareTra.RALNOTEC.Web.ViewModels.ImportExport.FileExportDestinationEmailViewModel)edit.DestinationModel).To);
                var delivery = _kernel.Get<BrareTra.RALNOTEC.Services.Reporting.IReportTaskService>().GetReportExportOptions(schedule.TaskId).Destination;
                Assert.Equal("ann@localhost", ((BrareTra.RALNOTEC.ImportExport.FileExportDestinationEmail)delivery).To);

                // the edit form posted back with another recipient stores that delivery
                WithForm(Controller<CannedReportController>(), "TaskId", schedule.TaskId.ToString(), "DestinationModel.From", "braretra@localhost", "DestinationModel.To", "bob@localhost", "DestinationModel.Subject", "Usage")
                    .EditSchedule(edit, BrareTra.RALNOTEC.ImportExport.PAExportDestinationType.Email);
                // Read again after the post, the task's export options hold the e-mail destination
                // with the recipient from the second form.
                delivery = _kernel.Get<BrareTra.RALNOTEC.Services.Reporting.IReportTaskService>().GetReportExportOptions(schedule.TaskId).Destination;
                Assert.Equal("bob@localhost", ((BrareTra.RALNOTEC.ImportExport.FileExportDestinationEmail)delivery).To);

                // while it runs, its edit page opened with no referrer is the read-only one
                _kernel.Get<BrareTra.RALNOTEC.Tasks.IPATaskService>().CreateStatus(new PATaskStatus { TaskId = schedule.TaskId, Name = "Monthly", State = PATaskState.Running, StartTimeStamp = DateTime.Now });
                // The controller gets a UrlHelper again before this call, which now answers with
                // the shared PendingSchedule partial view instead of the edit form.
                reports.Url = new UrlHelper(reports.ControllerContext.RequestContext, new System.Web.Routing.RouteCollection());
                Assert.Equal("~/Views/Shared/PendingSchedule.cshtml", ((PartialViewResult)reports.EditSchedule(schedule.TaskId)).ViewName);
            });
        }

        [Fact]
        public void ACannedReportContainersSubReportsAreListedMovedRenamedAndDeleted()
        {
            AsAdministrator(() =>
            {
                int id = _kernel.Get<ICannedReportService>().CreateDocument(new CannedReportContainer { ContainerName = "Monthly usage" }).SavedId;
                // Two sub-reports are inserted directly with SortOrder 10 and 20, so Printers
                // comes before Users until the move.
                _database.Execute("INSERT INTO CannedReport (ReportId, ContainerId, Name, SortOrder) VALUES (1, " + id + ", 'Printers', 10), (2, " + id + ", 'Users', 20);");
                var reports = Controller<CannedReportController>();
                Func<IEnumerable<string>> listed = () => ((IEnumerable<BrareTra.RALNOTEC.Web.ViewModels.CannedReport.SubReportListItemViewModel>)((PartialViewResult)reports.SubReportsList(id)).Model).Select(r => r.Name);

                // Moving report 2 up puts it ahead of report 1, giving Users and then Printers.
                reports.ChangeReportOrder(2, "up");
                Assert.Equal(new[] { "Users", "Printers" }, listed());
                // The inline rename and the delete both answer success, which leaves only the
                // renamed report listed.
                Assert.True((bool)Field(reports.UpdateSubReportInline(1, "Name", "Top printers"), "success"));
                Assert.True((bool)Field(reports.DeleteSubReport(2), "success"));
                Assert.Equal(new[] { "Top printers" }, listed());
                int total;
                // Deleting a sub-report leaves its container in place, so exactly one container is
                // still listed.
                Assert.Single(_kernel.Get<ICannedReportService>().GetContainers(new PagingInfo(), out total));
            });
        }

        [Fact]
        public void ASubReportIsCreatedOnlyOnATemplateTheServiceHolds()
        {
            AsAdministrator(() =>
            {
                int id = _kernel.Get<ICannedReportService>().CreateDocument(new CannedReportContainer { ContainerName = "Monthly usage" }).SavedId;
                var reports = Controller<CannedReportController>();

                // The service holds no templates in this test, so the create form offers none. A
                // create that names PrinterUsage then answers failure and stores no sub-report.
                Assert.Empty(((BrareTra.RALNOTEC.Web.ViewModels.CannedReport.CreateSubReportViewModel)((PartialViewResult)reports.CreateSubReport(id)).Model).ReportTemplates);
                Assert.False((bool)Field(reports.CreateSubReport(new BrareTra.RALNOTEC.Web.ViewModels.CannedReport.CreateSubReportViewModel { ContainerId = id, Title = "Printers", SelectedReportTemplateResourceName = "PrinterUsage" }), "success"));
                Assert.Empty(_kernel.Get<ICannedReportService>().GetContainer(id).CannedReports);
            });
        }

        [Fact]
        public void ASubReportMovedFirstGoesBeforeAllTheOthers()
        {
            AsAdministrator(() =>
            {
                int id = _kernel.Get<ICannedReportService>().CreateDocument(new CannedReportContainer { ContainerName = "Monthly usage" }).SavedId;
                int other = _kernel.Get<ICannedReportService>().CreateDocument(new CannedReportContainer { ContainerName = "Weekly" }).SavedId;
                // Three sub-reports of the first container get SortOrder 10, 20 and 30. One of the
                // other container also gets 10, the same value as Printers.
                _database.Execute("INSERT INTO CannedReport (ReportId, ContainerId, Name, SortOrder) VALUES (1, " + id + ", 'Printers', 10), (2, " + id + ", 'Users', 20), (3, " + id + ", 'Sites', 30), (4, " + other + ", 'Queues', 10);");
                var reports = Controller<CannedReportController>();

                // Moving Sites first puts it ahead of Printers and Users, which keep their order
                // among themselves.
                reports.ChangeReportOrder(3, "first");

                Assert.Equal(new[] { "Sites", "Printers", "Users" }, ((IEnumerable<BrareTra.RALNOTEC.Web.ViewModels.CannedReport.SubReportListItemViewModel>)((PartialViewResult)reports.SubReportsList(id)).Model).Select(r => r.Name));
                // the other container's report keeps its place
                Assert.Equal("10", _database.Query("SELECT SortOrder FROM CannedReport WHERE ReportId = 4"));
            });
        }
    }
}

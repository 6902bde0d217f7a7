/*
 * Tests the job export screen's controller actions end to end, from creating and editing exporters
 * through running them to rendering their views. Helpers give each controller a fake posted form
 * through its value provider. They can also compile a .cshtml file from the web project at run
 * time and render it through a RazorView subclass. Tests seed rows with _database and read results
 * back through services from _kernel. Tests that write files make a unique temp folder and delete
 * it in a finally block, so a failed assertion still cleans up.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.JobExport;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.JobExport;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// Job exporters created and edited on the job export screen.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        /// <summary>
        /// Each call gives a new controller whose value provider holds only these pairs, so
        /// whatever an action such as CreateExport binds comes from them alone.
        /// </summary>
        private JobExportController JobExportForm(params string[] fields)
        {
            return WithForm(Controller<JobExportController>(), fields);
        }

        /// <summary>The controller with the posted form's fields (name, value, name, value …).</summary>
        private static T WithForm<T>(T controller, params string[] fields) where T : Controller
        {
            // Fields are read in pairs: ("Name", "X", "DecimalPlaces", "2") adds Name=X at i=0 and
            // DecimalPlaces=2 at i=2. An odd count throws at fields[i + 1]. No fields gives an
            // empty form, and a repeated name gets both values under one key.
            var form = new NameValueCollection();
            for (int i = 0; i < fields.Length; i += 2)
                form.Add(fields[i], fields[i + 1]);
            // The invariant culture makes values such as "2" or "0.4" parse the same on any
            // machine.
            controller.ValueProvider = new NameValueCollectionValueProvider(form, CultureInfo.InvariantCulture);
            return controller;
        }

        /// <summary>The site's plain view at the path, compiled from its .cshtml and rendered with the model.</summary>
        private static string RenderPlain(Controller controller, string path, object model)
        {
            return RenderPage(controller, path, PlainPage(path), model);
        }

        /// <summary>The site's plain view at the path, compiled from its .cshtml.</summary>
        private static WebViewPage PlainPage(string path)
        {
            // Walks up from the test's output folder until a parent holds the "001_BrareTra"
            // folder. If none does, Parent becomes null and the loop throws.
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(root.FullName, "001_BrareTra")))
                root = root.Parent;
            // Trimming "~" and "/" turns "~/Views/X.cshtml" into a relative path, so Path.Combine
            // appends it under the web project instead of treating it as rooted.
            string file = Path.Combine(root.FullName, "001_BrareTra/src/BrareTra.RALNOTEC.Web", path.TrimStart('~', '/'));
            var host = new System.Web.Mvc.Razor.MvcWebPageRazorHost(path, file);
            // These imports let the generated page class use HtmlHelper extensions and LINQ
            // without @using lines in the view.
            foreach (var name in new[] { "System", "System.Linq", "System.Web.Mvc", "System.Web.Mvc.Html" })
                host.NamespaceImports.Add(name);
            System.Web.Razor.GeneratorResults code;
            using (var reader = File.OpenText(file))
                code = new System.Web.Razor.RazorTemplateEngine(host).GenerateCode(reader);
            // Every loaded assembly that has a file is passed as a reference, so the view compiles
            // against whatever the test process already uses. Dynamic assemblies are filtered
            // first because they have no file location.
            var references = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.Location != "").Select(a => a.Location).ToArray();
            var compiled = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromDom(new System.CodeDom.Compiler.CompilerParameters(references), code.GeneratedCode);
            // On failure the assertion message lists each compiler error, skipping warnings.
            Assert.False(compiled.Errors.HasErrors, string.Join("\n", compiled.Errors.Cast<System.CodeDom.Compiler.CompilerError>().Where(e => !e.IsWarning)));
            // The generated assembly must hold exactly one WebViewPage type, or Single throws.
            return (WebViewPage)Activator.CreateInstance(compiled.CompiledAssembly.GetTypes().Single(t => typeof(WebViewPage).IsAssignableFrom(t)));
        }

        /// <summary>The view's page at the path rendered with the model.</summary>
        private static string RenderPage(Controller controller, string path, WebViewPage page, object model)
        {
            // The same writer is given to the ViewContext and to Render, so the page's output and
            // any helper output land in one string.
            var writer = new StringWriter();
            var view = new PlainView(controller.ControllerContext, path, page);
            view.Render(new ViewContext(controller.ControllerContext, view, new ViewDataDictionary(model), new TempDataDictionary(), writer), writer);
            return writer.ToString();
        }

        /// <summary>The site's plain views, as the layouts of the pages given this (VirtualPathFactory).</summary>
        private class PlainPages : System.Web.WebPages.IVirtualPathFactory
        {
            /// <summary>
            /// Every path is reported as present, and each request compiles that view anew through
            /// PlainPage.
            /// </summary>
            public bool Exists(string path) { return true; }
            public object CreateInstance(string path) { return PlainPage(path); }
        }

        /// <summary>
        /// A RazorView that renders a page already compiled, instead of locating and building the
        /// view from its path.
        /// </summary>
        private class PlainView : RazorView
        {
            private readonly WebViewPage _page;

            /// <summary>
            /// Passing no layout and false for view-start pages means no _ViewStart or layout runs
            /// around the page.
            /// </summary>
            public PlainView(ControllerContext context, string path, WebViewPage page) : base(context, path, null, false, null)
            {
                _page = page;
            }

            /// <summary>
            /// Skips RazorView's own lookup of the path and hands the stored page straight to
            /// RenderView, which sets up its context and executes it.
            /// </summary>
            public override void Render(ViewContext viewContext, TextWriter writer)
            {
                RenderView(viewContext, writer, _page);
            }
        }

        [Fact]
        public void JobExporterIsCreatedWithColumnsAndAFilterThenWrittenToItsFolder()
        {
            // A GUID in "N" form keeps repeated runs from sharing a folder. Its "work" subfolder
            // later serves as the task runner's working and payload folder.
            string folder = Path.Combine(Path.GetTempPath(), "braretra-jobexport-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "work"));
            // Two users with one job each, so the user filter decides which job reaches the file.
            _database.Execute(@"INSERT INTO User (UserId, UserName, DateModified) VALUES (1, 'ann', '2026-01-01'), (2, 'bob', '2026-01-01');
INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, PhysicalPages, TotalCost, DatePrinted) VALUES (1, 1, 10, 1, 'plan.pdf', 4, 0.4, '2026-11-02 09:00:00'), (2, 2, 10, 1, 'memo.docx', 1, 0.1, '2026-11-03 10:00:00');");
            try
            {
                // The indexed Columns[n] fields bind as a list. A valid form redirects, carrying
                // the new export's id in its route values.
                var created = (RedirectToRouteResult)JobExportForm("Name", "Ann's jobs", "DateFormat", "yyyy-MM-dd", "TimeFormat", "HH:mm", "DecimalPlaces", "2",
                    "Exporter.FieldDelimiter", ";", "Exporter.WriteColumnHeaders", "true", "Destination.UNCPath", folder,
                    "Columns[0].ColumnKey", "UserName", "Columns[0].DisplayName", "User", "Columns[1].ColumnKey", "DocumentName", "Columns[1].DisplayName", "Document",
                    "SearchCriteriaModel.UserId", "1").CreateExport(PAJobExporterType.StringDelimited, PAExportDestinationType.NetworkFolder);
                int id = (int)created.RouteValues["id"];
                // An empty name is refused: the result reports no success instead of redirecting.
                Assert.False((bool)Field(JobExportForm("Name", "").CreateExport(PAJobExporterType.StringDelimited, PAExportDestinationType.NetworkFolder), "success"));

                // the edit page's form (ASP EditExport): its columns and its jobs (the export's own filter, its criteria)
                Assert.IsType<RedirectToRouteResult>(JobExportForm("Filter", "Ann's jobs").EditExport(id,
                    new List<JobExportColumnViewModel> { new JobExportColumnViewModel { ColumnKey = "DocumentName", DisplayName = "Document" } }, new JobSearchCriteriaViewModel { UserId = 2 }));
                // Reading the edit page back shows the posted filter and columns replaced the
                // created ones, while the name came from the form's "Filter" field.
                var edit = (EditExportViewModel)((ViewResult)Controller<JobExportController>().EditExport(id)).Model;
                Assert.Equal(new object[] { "Ann's jobs", 2, "DocumentName" }, new object[] { edit.Name, edit.SearchCriteriaModel.UserId, edit.Columns[0].ColumnKey });

                // Run now (ExportStart): the task runner starts it from its schedule and writes the file
                using (var uow = new BrareTra.RALNOTEC.DataLayer.UnitOfWorkFactory().CreateUnitOfWork())
                    new BrareTra.RALNOTEC.DataLayer.RepositoryFactory().Create<BrareTra.RALNOTEC.DataLayer.ISettingsRepository>(uow).CreateUpdateAll(new BrareTra.RALNOTEC.Models.SystemSettings { TaskSettings = new BrareTra.RALNOTEC.Models.TaskSettings { WorkingFolderPath = Path.Combine(folder, "work"), PayloadDirectoryPath = Path.Combine(folder, "work"), EventLogName = "events.log", ErrorLogName = "errors.log" } });
                // Run now only schedules the export. The following assertion sees its enabled
                // schedule before any runner exists.
                Controller<JobExportController>().ExportStart(id);
                // its schedules (TaskScheduleList) list the run now's one before the runner has started it
                Assert.True(((BrareTra.RALNOTEC.Web.ViewModels.Task.ScheduleListItemViewModel)((System.Collections.IList)Field(Controller<JobExportController>().TaskScheduleList(id, new BrareTra.RALNOTEC.Models.PagingInfo { PageSize = 10 }), "items")).Cast<object>().Single()).Enabled);
                // The runner is polled every 100 ms for up to 10 seconds until the export's status
                // is Successful. The null-conditional keeps polling while no status exists yet,
                // and Stop runs whether or not success arrived.
                var runner = new BrareTra.RALNOTEC.TaskRunner.PATaskRunner();
                runner.Start();
                for (var until = DateTime.Now.AddSeconds(10); _kernel.Get<IJobExportService>().GetTaskStatusOfExport(id)?.State != BrareTra.RALNOTEC.Models.PATaskState.Successful && DateTime.Now < until; )
                    System.Threading.Thread.Sleep(100);
                runner.Stop();
                // Only the DocumentName column survived the edit, and the filter now picks user 2.
                // So the file has the "Document" header and one row, memo.docx.
                Assert.Equal(new[] { "Document", "memo.docx" }, File.ReadAllLines(Path.Combine(folder, "job.csv")));
                // its run keeps the progress its status page (ExportStatus) shows: 1 of 1 job
                Assert.Equal(100, _kernel.Get<IJobExportService>().GetTaskStatusOfExport(id).CurrentProgress);
                // its schedules (TaskScheduleList): the run now's one, done
                var schedules = (System.Collections.IList)Field(Controller<JobExportController>().TaskScheduleList(id, new BrareTra.RALNOTEC.Models.PagingInfo { PageSize = 10 }), "items");
                // After the run, its single schedule is no longer enabled.
                Assert.False(((BrareTra.RALNOTEC.Web.ViewModels.Task.ScheduleListItemViewModel)schedules.Cast<object>().Single()).Enabled);
                // Stop (ExportStop) names the export's own run: another task's run is left running
                var other = new BrareTra.RALNOTEC.Models.PATaskStatus { Name = "Accounting run", State = BrareTra.RALNOTEC.Models.PATaskState.Running, StartTimeStamp = DateTime.Now };
                _kernel.Get<IPATaskService>().CreateStatus(other);
                Controller<JobExportController>().ExportStop(id, other.TaskStatusId);
                Assert.Equal(BrareTra.RALNOTEC.Models.PATaskState.Running, _kernel.Get<IPATaskService>().GetStatusById(other.TaskStatusId).State);
                // the page's jobs choice (ASP ChangeExporterFilter): the export's own filter first (rendering reads the site's config, so last)
                var filters = WithForm(Controller<JobExportController>());
                filters.RouteData.Values["controller"] = "JobExport";
                // The apostrophe in the export's name is HTML-encoded as &#39; in the option text.
                Assert.Contains(">Ann&#39;s jobs</option>", Render(filters, "~/Views/JobExport/ChangeExporterFilter.cshtml", ((PartialViewResult)filters.ChangeExporterFilter(id)).Model));
            }
            finally
            {
                // Recursive delete removes the written file and the work folder, even when an
                // assertion failed.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void DelimitedExportsSettingsAreChangedInTheDialogThenWrittenSo()
        {
            string folder = Path.Combine(Path.GetTempPath(), "braretra-jobexport-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "work"));
            _database.Execute(@"INSERT INTO User (UserId, UserName, DateModified) VALUES (1, 'ann', '2026-01-01');
INSERT INTO Job (JobId, UserId, DeviceId, JobType, DocumentName, PhysicalPages, TotalCost, DatePrinted) VALUES (1, 1, 10, 1, 'plan.pdf', 4, 0.4, '2026-11-02 09:00:00');");
            try
            {
                // The created export has two columns, DocumentName and TotalCost, filtered to user
                // 1.
                int id = (int)((RedirectToRouteResult)JobExportForm("Name", "Costs", "DateFormat", "yyyy-MM-dd", "TimeFormat", "HH:mm", "DecimalPlaces", "2", "Destination.UNCPath", folder,
                    "Exporter.FieldDelimiter", ",", "Exporter.WriteColumnHeaders", "true", "Columns[0].ColumnKey", "DocumentName", "Columns[1].ColumnKey", "TotalCost", "SearchCriteriaModel.UserId", "1")
                    .CreateExport(PAJobExporterType.StringDelimited, PAExportDestinationType.NetworkFolder)).RouteValues["id"];
                // The dialog's csvModel fields replace the created settings. These are "#" as the
                // delimiter, no header row, comma decimals, a six-character line limit with the
                // column broken there, and CRLF row ends.
                Assert.IsType<RedirectToRouteResult>(JobExportForm("Name", "Costs", "DecimalPlaces", "2", "Destination.UNCPath", folder, "csvModel.Delimiter", "Other", "csvModel.OtherDelimiter", "#",
                    "csvModel.ExportHeaderRow", "false", "csvModel.DateFormat", "yyyy-MM-dd", "csvModel.TimeFormat", "HH:mm", "csvModel.DecimalDelimiterChar", "Comma",
                    "csvModel.MaxLineLength", "6", "csvModel.BreakColumnAfterMaxLength", "true", "csvModel.RowDelimiter", "CarriageReturnLineFeed").ChangeExporterConfiguration(id, PAJobExporterType.StringDelimited, PAExportDestinationType.NetworkFolder));

                // The task is run directly, without the runner. Result blocks until it finishes.
                PATask exporter = _kernel.Get<IPATaskService>().GetTask(id);
                Assert.Equal(PATaskResultState.Success, exporter.ExecuteAsync(new TaskConcierge(Path.Combine(folder, "work"))).Result.State);
                // Worked: "plan.pdf" is cut at six characters to "plan.p", then "#", then 0.4 at
                // two places with a comma, "0,40", then CRLF. No header row is written.
                Assert.Equal("plan.p#0,40\r\n", File.ReadAllText(Path.Combine(folder, "job.csv")));
                // the dialog (ASP Exporters/ConfigEdit) shows the settings of the kind (rendering reads the site's config, so last)
                var dialog = Controller<JobExportController>();
                dialog.RouteData.Values["controller"] = "JobExport";
                // its columns' and jobs' editors: MVC's own templates
                string page = WithViewEngine(new RazorGenerator.Mvc.PrecompiledMvcEngine(typeof(JobExportController).Assembly),
                    () => Render(dialog, "~/Views/JobExport/Exporters/ConfigEdit.cshtml", ((PartialViewResult)dialog.ExporterConfig(PAJobExporterType.StringDelimited)).ViewData));
                // The stored "Other" delimiter comes back selected, and its free-text field is
                // rendered.
                Assert.Contains("<option selected=\"selected\" value=\"Other\">", page);
                Assert.Contains("name=\"csvModel.OtherDelimiter\"", page);

            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void FixedWidthColumnRowsSetAColumnsWidthAndRemoveAnother()
        {
            // A fixed-width export with two columns whose display names are "User" and "Document".
            var created = (RedirectToRouteResult)JobExportForm("Name", "Widths", "DateFormat", "yyyy-MM-dd", "TimeFormat", "HH:mm", "DecimalPlaces", "2", "Destination.UNCPath", Path.GetTempPath(),
                "Columns[0].ColumnKey", "UserName", "Columns[0].DisplayName", "User", "Columns[1].ColumnKey", "DocumentName", "Columns[1].DisplayName", "Document").CreateExport(PAJobExporterType.FixedWidth, PAExportDestinationType.NetworkFolder);
            int id = (int)created.RouteValues["id"];

            // The column is addressed by its display name. It gets width 12, default "-" and a
            // minimum total.
            Assert.IsType<RedirectToRouteResult>(Controller<JobExportController>().ExportColumnUpdate("User", id, 12, "-", BrareTra.RALNOTEC.Models.PAAggregationType.Min));
            // The "Document" column is removed by its display name.
            Assert.IsType<RedirectToRouteResult>(Controller<JobExportController>().ExportColumnRemove("Document", id));
            // the edit page's form posts the columns' keys and headings: the widths and totals stay
            Assert.IsType<RedirectToRouteResult>(JobExportForm().EditExport(id, new List<JobExportColumnViewModel> { new JobExportColumnViewModel { ColumnKey = "UserName", DisplayName = "User" } }, new JobSearchCriteriaViewModel()));
            var columns = ((EditExportViewModel)((ViewResult)Controller<JobExportController>().ExporterColumnEdit(id)).Model).Columns;
            // Only UserName is left, and it still has the width, default and aggregate set above.
            // Its Filter equals the export's id.
            Assert.Equal(new object[] { "UserName", 12, "-", BrareTra.RALNOTEC.Models.PAAggregationType.Min, id }, new object[] { columns.Single().ColumnKey, columns.Single().Size, columns.Single().DefaultValue, columns.Single().Aggregate, columns.Single().Filter });
            // the edit row (ASP …FixedWidthEdit) posts its total and action from their selects alone, as MVC binds a name's first value;
            // its anti-forgery token needs a request and the application's path, its editors MVC's own templates
            var rows = WithForm(Controller<JobExportController>());
            rows.RouteData.Values["controller"] = "JobExport";
            // The Null cache makes FindPartialView look the view up without storing the result in
            // a cache.
            var engine = new RazorGenerator.Mvc.PrecompiledMvcEngine(typeof(JobExportController).Assembly) { ViewLocationCache = DefaultViewLocationCache.Null };
            var view = engine.FindPartialView(rows.ControllerContext, "~/Views/JobExport/ExporterColumns/ColumnListRowFixedWidthEdit.cshtml", false).View;
            AppDomain.CurrentDomain.SetData(".appPath", Path.GetTempPath());
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            // A minimal request gives HttpContext.Current a value for the render. The finally
            // block clears it and both AppDomain values, so later tests see no current request.
            System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://127.0.0.1/", ""), new System.Web.HttpResponse(new StringWriter()));
            string html;
            try
            {
                html = WithViewEngine(engine, () =>
                {
                    var row = new StringWriter();
                    view.Render(new ViewContext(rows.ControllerContext, view, new ViewDataDictionary(columns.Single()), new TempDataDictionary(), row), row);
                    return row.ToString();
                });
            }
            finally
            {
                System.Web.HttpContext.Current = null;
                AppDomain.CurrentDomain.SetData(".appPath", null);
                AppDomain.CurrentDomain.SetData(".appVPath", null);
            }
            // IndexOf finds the name attribute, and LastIndexOf('<') steps back to the start of
            // its tag, which must be a select element. If the attribute were absent, IndexOf gives
            // -1 and LastIndexOf throws.
            Assert.StartsWith("<select", html.Substring(html.LastIndexOf('<', html.IndexOf("name=\"Aggregate\""))));
            Assert.StartsWith("<select", html.Substring(html.LastIndexOf('<', html.IndexOf("name=\"Action\""))));
        }

        [Fact]
        public void PostedColumnsKeepTheJobIdAndLeaveOutTheJobCountTheSearchAddsItself()
        {
            int id = (int)((RedirectToRouteResult)JobExportForm("Name", "Ids", "DateFormat", "yyyy-MM-dd", "TimeFormat", "HH:mm", "DecimalPlaces", "2", "Destination.UNCPath", Path.GetTempPath(),
                "Exporter.FieldDelimiter", ",", "Columns[0].ColumnKey", "UserName").CreateExport(PAJobExporterType.StringDelimited, PAExportDestinationType.NetworkFolder)).RouteValues["id"];
            // The posted keys are JobId, JobCount and DocumentName. They replace the created
            // UserName column.
            Controller<JobExportController>().ChangeExportColumnsEnd(id, new[] { "JobId", "JobCount", "DocumentName" }.Select(key => new JobExportColumnViewModel { ColumnKey = key }).ToList());
            // JobId is kept and JobCount is dropped, so two columns are stored in their posted
            // order.
            Assert.Equal(new[] { "JobId", "DocumentName" }, _kernel.Get<IJobExportService>().Get(id).Columns.Select(c => c.ColumnKey));
        }

        [Fact]
        public void JobExportIsRenamedInlineAndAnEmptyNameIsAnsweredAsInputErrors()
        {
            int id = (int)((RedirectToRouteResult)JobExportForm("Name", "Old", "DateFormat", "yyyy-MM-dd", "TimeFormat", "HH:mm", "DecimalPlaces", "2", "Destination.UNCPath", Path.GetTempPath(),
                "Exporter.FieldDelimiter", ",", "Columns[0].ColumnKey", "UserName").CreateExport(PAJobExporterType.StringDelimited, PAExportDestinationType.NetworkFolder)).RouteValues["id"];
            // Inline edits name the field and its new value. The first call renames the export.
            var renamed = (BrareTra.Web.Infrastructure.AjaxResult)Controller<JobExportController>().UpdateExportGeneralSettingsInline(id, "Name", "New");
            // An empty name is answered as an error, and the stored name stays "New".
            var refused = (BrareTra.Web.Infrastructure.AjaxResult)Controller<JobExportController>().UpdateExportGeneralSettingsInline(id, "Name", "");
            Assert.Equal(new object[] { BrareTra.Web.Infrastructure.AjaxResultStatus.Success, BrareTra.Web.Infrastructure.AjaxResultStatus.Error, "New" },
                new object[] { renamed.ResultStatus, refused.ResultStatus, _kernel.Get<IJobExportService>().Get(id).Name });
            // The refused result's data names the field at fault, so the page can mark the Name
            // input.
            Assert.Contains("\"Field\":\"Name\"", Newtonsoft.Json.JsonConvert.SerializeObject(refused.Data));
        }

        [Fact]
        public void AccountingRunIsRecordedUnderItsTaskStatusAndStopsAtItsStoredProcedure()
        {
            // Starting a run answers with the plain content "Success", even though the run itself
            // fails afterwards.
            Assert.Equal("Success", ((ContentResult)Controller<JobExportController>().AccountingRunStart()).Content);
            var runs = (List<BrareTra.RALNOTEC.Models.JobAccountingRun>)((PartialViewResult)Controller<JobExportController>().JobAccountingRunList()).Model;
            // stp_ud_job_accounted is T-SQL, which SQLite refuses: the run stays unfinished and its task unsuccessful
            Assert.False(runs.Single().Success);
            Controller<JobExportController>().AccountingRunStop(); // a run that ended is left as it ended
            // The run's TaskStatusId must have a value, or .Value throws. Its status is
            // Unsuccessful rather than changed by the stop.
            Assert.Equal(BrareTra.RALNOTEC.Models.PATaskState.Unsuccessful, _kernel.Get<IPATaskService>().GetStatusById(runs.Single().TaskStatusId.Value).State);
            // The partial is compiled from its source file and rendered with the runs list. Each
            // row carries the run's id in a hidden jobAccountingRunId field.
            Assert.Contains("name=\"jobAccountingRunId\" value=\"" + runs.Single().JobAccountingRunId + "\"", RenderPlain(Controller<JobExportController>(), "~/Views/JobExport/_JobAccountingRunList.cshtml", runs));
        }
    }
}

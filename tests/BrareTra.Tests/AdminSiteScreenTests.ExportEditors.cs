/*
 * Tests the custom field import/export screen's handling of exports. Each test first stores a
 * simple dropdown custom field through the field service. It then drives the controller either
 * with posted form fields or with an exporter stored directly through the import/export service.
 * Finally it checks what the index lists, what the edit page shows, and what the task service
 * reads back. The tests cover three paths: a created export traced from its redirect into a task
 * rebuilt from its stored definition, an inline rename that reaches exports but not imports, and a
 * nameless export that is refused and never stored.
 */
using System.IO;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.CustomFieldImportExport;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// Custom field exports created and renamed on the admin site's import/export screen.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        /// <summary>
        /// Creates the field through the kernel's field service and returns the id read back from
        /// the same instance, so CreateField must fill FieldId on the object it is given.
        /// </summary>
        private int CustomFieldWithCaption(string caption)
        {
            var field = new CustomField { Caption = caption, FieldType = PACustomFieldType.SimpleDropdown };
            _kernel.Get<ICustomFieldService>().CreateField(field);
            return field.FieldId;
        }

        [Fact]
        public void CustomFieldExportCreatedOnTheScreenIsListedAndReadBackByTheTaskRunner()
        {
            int fieldId = CustomFieldWithCaption("Project");
            // Form keys under Export are bound into the nested exporter, so the field id and the
            // network folder's UNC path land on the export and its destination.
            var exports = CustomFieldImportForm("Name", "Projects out", "Export.FieldId", fieldId.ToString(), "Export.Destination.UNCPath", Path.GetTempPath());

            var created = (RedirectToRouteResult)exports.CreateExport(PACustomFieldExporterType.ZalnoBexFile, PAExportDestinationType.NetworkFolder);

            Assert.Equal("ExportStart", created.RouteValues["action"]);
            // Single also proves that the create stored exactly one export, because the index
            // would hold a second entry for any duplicate.
            var listed = ((IndexViewModel)((ViewResult)CustomFieldImports().Index()).Model).Exports.Single();
            // Comparing two arrays in one assertion reports every mismatched value together; the
            // listed task id must be the same id the redirect handed to ExportStart.
            Assert.Equal(new object[] { created.RouteValues["exportId"], "Projects out", "Project", PAExportDestinationType.NetworkFolder }, new object[] { listed.TaskId, listed.TaskName, listed.FieldCaption, listed.ExportDestinationType });
            int runId; bool repeats;
            // GetStatus returns the stored definition and sets the run id and the repeat flag
            // through out parameters. FromDefinition rebuilds the exporter from that definition,
            // so the next checks show that the field id and the folder survived storage.
            var export = (PA7CustomFieldValuesFileExporter)PATask.FromDefinition(_kernel.Get<IPATaskService>().GetStatus(listed.TaskId, out runId, out repeats));
            Assert.Equal(fieldId, export.FieldId);
            Assert.Equal(Path.GetTempPath(), ((FileExportDestinationNetworkFolder)export.Destination).UNCPath);
        }

        [Fact]
        public void CustomFieldExportIsRenamedOnTheScreenButAnImportIsNot()
        {
            int fieldId = CustomFieldWithCaption("Project");
            var export = new PA7CustomFieldValuesFileExporter { Name = "Projects out", FieldId = fieldId, Destination = new FileExportDestinationNetworkFolder { UNCPath = Path.GetTempPath() } };
            Assert.True(_kernel.Get<ICustomFieldImportExportService>().CreateExporter(export).Success);
            int importId = StoredCustomFieldImport();
            var exports = CustomFieldImports();

            // The inline update takes the task id, the property name and the new value, and
            // answers with an Ajax result whose status the test reads.
            Assert.Equal(BrareTra.Web.Infrastructure.AjaxResultStatus.Success, Field(exports.UpdateExportInline(export.TaskId, "Name", "Projects 2025"), "ResultStatus"));
            // Reopening the edit page shows the new name, so the inline update was stored rather
            // than only acknowledged.
            Assert.Equal("Projects 2025", ((BaseCustomFieldExporter)((ViewResult)exports.EditExport(export.TaskId)).Model).Name);
            // The same inline rename aimed at an import's task id is refused, and the next line
            // shows the import keeps the name it was stored with.
            Assert.Equal(BrareTra.Web.Infrastructure.AjaxResultStatus.Error, Field(exports.UpdateExportInline(importId, "Name", "Projects 2025"), "ResultStatus"));
            Assert.Equal("Projects in", _kernel.Get<IPATaskService>().GetTask(importId).Name);
        }

        [Fact]
        public void CustomFieldExportWithoutANameIsRefused()
        {
            // The form carries a field and a folder but no Name key, which is the only thing this
            // test leaves out.
            var exports = CustomFieldImportForm("Export.FieldId", CustomFieldWithCaption("Project").ToString(), "Export.Destination.UNCPath", Path.GetTempPath());

            var refused = exports.CreateExport(PACustomFieldExporterType.ZalnoBexFile, PAExportDestinationType.NetworkFolder);

            Assert.False((bool)Field(refused, "success"));
            // The errors list must hold exactly this one message, so any extra validation error
            // would also fail the test.
            Assert.Equal(new[] { "An export name is required." }, (System.Collections.Generic.IEnumerable<string>)Field(refused, "errors"));
            // After the refusal the index lists no exports, so a rejected create leaves nothing
            // behind.
            Assert.Empty(((IndexViewModel)((ViewResult)CustomFieldImports().Index()).Model).Exports);
        }
    }
}

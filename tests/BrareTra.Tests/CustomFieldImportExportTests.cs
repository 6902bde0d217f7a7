/*
 * Runs the custom field import and export tasks end to end against a schema database and a
 * temporary folder. Each test stores a task definition with PATaskService.CreateTemporaryTask,
 * reloads it with GetTask as the base PATask and executes it with a TaskConcierge working in the
 * work folder. The import reads CSV rows from the share folder: a leading column, the field id,
 * the code, the description and an optional parent code. The export writes quoted rows in that
 * same form to a file named after the task id. The last test feeds one into the other.
 */
using System;
using System.IO;
using System.Linq;
using BrareTra.RALNOTEC.CustomFieldImportExport;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// Custom field values imported from a CSV file and exported to a folder, as stored tasks read
    /// back the way the task runner reads them.
    /// </summary>
    [Collection("Database")]
    public class CustomFieldImportExportTests : IDisposable
    {
        /// <summary>
        /// Constructing SchemaDatabase prepares the database the services use, and Dispose releases
        /// it; the Database collection keeps these tests from running in parallel with others in
        /// it.
        /// </summary>
        private readonly SchemaDatabase _database = new SchemaDatabase();
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder and the
        /// files do not collide.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "braretra-cf-" + Guid.NewGuid().ToString("N"));
        private readonly TaskConcierge _concierge;
        private readonly CustomFieldService _fields = new CustomFieldService();
        /// <summary>
        /// CreateField fills in FieldId, which every row the tests write refers to.
        /// </summary>
        private readonly CustomField _field = new CustomField { Caption = "Project", FieldType = PACustomFieldType.SimpleDropdown };

        public CustomFieldImportExportTests()
        {
            // The share folder is where the import reads and the export writes; the work folder is
            // only handed to the TaskConcierge.
            Directory.CreateDirectory(Path.Combine(_folder, "share"));
            Directory.CreateDirectory(Path.Combine(_folder, "work"));
            _concierge = new TaskConcierge(Path.Combine(_folder, "work"));
            // The field must exist before any value row can refer to its id.
            Assert.True(_fields.CreateField(_field).Success);
        }

        public void Dispose()
        {
            _database.Dispose();
            // The recursive delete removes both folders along with whatever the tasks left in
            // them.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void CsvFileValuesAreCreatedAndExistingOnesUpdated()
        {
            // P1 exists beforehand with an old description, so the import takes its update path
            // for it.
            _fields.CreateFieldValue(new CustomFieldValue { FieldId = _field.FieldId, Code = "P1", Description = "Old", IsActive = true });
            // The first row quotes a description that holds a comma, the blank row must be
            // skipped, and the last row names P2 as P3's parent.
            File.WriteAllLines(Path.Combine(_folder, "share", "values.csv"), new[]
            {
                "1," + _field.FieldId + ",P1,\"Roof, north\"",
                "1," + _field.FieldId + ",P2,Basement",
                "",
                "1," + _field.FieldId + ",P3,Garage,P2",
            });
            var tasks = new PATaskService();
            // With OverrideExisting set, the row for P1 replaces its stored description.
            var stored = new GenericCSVCustomFieldValuesFileImporter
            {
                Name = "Projects in",
                FieldId = _field.FieldId,
                OverrideExisting = true,
                Source = new FileImportSourceNetworkFolder { UNCPath = Path.Combine(_folder, "share") },
            };
            Assert.True(tasks.CreateTemporaryTask(stored).Success);
            // Reading the task back by id runs whatever GetTask rebuilds from storage, not the
            // object built above.
            PATask importer = tasks.GetTask(stored.TaskId);

            // .Result blocks until the asynchronous run ends.
            var result = importer.ExecuteAsync(_concierge).Result;

            Assert.Equal(PATaskResultState.Success, result.State);
            var values = _fields.GetFieldValues(_field.FieldId, 0);
            // Only top-level values, parent id 0, are listed here, so P3 is absent and only P1 and
            // P2 appear.
            Assert.Equal(new[] { "P1", "P2" }, values.Select(v => v.Code).OrderBy(c => c));
            Assert.Equal("Roof, north", values.Single(v => v.Code == "P1").Description);
            // P3 is stored under P2's ValueId and is fetched by passing that id as the parent.
            var child = _fields.GetFieldValues(_field.FieldId, values.Single(v => v.Code == "P2").ValueId).Single();
            Assert.Equal("Garage", child.Description);
        }

        [Fact]
        public void AnUnreadableRowIsReportedAndTheRunStillCompletes()
        {
            // The first row has x in its leading column and cannot be read; the second row is
            // valid.
            File.WriteAllLines(Path.Combine(_folder, "share", "values.csv"), new[] { "x," + _field.FieldId + ",P9,Bad", "1," + _field.FieldId + ",P1,Roof" });
            var tasks = new PATaskService();
            var stored = new GenericCSVCustomFieldValuesFileImporter { Name = "Projects in", FieldId = _field.FieldId, Source = new FileImportSourceNetworkFolder { UNCPath = Path.Combine(_folder, "share") } };
            Assert.True(tasks.CreateTemporaryTask(stored).Success);

            var result = tasks.GetTask(stored.TaskId).ExecuteAsync(_concierge).Result;

            // the task runner records the run by this state (it threw on any other)
            Assert.Equal(PATaskState.Successful, result.State.ToTaskState());
            // The message names the bad row by its position in the file, counting from 1.
            Assert.Contains("line 1", result.Message);
            // Only P1 was stored; the unreadable row added nothing.
            Assert.Equal("P1", _fields.GetFieldValues(_field.FieldId, 0).Single().Code);
        }

        [Fact]
        public void ARowWithoutACodeIsReportedAndTheRowsAfterItAreStillImported()
        {
            // The middle row has an empty code column.
            File.WriteAllLines(Path.Combine(_folder, "share", "values.csv"), new[] { "1," + _field.FieldId + ",P1,Roof", "1," + _field.FieldId + ",,No code", "1," + _field.FieldId + ",P2,Basement" });
            var tasks = new PATaskService();
            var stored = new GenericCSVCustomFieldValuesFileImporter { Name = "Projects in", FieldId = _field.FieldId, Source = new FileImportSourceNetworkFolder { UNCPath = Path.Combine(_folder, "share") } };
            Assert.True(tasks.CreateTemporaryTask(stored).Success);

            var result = tasks.GetTask(stored.TaskId).ExecuteAsync(_concierge).Result;

            Assert.Contains("Line 2", result.Message);
            Assert.Equal(new[] { "P1", "P2" }, _fields.GetFieldValues(_field.FieldId, 0).Select(v => v.Code).OrderBy(c => c));
        }

        [Fact]
        public void ValuesAreExportedInTheFormTheImporterReads()
        {
            // The value is created directly, so the export has exactly one row to write.
            _fields.CreateFieldValue(new CustomFieldValue { FieldId = _field.FieldId, Code = "P1", Description = "Roof", IsActive = true });
            var tasks = new PATaskService();
            var stored = new PA7CustomFieldValuesFileExporter
            {
                Name = "Projects out",
                FieldId = _field.FieldId,
                Destination = new FileExportDestinationNetworkFolder { UNCPath = Path.Combine(_folder, "share") },
            };
            Assert.True(tasks.CreateTemporaryTask(stored).Success);
            PATask exporter = tasks.GetTask(stored.TaskId);

            var result = exporter.ExecuteAsync(_concierge).Result;

            Assert.Equal(PATaskResultState.Success, result.State);
            // The export file lies in the destination folder and is named after the task id with a
            // .csv extension.
            var lines = File.ReadAllLines(Path.Combine(_folder, "share", stored.TaskId + ".csv"));
            // Every column is quoted, even the leading 1 and the field id, and a top-level value
            // has no fifth column.
            Assert.Equal(new[] { "\"1\",\"" + _field.FieldId + "\",\"P1\",\"Roof\"" }, lines);
        }

        [Fact]
        public void ALinkedFieldsSecondFieldIsExportedUnderTheFirstFieldsValuesAndReadBack()
        {
            var matter = new CustomField { Caption = "Matter", FieldType = PACustomFieldType.SimpleDropdown };
            // Linking makes matter the second field, so its values sit under values of the first
            // field.
            Assert.True(_fields.CreateLinkedField(_field, matter).Success);
            _fields.CreateFieldValue(new CustomFieldValue { FieldId = _field.FieldId, Code = "P1", Description = "Roof", IsActive = true });
            // P1's id is needed because matter values are stored and looked up under their parent
            // value.
            int p1 = _fields.GetFieldValue(_field.FieldId, 0, "P1").ValueId;
            _fields.CreateFieldValue(new CustomFieldValue { FieldId = matter.FieldId, ParentValueId = p1, Code = "M1", Description = "Merger", IsActive = true });
            var tasks = new PATaskService();
            var export = new PA7CustomFieldValuesFileExporter { Name = "Matters out", FieldId = matter.FieldId, Destination = new FileExportDestinationNetworkFolder { UNCPath = Path.Combine(_folder, "share") } };
            Assert.True(tasks.CreateTemporaryTask(export).Success);
            Assert.Equal(PATaskResultState.Success, tasks.GetTask(export.TaskId).ExecuteAsync(_concierge).Result.State);
            // A second field's value gets a fifth column holding its parent's code, P1, not the
            // parent's id.
            Assert.Equal(new[] { "\"1\",\"" + matter.FieldId + "\",\"M1\",\"Merger\",\"P1\"" }, File.ReadAllLines(Path.Combine(_folder, "share", export.TaskId + ".csv")));

            // M1 is deleted so the import has to recreate it from the exported file.
            Assert.True(_fields.DeleteFieldValue(_fields.GetFieldValue(matter.FieldId, p1, "M1").ValueId).Success);
            var import = new GenericCSVCustomFieldValuesFileImporter { Name = "Matters in", FieldId = matter.FieldId, Source = new FileImportSourceNetworkFolder { UNCPath = Path.Combine(_folder, "share") } };
            Assert.True(tasks.CreateTemporaryTask(import).Success);
            // Wait blocks until the run ends; only the value it leaves behind is checked, not the
            // result.
            tasks.GetTask(import.TaskId).ExecuteAsync(_concierge).Wait();
            // The recreated value sits under P1 again, so the parent code in the fifth column was
            // resolved back to P1's id.
            Assert.Equal("Merger", _fields.GetFieldValues(matter.FieldId, p1).Single().Description);
        }
    }
}

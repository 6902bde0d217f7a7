/*
 * Checks against the schema database that CustomFieldService refuses duplicate captions and
 * duplicate value codes within a field, and refuses to delete a field that a job still uses.
 */
using System;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The rules the custom field jobs rest on (CustomFieldService on its repository).
    /// </summary>
    [Collection("Database")]
    public class CustomFieldTests : IDisposable
    {
        /// <summary>
        /// Each test instance creates its own database here, and Dispose releases it after the
        /// test.
        /// </summary>
        private readonly SchemaDatabase _database = new SchemaDatabase();
        private readonly CustomFieldService _service = new CustomFieldService();

        public void Dispose()
        {
            _database.Dispose();
        }

        [Fact]
        public void CaptionAndValueCodeAreUniqueAndAFieldJobsUseStays()
        {
            var field = new CustomField { Caption = "Project", FieldType = PACustomFieldType.SimpleDropdown };
            Assert.True(_service.CreateField(field).Success);
            // A second field with the same caption is refused, even though it has no field type.
            Assert.False(_service.CreateField(new CustomField { Caption = "Project" }).Success);

            Assert.True(_service.CreateFieldValue(new CustomFieldValue { FieldId = field.FieldId, Code = "P1", Description = "Roof", IsActive = true }).Success);
            // A second P1 in the same field is refused, and the first keeps its description, as
            // the next assert checks.
            Assert.False(_service.CreateFieldValue(new CustomFieldValue { FieldId = field.FieldId, Code = "P1" }).Success);
            Assert.Equal("Roof", _service.GetFieldValues(field.FieldId, 0).Single().Description);

            // A raw row in JobCustomValue ties a job to the field; that row blocks the delete, and
            // the field stays readable afterwards.
            _database.Execute("INSERT INTO JobCustomValue (JobId, FieldId, ValueId) VALUES (1, " + field.FieldId + ", 1)");
            Assert.False(_service.DeleteField(field.FieldId).Success);
            Assert.NotNull(_service.GetField(field.FieldId));
        }
    }
}

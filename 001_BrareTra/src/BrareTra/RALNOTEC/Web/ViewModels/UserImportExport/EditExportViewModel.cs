/*
 * Carries the edit-export form: the task, a required name, the exporter kind, its nested view
 * model and three scheduling and notification flags. It also exposes the exporter's form fields at
 * the top level, read through ExporterViewModel, so destination forms can bind to them directly.
 */
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.WebResources.UserImportExport;
using BrareTra.RALNOTEC.WebResources.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    public class EditExportViewModel
    {
        public int TaskId { get; set; }

        /// <summary>
        /// This uses the same NameRequired resource check as the create form.
        /// </summary>
        [Required(ErrorMessageResourceName = "NameRequired", ErrorMessageResourceType = typeof(WebResources.ImportExport.Common))]
        public string Name { get; set; }

        public PAUserExporterTypes ExporterType { get; set; }
        public BaseUserExporterViewModel ExporterViewModel { get; set; }

        public bool IsSchedulable { get; set; }
        public bool ConfirmationRequired { get; set; }
        public bool SendEmailNotification { get; set; }

        // The destination forms (DestinationSettings) post the task as Id; the rest are the
        // exporter's form fields.
        public int Id { get { return TaskId; } set { TaskId = value; } }
        /// <summary>
        /// These properties only read from ExporterViewModel. When it is null, strings and Exporter
        /// come back null, limits and counts come back 0 and flags come back false, so the form
        /// renders without throwing.
        /// </summary>
        public string PostUrl => ExporterViewModel?.PostUrl;
        public string NextPage => ExporterViewModel?.NextPage;
        public int PreviewAllDataLimit => ExporterViewModel?.PreviewAllDataLimit ?? 0;
        public int PreviewSelectedDataLimit => ExporterViewModel?.PreviewSelectedDataLimit ?? 0;
        public string ExcludedCsvFields => ExporterViewModel?.ExcludedCsvFields;
        public bool ReadOnlyMode => ExporterViewModel?.ReadOnlyMode ?? false;
        public bool ShowPreviewSelectedIsAvailable => ExporterViewModel?.ShowPreviewSelectedIsAvailable ?? false;
        public int PreviewedRecords => ExporterViewModel?.PreviewedRecords ?? 0;
        public UserExporterFormViewModel Exporter => ExporterViewModel?.Exporter;
    }
}

using BrareTra.RALNOTEC.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    /// <summary>
    /// The exporter that a destination form edits (Exporter.Settings of ZalnoBexDestinationSettings,
    /// DestinationSettingsEdit): its destination's settings.
    /// </summary>
    public class UserExporterFormViewModel
    {
        public UserExporterSettingsViewModel Settings { get; set; }
    }

    /// <summary>
    /// An exporter's destination settings (Exporters/ZalnoBexSettingsEdit): the kind and the folder.
    /// The folder's password is kept as stored and no search is versioned here: PasswordChanged and
    /// SearchVersion keep their plain empty values.
    /// </summary>
    public class UserExporterSettingsViewModel
    {
        public PAExportDestinationType DestinationType { get; set; }
        public string UNCPath { get; set; }
        public bool PasswordChanged { get; set; }
        public int SearchVersion { get; set; }
    }

    /// <summary>The partial view of an import source's settings (Sources/NetworkFolder, Sources/Upload).</summary>
    public static class ImportSourceTemplates
    {
        public static string GetTemplate(this PAImportSourceType sourceType)
        {
            return "Sources/" + sourceType;
        }
    }
}

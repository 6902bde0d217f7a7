using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.CustomFieldImportExport
{
    /// <summary>
    /// Service which provides for the import and export of custom fields and possibly users/groups
    /// </summary>
    public interface ICustomFieldImportExportService
    {
        /// <summary>
        /// Creates a new exporter
        /// </summary>
        /// <param name="toCreate">Validated exporter object to create</param>
        /// <returns>Validate result indicating success or failure</returns>
        ValidateResult CreateExporter(BaseCustomFieldExporter toCreate);

        /// <summary>
        /// Creates a new importer
        /// </summary>
        /// <param name="toCreate">Validated importer object to create</param>
        /// <returns>Validate result indicating success or failure</returns>
        ValidateResult CreateImporter(BaseCustomFieldImporter toCreate);

        /// <summary>
        /// Deletes an importer or exporter
        /// </summary>
        /// <param name="id">identifier of the importer or exporter to delete</param>
        /// <returns>Validate result indicating success or failure</returns>
        ValidateResult DeleteImporterExporter(int id);
        
        /// <summary>
        /// Gets a specific exporter
        /// </summary>
        /// <param name="id">identifier of the exporter to get</param>
        /// <returns>A BaseCustomFieldExporter object</returns>
        BaseCustomFieldExporter GetExporter(int id);

        /// <summary>
        /// Gets a list of exporter objects
        /// </summary>
        /// <returns>List of BaseCustomFieldExporter objects</returns>
        List<BaseCustomFieldExporter> GetExporters();

        /// <summary>
        /// Gets an exporter task object with its status
        /// </summary>
        /// <param name="id">identifier of the exporter</param>
        /// <returns>PATaskWithStatus object</returns>
        PATaskWithStatus GetExporterWithStatus(int id);

        /// <summary>
        /// Gets a specific importer
        /// </summary>
        /// <param name="id">identifier of the importer to get</param>
        /// <returns>A BaseCustomFieldImporter object</returns>
        BaseCustomFieldImporter GetImporter(int id);

        /// <summary>
        /// Gets a list of importer objects
        /// </summary>
        /// <returns>List of BaseCustomFieldImporter objects</returns>
        List<BaseCustomFieldImporter> GetImporters();

        /// <summary>
        /// Gets an importer task object with its status
        /// </summary>
        /// <param name="id">identifier of the importer</param>
        /// <returns>PATaskWithStatus object</returns>
        PATaskWithStatus GetImporterWithStatus(int id);

        /// <summary>
        /// Gets a list of exporter PATaskWithStatus objects
        /// </summary>
        /// <returns>List of PATaskWithStatus objects</returns>
        List<PATaskWithStatus> ListExportersWithStatus();

        /// <summary>
        /// Gets a list of importer PATaskWithStatus objects
        /// </summary>
        /// <returns>List of PATaskWithStatus objects</returns>
        List<PATaskWithStatus> ListImportersWithStatus();

        /// <summary>
        /// Updates an exporter
        /// </summary>
        /// <param name="toUpdate">validated exporter object to update</param>
        /// <returns>Validation result</returns>
        ValidateResult UpdateExporter(BaseCustomFieldExporter toUpdate);

        /// <summary>
        /// Updates an importer
        /// </summary>
        /// <param name="toUpdate">validated importer object to update</param>
        /// <returns>Validation result</returns>
        ValidateResult UpdateImporter(BaseCustomFieldImporter toUpdate);

        /// <summary>
        /// Renames a stored export or import (the lists' inline name edit).
        /// </summary>
        ValidateResult UpdateExportName(int id, string name);
        ValidateResult UpdateImportName(int id, string name);

        /// <summary>
        /// Changes a stored importer's file format; its name, field, options and source stay
        /// </summary>
        /// <param name="id">identifier of the importer</param>
        /// <param name="importerType">the file format it reads from now on</param>
        /// <returns>Validation result</returns>
        ValidateResult UpdateImportImporter(int id, PACustomFieldImporterType importerType);

        /// <summary>
        /// Changes a stored exporter's file format; its name, field and destination stay
        /// </summary>
        /// <param name="id">identifier of the exporter</param>
        /// <param name="exporterType">the file format it writes from now on</param>
        /// <returns>Validation result</returns>
        ValidateResult UpdateExportExporter(int id, PACustomFieldExporterType exporterType);
    }
}

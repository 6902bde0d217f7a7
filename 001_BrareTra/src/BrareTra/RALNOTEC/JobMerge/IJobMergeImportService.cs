/*
 * Service behind job merge imports. It manages import settings and their field merge codes, and it
 * lists the companies an import can target. It imports one record at a time (field values, users,
 * copiers, printers and jobs), and each import returns a ValidateResult.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.JobMerge
{
    public interface IJobMergeImportService
    {

        List<Company> GetImportCompanies();
        /// <summary>
        /// Both new-company arguments are optional and default to empty strings.
        /// </summary>
        ValidateResult CreateImport(JobMergeImporter toCreate, string newCompanyName = "", string newCompanyMergeCode = "");
        ValidateResult UpdateImport(JobMergeImporter toUpdate);
        /// <summary>
        /// The import's settings stored; throws when they are refused.
        /// </summary>
        void Attach(JobMergeImporter toUpdate);
        void UpdateDefaultCompanyInline(int companyId);
        ValidateResult OverrideImportFieldMergeCode(int importId, int fieldId, string mergeCode);
        JobMergeImporter GetImport(int importId);
        PATaskWithStatus GetImportWithStatus(int importId);
        List<PATaskWithStatus> GetImportersWithStatus();

        JobMergeImporter GetImportWithFieldMergeCodes(int importId, out List<CustomFieldMergeCode> mergeCodes);
        List<CustomFieldMergeCode> GetImportFieldMergeCodes(JobMergeImporter importer);

        /// <summary>
        /// overWriteExisting decides whether an existing value for the field is replaced.
        /// </summary>
        ValidateResult ImportFieldValue(CustomFieldValue importValue, CustomFieldMergeCode fieldMergeCode, bool overWriteExisting);
        ValidateResult ImportUser(User importUser);
        ValidateResult ImportCopier(Copier importCopier);
        ValidateResult ImportPrinter(Printer importPrinter);

        /// <summary>
        /// The duplicate option chooses whether a job already present is allowed again, overwritten
        /// or ignored.
        /// </summary>
        ValidateResult ImportJob(Job importJob, PAJobMergeImportDuplicateOption duplicateOption);

        void ResetCache();
    }
}

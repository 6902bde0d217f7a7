/*
 * Describes an import source of the custom-service kind; Validate returns a fresh ValidateResult
 * without adding any errors.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ImportExport
{
    public class CustomImportSource : IImportSource
    {
        public PAImportSourceType SourceType
        {
            get { return PAImportSourceType.CustomService; }
        }

        public ValidateResult Validate()
        {
            return new ValidateResult();
        }
    }
}

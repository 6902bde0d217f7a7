// Members the user exporter calls and no part declares (the exporter's destination check, an
// enum's values), written from its calls.
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.UserImportExport
{
    public static class UserExporterService
    {
        /// <summary>
        /// The destination's own check, and an error when there is none or the exporter may not
        /// deliver to its kind.
        /// </summary>
        public static ValidateResult Validate(BaseUserExporter exporter, IFileExportDestination destination, List<PAExportDestinationType> validDestinationTypes)
        {
            var result = destination == null ? new ValidateResult() : destination.Validate();
            if (destination == null || !validDestinationTypes.Contains(destination.DestinationType))
                result.AddError("The export destination is not valid for this exporter.", "Destination");
            return result;
        }
    }
}

namespace BrareTra.RALNOTEC.ImportExport
{
    public static class ImportExportUtils
    {
        /// <summary>
        /// Every value of the enum, in declaration order.
        /// </summary>
        public static IEnumerable<T> GetPAEnums<T>() where T : struct
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
    }
}

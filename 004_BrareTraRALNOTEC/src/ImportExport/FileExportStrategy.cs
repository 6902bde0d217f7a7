/*
 * Runs a file export in two stages. The exporter first validates against a fresh result, and only
 * if that passes does it export reports into the same result. The result's overall state is then
 * folded from every per-report state.
 */
using BrareTra.RALNOTEC.Models;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Notifications;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    public class FileExportStrategy
    {
        public async Task<ExportFileResult> ExecuteAsync(IPATaskConcierge concierge, IFileExporter exporter)
        {

            var result = new ExportFileResult();

            //validate export job is ok so far
            var validateResult = await exporter.ValidateAsync(concierge, result).ConfigureAwait(false);
            if (!validateResult.Success)
            {
                // A failed validation is recorded as one failed report listing every error
                // message, one per line, and is returned before any export; the overall State is
                // not assigned on this path.
                result.Results.Add(new FileExportReportResult(samples: null)
                {
                    State = PATaskResultState.Failed,
                    Message = $"Task could not be validated due to: {Environment.NewLine} {validateResult.Errors.Select(e => e.Message).StringJoin(Environment.NewLine)}",
                });
                return result;
            }

            //export the files!
            await exporter.ExportReportsAsync(concierge, result).ConfigureAwait(false);

            result.State = PATaskResultStateFactory
                .CombineMultiple(result.Results.Select(r => r.State))
                .MinimalResultState();
            //return the result data
            return result;

        }
    }
}

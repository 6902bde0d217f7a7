using System;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using BrareTra.RALNOTEC.DomainModel;
using BrareTra.RALNOTEC.Exceptions;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.ImportExport
{
    public class FileExportStrategy
    {
        public async Task<ExportFileResult> ExecuteAsync(IPATaskConcierge concierge, IFileExporter exporter)
        {
            var result = new ExportFileResult();

            // ensure we can't export something that can't be deliered to its destination
            // as this check is something all strategies have to do, it did not make sense
            // to repeat this code.
            var validateResult = exporter.Destination.Validate();
            if (validateResult.IsValid == false)
            {
                result.Message = validateResult.Message;
                result.State = PATaskResultState.ValidationFailed;
                return result;
            }

            try
            {
                string tempPath;
                // Disposing the exporter's temporary-file object before the move relies on the
                // path outliving it. The renamed file is left in the temp folder afterwards.
                using (var temporaryFile = exporter.Export(PAExportModes.Driver))
                {
                    // Path.Combine returns temporaryFile unchanged when it is already rooted, so
                    // the ".report" file then ends up beside the original.
                    tempPath = string.Format("{0}.report", Path.Combine(Path.GetTempPath(), temporaryFile));
                    File.Move(temporaryFile, tempPath);
                }

                result.Deliverables = new[] { tempPath }.ToList();

                var deliverResult = await exporter.Destination.DeliverAsync(result, concierge).ConfigureAwait(false);

                // A delivery-time validation failure is reported the same way as an up-front one,
                // not as an error.
                if (deliverResult.IsValid == false)
                {
                    result.Message = deliverResult.Message;
                    result.State = PATaskResultState.ValidationFailed;
                    return result;
                }

                result.State = PATaskResultState.Success;
                return result;
            }
            catch (PANothingToExportException)
            {
                // this isn't an error. no need to capture exception details here
                result.State = PATaskResultState.Success;
                return result;
            }
            catch (AggregateException aggregateEx)
            {
                // Only the first inner exception's message is kept; any further inner exceptions
                // are dropped.
                result.Message = string.Format("Exception in {0}: {1}", this.GetType().Name, aggregateEx.InnerException.Message);
                result.State = PATaskResultState.Errored;
                return result;
            }
            catch (Exception ex)
            {
                result.Message = string.Format("Exception in {0}: {1}", this.GetType().Name, ex.Message);
                result.State = PATaskResultState.Errored;
                return result;
            }
        }
    }
}

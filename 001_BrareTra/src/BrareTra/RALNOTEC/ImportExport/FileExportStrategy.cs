using System;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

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
            var validateResult = exporter.DeliverTo.Validate();
            if (validateResult.IsValid == false)
            {
                result.Message = validateResult.Message;
                result.State = PATaskResultState.ValidationFailed;
                return result;
            }

            try
            {
                // The exporter writes its files (in the task's working folder), then they are
                // delivered.
                result = exporter.PerformExport(concierge);
                if (result.State != PATaskResultState.Success)
                {
                    return result;
                }

                var deliverResult = await exporter.DeliverTo.DeliverAsync(result, concierge).ConfigureAwait(false);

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

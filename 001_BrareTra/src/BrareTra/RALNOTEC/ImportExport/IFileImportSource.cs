/*
 * Import source that validates itself and asynchronously collects files through a task concierge.
 */
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
namespace BrareTra.RALNOTEC.ImportExport
{
    public interface IFileImportSource : IImportSource, IModelValidate
    {
        Task<CollectResult> CollectAsync(IPATaskConcierge concierge);
    }
}

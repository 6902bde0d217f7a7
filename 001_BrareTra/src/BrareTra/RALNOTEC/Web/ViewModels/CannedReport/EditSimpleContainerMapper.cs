/*
 * Reuses the shared EditContainerMapper mapping unchanged for simple containers.
 */
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.CannedReport
{
    public class EditSimpleContainerMapper : EditContainerMapper<EditSimpleContainerViewModel>
    {
    }
}

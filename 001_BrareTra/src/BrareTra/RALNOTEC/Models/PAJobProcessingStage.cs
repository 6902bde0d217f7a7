/*
 * Job processing stages, from initialization through save to proceed or cancelled.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PAJobProcessingStage
    {
        JobInitialization = 0,
        JobBeforePages,
        JobWithPages,
        JobWithUserInfo,
        JobSave,
        Proceed,
        Cancelled
    }
}

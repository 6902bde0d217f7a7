/*
 * Setup progress: initial, database complete, fully complete.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PASetupState
    {
        Initial = 0,
        DatabaseComplete,
        FullyComplete
    }
}

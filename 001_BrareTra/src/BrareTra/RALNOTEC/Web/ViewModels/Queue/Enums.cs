/*
 * Bulk-change choices for queues. Each enum keeps 0 as NoChange, then uses 1 and 2 for its two
 * opposite settings.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    public enum BulkChangeRemotePrintService
    {
        NoChange = 0,
        Enable = 1,
        Disable = 2
    }

    public enum BulkChangeOffline
    {
        NoChange = 0,
        Offline = 1,
        Online = 2
    }

    public enum BulkChangeGoogleRegister
    {
        NoChange = 0,
        Register = 1,
        Unregister = 2
    }
}

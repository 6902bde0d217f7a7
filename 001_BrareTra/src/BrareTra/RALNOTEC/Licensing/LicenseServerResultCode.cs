/*
 * Outcome of a licence server call: success, a call error or a server error.
 */
namespace BrareTra.RALNOTEC.Licensing
{
    internal enum LicenseServerResultCode
    {
        Success = 0,
        CallError = 1,
        ServerError = 2
    }
}

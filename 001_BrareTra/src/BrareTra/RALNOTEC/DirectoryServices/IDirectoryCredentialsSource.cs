/*
 * Returns directory credentials through out parameters, plus a bool result.
 */
namespace BrareTra.RALNOTEC.DirectoryServices
{
    public interface IDirectoryCredentialsSource
    {
        bool GetDirectoryCredentials(out string userName, out string password);
    }
}

/*
 * Declares an internal static class with no members, so nothing here runs.
 */
using System.Security.Cryptography;

namespace BrareTra.RALNOTEC.Common
{
    internal static class SecureStorage
    {
    }
}

using System;

namespace BrareTra.Common.Database
{
    /// <summary>
    /// Releases a held resource (a reader, a service) without letting a failure to release it
    /// escape: cleanup never fails the work it follows.
    /// </summary>
    public static class SafeDisposal
    {
        /// <summary>
        /// Disposes the item when it is disposable and clears the reference, so it is released
        /// once.
        /// </summary>
        public static void TryDisposeThis<T>(ref T item) where T : class
        {
            try
            {
                (item as IDisposable)?.Dispose();
            }
            catch (Exception)
            {
                // A resource that fails to release is dropped all the same.
            }
            item = null;
        }
    }
}

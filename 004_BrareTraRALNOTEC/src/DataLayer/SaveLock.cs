using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Runs a context's save under one lock, so saves made through it from several threads (the
    /// printer repository's writes) do not run at the same time.
    /// </summary>
    internal static class SaveLock
    {
        private static readonly object _lock = new object();

        public static void Save<T>(T db, Action<T> save)
        {
            lock (_lock)
            {
                save(db);
            }
        }
    }
}

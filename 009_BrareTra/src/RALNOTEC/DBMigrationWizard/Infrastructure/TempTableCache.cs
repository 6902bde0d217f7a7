/*
 * Holds an integer-to-integer map and a table name for each instance, plus one logger shared by
 * all instances.
 */
using System.Collections.Concurrent;
using System.Data.Common;
using NLog;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure
{
    class TempTableCache
    {
        /// <summary>
        /// ConcurrentDictionary lets several threads read and write entries without an outside
        /// lock.
        /// </summary>
        ConcurrentDictionary<int, int> _cachedIds;
        readonly string _tableName;
        static readonly ILogger Log = LogManager.GetCurrentClassLogger();

        public TempTableCache(string tableName)
        {
            
        }
               
        public int GetMappedId(DbConnection connection, int oldId)
        {
            return 0;
        }

        public void StoreMappedId(int oldId, int newId)
        {
            
        }
    }
}

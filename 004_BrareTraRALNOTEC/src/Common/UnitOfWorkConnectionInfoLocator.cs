/*
 * Holds the location of an XML settings file and reads database connection settings from it.
 * SetPath records the file and switches on XML loading, then raises ConnectionChange so listeners
 * can rebuild connections; GetConnectionInfo later opens and parses that file. The path and the
 * flag are shared static state, guarded by one lock object.
 */
using System;
using System.Linq;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Xml.Linq;
using BrareTra.RALNOTEC.Common.Model;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// A place to obtain the unit of work connection information.
    /// </summary>
    public abstract class UnitOfWorkConnectionInfoLocator
    {

        private static string _path;
        /// <summary>
        /// Stays false until SetPath runs; until then GetConnectionInfo always throws.
        /// </summary>
        private static Boolean _GetConnectionInfoFromXml = false;
        /// <summary>
        /// Shared by SetPath and GetConnectionInfo so a path change and a file read do not overlap.
        /// </summary>
        private static object _lock = new object();


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetPath(string path)
        {
            lock (_lock)
            {
                _path = path;
                _GetConnectionInfoFromXml = true;
            }
            // Raised after the lock is released, with a null sender because the class is static.
            ConnectionChange(null, EventArgs.Empty);
        }

        /// <summary>
        /// Notifies listeners when the xml file is updated
        /// </summary>
        public static event EventHandler ConnectionChange = delegate { };

        /// <summary>
        /// Indicates whether connection information is available.
        /// </summary>
        public static Boolean HaveConnectionInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reports true whether or not a path has been set.
                return true;
            }
        }

        /// <summary>
        /// Never returns false: it either returns true with values read from the file or throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Boolean GetConnectionInfo(out ConnectionInfo connectInfo)
        {
            //only support loading connection info from the last good save.
            if (_GetConnectionInfoFromXml && (!string.IsNullOrWhiteSpace(_path) && File.Exists(_path)))
            {
                lock (_lock)
                {
                    using (Stream stream = File.Open(_path, FileMode.Open))
                    using (TextReader reader = new StreamReader(stream))
                    {
                        try
                        {
                            XDocument doc = XDocument.Load(reader);
                            // Expects a root element named ConnectionStringInformation; a missing
                            // child element gives a null value, while a missing root makes the
                            // next line fail and surfaces as the wrapped exception below.
                            var connStrElm = doc.Element("ConnectionStringInformation");
                            connectInfo = new ConnectionInfo(connStrElm.Element("connectionString")?.Value,
                                                        connStrElm.Element("metadata")?.Value,
                                                        connStrElm.Element("provider")?.Value);

                            return true;
                        }
                        catch (Exception ex)
                        {
                            // Any read or parse failure is rethrown with the original exception
                            // kept as InnerException.
                            throw new Exception("Failed loading the settings from XML", ex);
                        }
                    }
                }
            }

            //In service have to always get from XML
            throw new NotSupportedException("Not supported to set context settings from app config file, please use other");
        }

    }
}

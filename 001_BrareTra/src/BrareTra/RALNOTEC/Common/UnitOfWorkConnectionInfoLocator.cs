/*
 * Reads database connection settings from an XML file whose path is set through SetPath, and lets
 * subscribers register for connection changes. Callers must call SetPath before GetConnectionInfo,
 * because an unset, empty or whitespace path makes it return false without touching the file
 * system. All state is static and shared process-wide. Each GetConnectionInfo call reloads the
 * file, so edits show up on the next call.
 */
namespace BrareTra.RALNOTEC.Common
{
    using System;
    using System.Linq;
    using System.Xml.Linq;

    public abstract class UnitOfWorkConnectionInfoLocator
    {
        private static EventHandler ConnectionChangeInternal;

        private static string _path;

        private static bool iniAvailable;

        private static object fileLock;

        public static void SetPath(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Adding a handler both stores it and, when HaveConnectionInfo is true, calls it at once
        /// with a null sender. iniAvailable is only ever set to true, so in practice every new
        /// subscriber is called immediately.
        /// </summary>
        public static event EventHandler ConnectionChange
        {
            add
            {
                ConnectionChangeInternal += value;
                if (HaveConnectionInfo)
                {
                    value(null, new EventArgs());
                }
            }
            remove
            {
                ConnectionChangeInternal -= value;
            }
        }

        public static bool HaveConnectionInfo
        {
            get
            {
                return iniAvailable;
            }
        }

        
        internal static bool GetConnectionInfo(out ConnectionInfo connectInfo)
        {
            
            // The path is checked for content only, and XDocument.Load will throw if the file is
            // missing or is not valid XML.
            if (!string.IsNullOrWhiteSpace(_path))
            {
                var doc = XDocument.Load(_path);
                // doc.Elements() yields just the root, so the root element itself must be named
                // exactly DATABASE; this match is case-sensitive.
                var element = doc.Elements().Where(e => e.Name.LocalName == "DATABASE").FirstOrDefault();
                if (element != null)
                {
                    ConnectionInfo c = new ConnectionInfo();
                    foreach (var e in element.Elements())
                    {
                        // Child names are upper-cased, so Server and SERVER both match. Unknown
                        // children are skipped, and a repeated child overwrites the earlier value.
                        // For example, a DATABASE root with children Server db1 and UID sa yields
                        // Server "db1" and Login "sa", and leaves the other properties at their
                        // defaults.
                        switch (e.Name.LocalName.ToUpper())
                        {
                            case "PROVIDER":
                                c.ProviderName = e.Value;
                                break;
                            case "SERVER":
                                c.Server = e.Value;
                                break;
                            case "DATABASE":
                                c.Database = e.Value;
                                break;
                            case "UID":
                                c.Login = e.Value;
                                break;
                            case "CONTEXT":
                                c.ContextConnectionString = e.Value;
                                // A CONTEXT child sets two properties: its text becomes the
                                // context connection string, and its PROVIDER attribute becomes
                                // the context provider name.
                                c.ContextProviderName = e.Attribute("PROVIDER").Value;
                                break;
                            case "PWD":
                                c.Password = e.Value;
                                break;
                            case "APPLICATIONNAME":
                                c.ApplicationName = e.Value;
                                break;
                        }
                    }

                    connectInfo = c;
                    return true;
                }
                connectInfo = null;
                return false;
            }

            connectInfo = null;
            return false;
        }

        static UnitOfWorkConnectionInfoLocator()
        {
            fileLock = new object();
            // A no-op handler is assigned so the combined delegate starts out non-null.
            ConnectionChangeInternal = (sender, args) =>
            {
            };
            iniAvailable = true;
        }
    }
}

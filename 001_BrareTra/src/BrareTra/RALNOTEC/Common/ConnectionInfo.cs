/*
 * Reads and writes a connection string and a provider name, kept as two child elements of a root
 * "connection" element in an XML file. Load and Save fall back to FindConnectInfoPath when no path
 * is given. That method checks paths set in the registry under the current user and then the local
 * machine, then fixed file names beside the working directory and the executing assembly, and
 * returns the first one that exists. Save edits an existing file in place through Update, or
 * writes a new document through Create. Every failure is swallowed and reported only as a false
 * return value.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Represents a data access connection.
    /// </summary>
    public class ConnectionInfo
    {
        private string _ConnectionString;
        private string _ProviderName;

        // Public (managed) properties

        /// <summary>
        /// Represents the database connection string for EN 7.
        /// </summary>
        public string ConnectionString
        {
            get { return _ConnectionString; }
            set { _ConnectionString = value; }
        }

        /// <summary>
        /// Represents the database provider name for EN 7.
        /// </summary>
        /// <remarks>
        /// Provider strings used to be the following:
        /// System.Data.SqlClient - Any Microsoft SQL Server (Pa5)
        /// System.Data.OracleClient - Legacy Oracle ODP data provider
        /// Oracle.DataAccess.Client - Current Oracle ODP.NET data provider
        /// </remarks>
        public string ProviderName
        {
            get { return _ProviderName; }
            set { _ProviderName = value; }
        }

        /// <summary>
        /// Load the connection string and provider name from the connect.xml file.
        /// </summary>
        /// <param name="connectFilePath">Optional file path of the connect file, defaults to pa7connect.xml found by FindConnectInfoPath.</param>
        /// <returns>True if the connection information was loaded.</returns>
        public bool Load(string connectFilePath = null)
        {
            // Only null triggers the search. An explicit empty string skips it and fails the
            // IsNullOrEmpty check, so Load returns false.
            if (connectFilePath == null)
            {
                connectFilePath = FindConnectInfoPath();
            }

            bool bret = false;
            if (!string.IsNullOrEmpty(connectFilePath))
            {
                if (File.Exists(connectFilePath))
                {

                    try
                    {
                        XDocument doc = XDocument.Load(connectFilePath);
                        // A missing "connection" or "connectionString" element makes Element
                        // return null, so reading Value throws and the empty catch turns that into
                        // a false result. If only "providerName" is missing, _ConnectionString has
                        // already been replaced by the time the exception is caught.
                        _ConnectionString = doc.Element("connection").Element("connectionString").Value;
                        _ProviderName = doc.Element("connection").Element("providerName").Value;

                        bret = true;
                    }
                    catch { }
                }
            }
            return bret;
        }

        /// <summary>
        /// Save the connection string and provider name to the specified connect.xml file path.
        /// </summary>
        /// <param name="connectFilePath">Optional file path of the connect file, defaults to pa7connect.xml in the local path.</param>
        /// <returns>True if the connection information was saved.</returns>
        public bool Save(string connectFilePath = null)
        {
            if (connectFilePath == null)
            {
                connectFilePath = FindConnectInfoPath();
                // No existing file was found anywhere. Example: with a working directory of
                // C:\Work, the target becomes C:\Work\pa7connect.xml; that file does not exist, so
                // Create writes it.
                if (connectFilePath == null)
                {
                    connectFilePath = string.Format("{0}\\pa7connect.xml", Directory.GetCurrentDirectory());
                }
            }

            bool bret = false;
            if (!string.IsNullOrEmpty(connectFilePath))
            {
                // Update keeps any other content already in the file, while Create replaces the
                // whole file with just the two elements.
                if (File.Exists(connectFilePath))
                {
                    bret = this.Update(connectFilePath);
                }
                else
                {
                    bret = this.Create(connectFilePath);
                }
            }
            return bret;
        }

        /// <summary>
        /// Find the connect info file path to use.
        /// </summary>
        /// <remarks>
        /// Check in the following locations, in order:
        /// 
        /// HKCU\Software\BrareTra\RALNOTEC Connect
        /// HKLM\Software\BrareTra\RALNOTEC Connect
        /// Directory referred to by 'currentPath' + pa7connect.xml
        /// Executable directory + pa7connect.xml
        /// Executable directory\Config + pa7connect.xml
        /// </remarks>
        /// <returns>The path of the first connect file found, or null.</returns>
        public static string FindConnectInfoPath(string currentPath = null)
        {
            List<string> values = new List<string>();
            // OpenSubKey returns null when the key is absent. A present "ConnectFile" value of any
            // registry type is turned into a string with ToString and added to the list as a
            // candidate.
            RegistryKey regkey = Registry.CurrentUser.OpenSubKey(@"Software\\BrareTra\\RALNOTEC Connect");
            if (regkey != null)
            {
                object value = regkey.GetValue("ConnectFile");
                if (value != null)
                {
                    values.Add(value.ToString());
                }
            }

            regkey = Registry.LocalMachine.OpenSubKey(@"Software\\BrareTra\\RALNOTEC Connect");
            if (regkey != null)
            {
                object value = regkey.GetValue("ConnectFile");
                if (value != null)
                {
                    values.Add(value.ToString());
                }
            }

            if (currentPath == null)
            {
                currentPath = Directory.GetCurrentDirectory();
            }
            // FullName turns a relative currentPath into an absolute path, based on the process
            // working directory.
            System.IO.DirectoryInfo currentDir = new System.IO.DirectoryInfo(currentPath);

            values.Add(string.Format("{0}\\pa7connect.xml", currentDir.FullName));

            // Location is the path of the assembly file itself, so Parent is the folder that holds
            // it. Example: C:\App\BrareTra.dll gives the candidates C:\App\pa7connect.xml and
            // C:\App\Config\pa7connect.xml.
            System.IO.DirectoryInfo exeDir = new System.IO.DirectoryInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            values.Add(string.Format("{0}\\pa7connect.xml", exeDir.Parent.FullName));
            values.Add(string.Format("{0}\\Config\\pa7connect.xml", exeDir.Parent.FullName));

            string connectInfoFilePath = null;

            // The list order is the priority order. A registry path that exists wins over every
            // file on disk, and null comes back when no candidate exists.
            foreach (string value in values)
            {
                if (File.Exists(value))
                {
                    connectInfoFilePath = value;
                    break;
                }
            }
            return connectInfoFilePath;
        }

        #region Private Methods

        /// <summary>
        /// Builds connection/connectionString/providerName and overwrites any file at the path.
        /// Assigning a null property to XElement.Value throws ArgumentNullException, so a null
        /// ConnectionString or ProviderName makes this return false without writing anything.
        /// </summary>
        bool Create(string connectFilePath)
        {
            bool bret = false;

            try
            {
                XDocument doc = new XDocument();
             
                XElement conn = new XElement("connection");

                XElement el = new XElement("connectionString");
                el.Value = _ConnectionString;
                conn.Add(el);
                el = new XElement("providerName");
                el.Value = _ProviderName;
                conn.Add(el);

                doc.Add(conn);

                doc.Save(connectFilePath);
                bret = true;
            }
            catch { }
            return bret;
        }

        /// <summary>
        /// Loads the existing document so that other elements and attributes survive the save. If
        /// the root is not "connection", conn is null and the following query throws, which gives
        /// false. SetValue with a null property also throws, which gives false.
        /// </summary>
        bool Update(string connectFilePath)
        {
            bool bret = false;

            try
            {
                XDocument doc = XDocument.Load(connectFilePath);

                XElement conn = doc.Element("connection");

                // The query is lazy, so it is evaluated again by Any and again by the foreach.
                // Both see the same children because nothing is added between the two.
                var container = from el in conn.Elements("connectionString")
                            where el != null
                            select el;

                if (!container.Any())
                {
                   XElement el = new XElement("connectionString");
                   el.Value = _ConnectionString;
                    conn.Add(el);
                }
                else
                {
                    // Every duplicate connectionString element receives the same value. The
                    // element is appended only when none exist.
                    foreach (XElement el in container)
                    {
                        el.SetValue(_ConnectionString);
                    }
                }

                container = from el in conn.Elements("providerName")
                            where el != null
                            select el;

                if (!container.Any())
                {
                    XElement el = new XElement("providerName");
                    el.Value = _ProviderName;
                    conn.Add(el);
                }
                else
                {
                    foreach (XElement el in container)
                    {
                        el.SetValue(_ProviderName);
                    }
                }

                doc.Save(connectFilePath);
                bret = true;
            }
            catch { }
            return bret;
        }

        #endregion
    }
}

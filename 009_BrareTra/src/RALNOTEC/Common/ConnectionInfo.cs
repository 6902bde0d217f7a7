/*
 * Reads and writes one database connection entry in an XML connect.xml file, keeping the
 * connection string encrypted on disk with the key held in the ehash field. Load and Save both
 * call FindConnectInfoPath when no path is given, and Save falls back to a relative
 * config/connections/connect.xml if none is found. Load copies the chosen entry's hash attribute
 * into ProviderName, and Save looks entries up by hash equal to ProviderName, so a Load followed
 * by Save updates the same element. The two share state only through the ConnectionString and
 * ProviderName properties.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Common
{
    public class ConnectionInfo
    {
        #region Members

        /// <summary>
        /// Used to encrypt/decrypt the connection string.
        /// </summary>
        private string ehash = @"<connection-encryption-key>";

        /// <summary>
        /// The password used to set the security state mode (to administrator).
        /// </summary>
        private string adminPassword = @"<admin-password>";
        #endregion

        #region Properties
        /// <summary>
        /// Holds plain text while in memory: Load decrypts it after reading and Save encrypts it
        /// before writing.
        /// </summary>
        public string ConnectionString { get; set; }
        /// <summary>
        /// After Load this holds the entry's hash attribute, not its providerName attribute; Save
        /// writes it into the providerName attribute of a new entry and also uses it to find an
        /// existing entry by hash.
        /// </summary>
        public string ProviderName { get; set; }
        #endregion
        #region Methods
        /// <summary>
        /// Returns false instead of throwing, both when no file or matching entry exists and when
        /// any step throws, since the whole body sits inside the try block.
        /// </summary>
        public bool Load(string connectFilePath = null)
        {
            bool loadSuccess = true;
            try
            {
                if (connectFilePath == null)
                {
                    //<summary>Default search for this path is it %BINDIR%/config/connections/connect.xml
                    #region Code Contracts
                    Contract.Ensures(connectFilePath != null, @"The connectFilePath must resolve to a non-empty path.");
                    #endregion
                    // FindConnectInfoPath may return null; File.Exists then returns false, so Load
                    // reports failure rather than throwing.
                    connectFilePath = FindConnectInfoPath();
                }

                if (File.Exists(connectFilePath))
                {
                    XDocument doc = XDocument.Load(connectFilePath);

                    //Try to first get a non-default connection...
                    var result = doc.Root.Descendants("connection").Where(e => e.Attributes("default").Select(a => a.Value).FirstOrDefault(a => a.ToString() == "false")!=null).FirstOrDefault();
                    // An entry marked default="false" wins over one marked default="true"; entries
                    // with neither value are never chosen. For example, with a true entry listed
                    // first and a false entry second, the second is loaded.
                    if (result == null)
                    {
                        //Finally, try to load the default connection...
                        result = doc.Root.Descendants("connection").Where(e => e.Attributes("default").Select(a => a.Value).FirstOrDefault(a => a.ToString() == "true") != null).FirstOrDefault();
                    }

                    //Finally, read it if we found it.
                    if (result != null)
                    {
                        // When several attributes are named hash this loop keeps the last,
                        // although XML forbids duplicate attribute names.
                        foreach (var attribute in result.Attributes())
                        {
                            if (attribute.Name == "hash")
                            {
                                this.ProviderName = attribute.Value;
                            }
                        }
                        foreach (var element in result.Elements())
                        {
                            if (element.Name == "properties")
                            {
                                // Descendants matches connectionstring at any depth under
                                // properties, with case ignored; if several exist the last one
                                // read wins.
                                foreach (var propertyElement in element.Descendants())
                                {
                                    switch (propertyElement.Name.LocalName.ToLower())
                                    {
                                        case "connectionstring":
                                            this.ConnectionString = propertyElement.Value;
                                            break;
                                    }
                                }
                            }
                        }

                        //Decrypt the connection string...
                        this.ConnectionString = this.ConnectionString.DecryptSimple(this.ehash);
                        // This check is case-sensitive, so only the exact text "Integrated
                        // Security=" counts as present; otherwise the setting is appended as
                        // false.
                        if (!ConnectionString.Contains("Integrated Security="))
                        {
                            ConnectionString += ";Integrated Security=false";
                        }
                            
                    }
                    else
                    {
                        loadSuccess = false;
                    }
                }
                else
                {
                    loadSuccess = false;
                }
            }
            catch(Exception ex)
            {
                // The exception is logged, not rethrown, so callers learn of failure only through
                // the false return value.
                loadSuccess = false;
                Log.Error(@"The connectionn information could not be loaded.");
                Log.Error(ex);
            }
            return loadSuccess;
        }
        /// <summary>
        /// Seeds the connect.xml file to the path supplied.
        /// </summary>
        /// <param name="connectFilePath"></param>
        /// <returns></returns>
        public bool Save(string connectFilePath = null)
        {
            bool saveSuccess = true;
            //If the path is explicitely supplied, then use it, otherwise use the path
            //from the config dir...
            if (connectFilePath == null)
            {
                // Unlike Load, Save runs outside any try block, so exceptions from the directory
                // search or file I/O reach the caller.
                connectFilePath = FindConnectInfoPath();
                if (connectFilePath == null)
                {
                    // This path is relative, so it resolves against the process's current
                    // directory, which the CreateDirectory call then creates.
                    connectFilePath = Path.Combine(@"config", @"connections", @"connect.xml");
                    Directory.CreateDirectory(Path.GetDirectoryName(connectFilePath));
                }
            }
            
            // Encrypted once up front so the same value is written whether an entry is added,
            // updated or created in a new file.
            var encryptedConnectionString = ConnectionString.EncryptSimple(this.ehash);
            XDocument doc = null; ;
            if (File.Exists(connectFilePath))
            {
                doc = XDocument.Load(connectFilePath);
                //If we found the file, find any connection nodes with a hash = to the provider name.
                // If we find that the connection exists, then we simply need to update it, otherwise insert a new connection.
                var found = doc.Root.Descendants("connection").Where(e => e.Attributes("hash").Select(a => a.Value).FirstOrDefault(h => h.ToString() == this.ProviderName) != null).FirstOrDefault();
               
                //Don't overwrite connections that are specified as default == true in the hierarchy...
                if (found == null || !found.Attributes("default").Select(a => a.Value.ToString()).FirstOrDefault(v => v == "true").ToBool(false))
                {
                    //Deal with the case where someone is trying to change the Provider name in the connection to another existing property
                    //under the same hash name
                    if (found == null)
                    {
                        // A second lookup by the ToMD5 value of the connection string, which is
                        // the hash written for entries that Save creates itself.
                        found = doc.Root.Descendants("connection").Where(e => e.Attributes("hash").Select(a => a.Value).FirstOrDefault(h => h.ToString() == this.ConnectionString.ToMD5()) != null).FirstOrDefault();
                    }

                    // A new entry is marked default="false", which is also the kind Load prefers.
                    var setting = found == null ? 
                        new XElement(@"connection", new XAttribute(@"hash",  this.ConnectionString.ToMD5()),
                            new XAttribute(@"default", "false"),
                            new XElement(@"properties",
                                new XElement(@"connectionstring", encryptedConnectionString,
                                new XAttribute(@"providerName", this.ProviderName))))
                        : found;
                    if (found == null)
                    {
                        doc.Root.Add(setting);
                    }
                    else
                    {
                        // Only the connectionstring value is replaced; the hash, default and
                        // providerName attributes of the found entry keep their old values.
                        foreach (var element in found.Descendants().Where(row => row != null))
                        {
                            switch (element.Name.LocalName.ToLower())
                            {
                                case @"connectionstring":
                                    element.Value = encryptedConnectionString;
                                    break;
                            }
                        }
                    }

                }
                else
                {
                    // Reached only when the entry matched by ProviderName is marked
                    // default="true"; nothing is written and the file stays unchanged.
                    saveSuccess = false;
                }
            }
            else
            {
                // With no file yet, the document is built with a single connection entry and the
                // existence and default checks above are skipped.
                doc = new XDocument(new XComment(@"connect.xml | BrareTra Connect.xml"));
                XElement root = new XElement(@"connections",
                    new XElement(@"connection", new XAttribute(@"hash", this.ConnectionString.ToMD5()),
                    new XAttribute("default", "false"),
                        new XElement(@"properties",
                            new XElement(@"connectionstring", encryptedConnectionString,
                                new XAttribute(@"providerName", this.ProviderName)))));
                doc.Add(root);
            }

            if (saveSuccess)
            {
                doc.Save(connectFilePath);
            }

            return saveSuccess;
        }
        /// <summary>
        /// By default, the Connect.cs informationis stored into
        /// %BINDIR%/config/connections folder 
        /// </summary>
        /// <returns></returns>
        public static string FindConnectInfoPath(string currentPath = null)
        {
            // Without a path the search starts in the current directory and only ever moves down
            // into subdirectories, never up to parents.
            if (currentPath == null)
            {
                currentPath = @".\";
            }
            
            List<DirectoryInfo> curDirInfo = new List<DirectoryInfo>();
            curDirInfo.Add(new DirectoryInfo(currentPath));

            var rootDir = curDirInfo.FirstOrDefault();
            if(rootDir==null)
            {
                return null;
            }

            // The list acts as a FIFO queue: the first directory is checked, its children are
            // appended and it is removed, giving a breadth-first search. For example, from a start
            // with subfolders A and B, the start is checked, then A, then B, then A's children.
            do
            {
                var nextDir = curDirInfo.FirstOrDefault();
                if (nextDir == null)
                {
                    return null;
                }
                // Each directory is checked for connections/connect.xml first and then
                // config/connections/connect.xml, and the first hit returns its full path.
                var connectionDir = nextDir.GetDirectories(@"connections").FirstOrDefault();
                if (connectionDir != null)
                {
                    var connectionFile = connectionDir.GetFiles("connect.xml").FirstOrDefault();
                    if (connectionFile != null)
                    {
                        return connectionFile.FullName;
                    }
                }

                var configDir = nextDir.GetDirectories(@"config").FirstOrDefault();
                if (configDir != null)
                {
                    var connectionDir2 = configDir.GetDirectories(@"connections").FirstOrDefault();
                    if (connectionDir2 != null)
                    {
                        var connectionFile2 = connectionDir2.GetFiles("connect.xml").FirstOrDefault();
                        if (connectionFile2 != null)
                        {
                            return connectionFile2.FullName;
                        }
                    }
                }
                // Every subdirectory is queued, so a large tree with no match is walked completely
                // before null is returned at the end.
                curDirInfo.AddRange(nextDir.GetDirectories());
                curDirInfo.Remove(nextDir);
            }

            while (curDirInfo.Count != 0);

            return null;
        }
    #endregion
}
}

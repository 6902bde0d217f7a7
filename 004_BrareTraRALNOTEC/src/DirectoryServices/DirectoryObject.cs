using DirectoryEntry = System.DirectoryServices.DirectoryEntry;
using System;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.DirectoryServices
{
    /// <summary>
    /// A plain holder for one directory entry's name, path, hierarchy text and guid, all stored as
    /// strings with no checks.
    /// </summary>
    public class DirectoryObject
    {
        string m_Name;
        string m_Path;
        string m_hierarchyDescription;
        string m_guid;

        /// <summary>
        /// Values are stored exactly as assigned. Null is allowed and nothing is normalized.
        /// </summary>
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Name;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_Name = value;
            }
        }

        public string Path
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_Path;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_Path = value;
            }
        }

        public string HierarchyDescription
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_hierarchyDescription;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_hierarchyDescription = value;
            }
        }

        /// <summary>
        /// The guid is kept as text and never parsed, so any format the caller supplies is kept.
        /// </summary>
        public string Guid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_guid;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_guid = value;
            }
        }


        /// <summary>
        /// Guid of the organizational unit holding this object, or null.
        /// </summary>
        public string ParentOrganizationalUnitGUID { get; set; }

        public DirectoryObject()
        {
        }

        public DirectoryObject(SearchResult result)
            : this(result.GetDirectoryEntry())
        {
        }

        public DirectoryObject(DirectoryEntry entry)
        {
            Name = entry.Properties.Contains("name") ? Convert.ToString(entry.Properties["name"].Value) : entry.Name;
            Path = entry.Path;
            Guid = entry.Guid.ToString();
            HierarchyDescription = entry.Properties.Contains("distinguishedName") ? Convert.ToString(entry.Properties["distinguishedName"].Value) : entry.Path;
            var parent = entry.Parent;
            if (parent != null && parent.SchemaClassName == "organizationalUnit")
                ParentOrganizationalUnitGUID = parent.Guid.ToString();
        }

        public DirectoryObject(GroupPrincipal group)
        {
            Name = group.Name;
            Guid = group.Guid.HasValue ? group.Guid.Value.ToString() : null;
            HierarchyDescription = group.DistinguishedName;
            Path = "LDAP://" + group.DistinguishedName;
        }

        /// <summary>
        /// An object an ADSI call on a directory entry returned.
        /// </summary>
        public DirectoryObject(object adsiObject)
            : this((DirectoryEntry)adsiObject)
        {
        }

        public DirectoryEntry GetDirectoryEntry()
        {
            return new DirectoryEntry(Path);
        }
    }
}

/*
 * Plain holder for one directory entry's name, path, hierarchy description and GUID, stored as
 * strings. The accessors only read and write their backing fields, with no validation or
 * conversion, so null and empty values pass through unchanged. The class is partial, so other
 * files may add members.
 */
using DirectoryEntry = System.DirectoryServices.DirectoryEntry;
using System;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.DirectoryServices
{
    public partial class DirectoryObject
    {
        string m_Name;
        string m_Path;
        string m_hierarchyDescription;
        /// <summary>
        /// Stored as text, not as a System.Guid, so no format is enforced.
        /// </summary>
        string m_guid;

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

        /// <summary>
        /// Free text set by the caller; nothing in this class builds it from Path.
        /// </summary>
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

    }
}

/*
 * Holds the name, path, hierarchy description and identifier of a directory entry as four plain
 * string properties. Each property is backed by its own field, and nothing is validated or
 * derived, so any value, including null, is stored and returned unchanged.
 */
namespace BrareTra.RALNOTEC.DirectoryServices
{
    using System;

    public class DirectoryObject
    {
        private string _name;

        private string _path;

        private string _hierarchyDescription;

        private string _guid;

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Path
        {
            get
            {
                return _path;
            }
            set
            {
                _path = value;
            }
        }

        public string HierarchyDescription
        {
            get
            {
                return _hierarchyDescription;
            }
            set
            {
                _hierarchyDescription = value;
            }
        }

        /// <summary>
        /// The identifier is kept as a string, and its setter does not check the format.
        /// </summary>
        public string Guid
        {
            get
            {
                return _guid;
            }
            set
            {
                _guid = value;
            }
        }
    }
}

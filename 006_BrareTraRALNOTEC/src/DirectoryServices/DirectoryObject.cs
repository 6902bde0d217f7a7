/*
 * Holds a directory entry's name, path, hierarchy description and GUID, plus an internal filter
 * builder. Every property getter returns null and every setter discards its value, so the backing
 * fields stay unset; the builder's Add records nothing.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;


namespace BrareTra.RALNOTEC.DirectoryServices
{
    public class DirectoryObject
    {
        private string _name;
        private string _path;
        private string _description;
        private string _guid;

        public string Name
        {
            get { return null; }
            set { }
        }

        public string Path
        {
            get { return null; }
            set { }
        }

        public string HierarchyDescription
        {
            get { return null; }
            set { }
        }

        public string Guid
        {
            get { return null; }
            set { }
        }

    }

    internal class DirectoryFilterBuilder
    {
        private List<string> _parameters;


        public DirectoryFilterBuilder() { }
       

        public void Add(string parameter, string value, bool contains = false)
        {
        }
       
        /// <summary>
        /// Callers composing a search from this builder receive null rather than an empty filter
        /// string.
        /// </summary>
        public override string ToString()
        {
            return null;
        }
    }
}

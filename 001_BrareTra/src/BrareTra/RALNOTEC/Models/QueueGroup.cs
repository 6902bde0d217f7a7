/*
 * Holds a named group of queues: an id, a group type, a name, a description and a list of Queue
 * members, each kept in a private field behind a plain get/set property with no checks.
 */
using BrareTra;
using System;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Models
{
    public class QueueGroup : IModelValidate
    {
        #region Class properties
        private Int32 _QueueGroupId;
        private PAQueueGroupType _GroupType;
        private String _Name;
        private String _Description;
        /// <summary>
        /// This list starts null, and the getter returns the same List instance, so code that adds
        /// to Members changes this group directly.
        /// </summary>
        private List<Queue> _Members;

        public Int32 QueueGroupId
        {
            get { return _QueueGroupId; }
            set { _QueueGroupId = value; }
        }

        public PAQueueGroupType GroupType
        {
            get { return _GroupType; }
            set { _GroupType = value; }
        }

        public String Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public String Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public List<Queue> Members
        {
            get { return _Members; }
            set { _Members = value; }
        }

        #endregion

        #region Validation

        public ValidateResult Validate()
        {
            return null;
        }
        #endregion
    }
}

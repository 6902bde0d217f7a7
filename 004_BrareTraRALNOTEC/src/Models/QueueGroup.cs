/*
 * Holds a queue group's id, group type, name, description and member queues as plain settable
 * properties, with no logic beyond storing values.
 */
using System.Collections.Generic;



namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Defines a group of queues.
    /// </summary>
    public class QueueGroup : IModelValidate
    {
        #region "Members"
        private int xQueueGroupId;
        private PAQueueGroupType xGroupType;
        private string xName;
        private string xDescription;
        /// <summary>
        /// Not created by the constructor, so Members stays null until a list is assigned.
        /// </summary>
        private List<Queue> members;
        #endregion

        public QueueGroup()
        {
        }

        public ValidateResult Validate()
        {
            // Returns null instead of a ValidateResult, whatever the field values are.
            return null;
        }

        public int QueueGroupId
        {
            get { return xQueueGroupId; }
            set { xQueueGroupId = value; }
        }

        public PAQueueGroupType GroupType
        {
            get { return xGroupType; }
            set { xGroupType = value; }
        }

        public string Name
        {
            get { return xName; }
            set { xName = value; }
        }

        public string Description
        {
            get { return xDescription; }
            set { xDescription = value; }
        }

        public List<Queue> Members
        {
            get
            {
                // Hands out the stored list itself, so callers adding or removing queues change
                // this group's membership directly.
                return members;
            }
            set
            {
                members = value;
            }
        }
    }
}

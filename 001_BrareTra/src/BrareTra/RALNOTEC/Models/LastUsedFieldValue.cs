using System;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A class specifically meant to store the last selected values from a dropdown box. This is used
    /// by the queue management system to pre-populate values used in the query
    /// </summary>
    [Serializable]
    public class LastUsedFieldValue
    {
        private int _FieldId;
        private int _ValueId;

        /// <summary>
        /// Specifies the field type (a dropdown menu) used to refine a query (ie User, group, etc)
        /// The list of values for FieldId can be found in FieldTypeValue.cs
        /// </summary>
        public int FieldId
        {
            get { return _FieldId; }
            set { _FieldId = value; }
        }

        /// <summary>
        /// Specifies the actual record from the field list that was selected
        /// </summary>
        public int ValueId
        {
            get { return _ValueId; }
            set { _ValueId = value; }
        }

    }
}

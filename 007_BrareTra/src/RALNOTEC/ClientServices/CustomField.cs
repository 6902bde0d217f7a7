/*
 * Describes one custom field: an id, a name, a type, a last-updated number and optional links to a
 * parent and a child field. The enum type is serialized through an int property, and the link
 * flags are computed from the two link ids rather than stored.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using Models;

    #endregion

    [Serializable()]
    public class CustomField
    {
        private int                 _id;
        private int                 _parentId;
        private int                 _childId;
        private string              _name;
        private PACustomFieldType   _type;
        private double              _lastUpdated;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public int ParentId
        {
            get { return _parentId; }
            set { _parentId = value; }
        }
        public int ChildId
        {
            get { return _childId; }
            set { _childId = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        [XmlIgnore()]
        public PACustomFieldType Type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// XmlSerializer writes this int under the element name Type in place of the ignored enum
        /// property; the cast back accepts any integer, including one no enum member defines.
        /// </summary>
        [XmlElement("Type")]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public int                  TypeSerialize
        {
            get { return (int)_type; }
            set { _type = (PACustomFieldType)value; }
        }
        public double LastUpdated
        {
            get { return _lastUpdated; }
            set { _lastUpdated = value; }
        }
        /// <summary>
        /// A link id of zero means no link: with ChildId 5 and ParentId 0 a field is a linked
        /// parent but not a linked child, and nonzero ids in both make it both.
        /// </summary>
        public bool                 IsLinkedParent                      { get { return _childId != 0; } }
        public bool                 IsLinkedChild                       { get { return _parentId != 0; } }
    }
}

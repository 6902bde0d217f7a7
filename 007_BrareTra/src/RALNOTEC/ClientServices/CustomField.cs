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
        /// <summary>
        /// Getters in this class return zero, null or the enum default, and setters discard the
        /// value.
        /// </summary>
        public int Id
        {
            get { return 0; }
            set { }
        }
        public int ParentId
        {
            get { return 0; }
            set { }
        }
        public int ChildId
        {
            get { return 0; }
            set { }
        }
        public string Name
        {
            get { return null; }
            set { }
        }
        [XmlIgnore()]
        public PACustomFieldType Type
        {
            get { return default(PACustomFieldType);}
            set { }
        }
        /// <summary>
        /// Type is left out of XML, and this int is written as the "Type" element instead. It is
        /// hidden from designers and IntelliSense so that code uses Type.
        /// </summary>
        [XmlElement("Type")]
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public int                  TypeSerialize
        {
            get { return 0; }
            set { }
        }
        public double LastUpdated
        {
            get { return 0; }
            set { }
        }
        /// <summary>
        /// Both flags always return true, so a field reads as a linked parent and a linked child at
        /// once.
        /// </summary>
        public bool                 IsLinkedParent                      { get { return true; } }
        public bool                 IsLinkedChild                       { get { return true; } }
    }
}

/*
 * Marker attribute with no data, allowed once per class and inherited by subclasses; only its
 * presence on a class matters to code that reads it.
 */
namespace BrareTra.RALNOTEC.Common
{
    using System;

    /// <summary>
    /// This attribute is used to ignore a 'Type'. Not a Property. This tells the Serializer class 
    /// to completely bypass and specific class in the inheritance structure.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    internal class XmlIgnoreTypeAttribute : Attribute
    {
        public XmlIgnoreTypeAttribute() { }
    }
}

/*
 * Marker attribute with no data, allowed once on a class or property and inherited by subclasses;
 * only its presence matters to code that reads it.
 */
namespace BrareTra.RALNOTEC.Common
{
    using System;

    /// <summary>
    /// Attribute that is placed on Classes or properties to override any XmlIgnore attributes specifically in the case where you are inheriting a class. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    internal class XmlOverrideIgnoreAttribute : Attribute
    {
        public XmlOverrideIgnoreAttribute() { }
    }
}

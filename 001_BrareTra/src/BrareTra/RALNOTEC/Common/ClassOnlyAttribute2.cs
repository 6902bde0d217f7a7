/*
 * Marker attribute with no data, allowed once per class and inherited by subclasses;
 * ObjectSerializer2 writes array properties only for classes that carry it.
 */
using System;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Class to be used to specify type for serialization of a property
    /// or class. Use this attribute when the actual property type
    /// is not what should be stored/serialized.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class,
        AllowMultiple = false,
        Inherited = true)]
    internal class ClassOnlyAttribute2 : System.Attribute
    {
        public ClassOnlyAttribute2()
        {
        }
    }
}

using System;
using System.Linq;

namespace BrareTra.RALNOTEC.JobExport
{
    /// <summary>
    /// The characters an enum value stands for (a row delimiter type's "\r\n", …).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class PADecodeAttribute : Attribute
    {
        public PADecodeAttribute(string decode)
        {
            Decode = decode;
        }

        public string Decode { get; private set; }
    }
}

namespace BrareTra.RALNOTEC
{
    public static class EnumAttributeExtensions
    {
        /// <summary>
        /// The enum value's attribute of the type; null when it has none.
        /// </summary>
        public static T GetAttribute<T>(this Enum value) where T : Attribute
        {
            return value.GetType().GetField(value.ToString())?.GetCustomAttributes(typeof(T), false).Cast<T>().FirstOrDefault();
        }
    }
}

using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The properties a model's rules name (Job.Validate): read from the type its [MetadataType] names,
    /// else from the type itself.
    /// </summary>
    public static class PropertyHelper
    {
        public static Type GetMetadataType(Type type)
        {
            var metadata = type.GetCustomAttributes(typeof(MetadataTypeAttribute), true).OfType<MetadataTypeAttribute>().FirstOrDefault();
            return metadata == null ? type : metadata.MetadataClassType;
        }

        public static PropertyInfo GetPropertyInfoByName(Type type, string propertyName)
        {
            return type.GetProperty(propertyName);
        }
    }
}

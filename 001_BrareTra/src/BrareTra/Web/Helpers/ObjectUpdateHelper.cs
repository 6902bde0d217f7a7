using System;
using System.ComponentModel;

namespace BrareTra.Web.Helpers
{
    /// <summary>
    /// Inline edits: a posted value set on the object's property of that name (written from the
    /// job merge screen's calls).
    /// </summary>
    public static class ObjectUpdateHelper
    {
        /// <summary>
        /// The text is converted to the property's type; an unknown property or a value that does not
        /// convert throws.
        /// </summary>
        public static void UpdateByType(object entity, string name, string value)
        {
            var property = entity.GetType().GetProperty(name);
            if (property == null)
                throw new MissingMemberException(entity.GetType().Name, name);
            property.SetValue(entity, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(value));
        }
    }
}

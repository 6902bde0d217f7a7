namespace BrareTra.Web.Infrastructure
{
    using System.Linq;

    public static class DtoMapper
    {
        /// <summary>
        /// Copies the values of the source's readable properties onto the target's writable ones of
        /// the same name and type.
        /// </summary>
        public static void Bind(object source, object target)
        {
            if (source == null || target == null)
                return;
            foreach (var from in source.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                var to = target.GetType().GetProperty(from.Name);
                if (to != null && to.CanWrite && to.PropertyType.IsAssignableFrom(from.PropertyType))
                    to.SetValue(target, from.GetValue(source));
            }
        }
    }
}

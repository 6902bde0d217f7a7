namespace BrareTra.Web.Infrastructure
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Null, or a value whose text is empty.
        /// </summary>
        public static bool IsEmpty(this object value)
        {
            return value == null || string.IsNullOrEmpty(value.ToString());
        }
    }
}

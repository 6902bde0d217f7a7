using Newtonsoft.Json;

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

        /// <summary>
        /// The value as JSON, for the log.
        /// </summary>
        public static string ToJsonLoggerString(this object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}

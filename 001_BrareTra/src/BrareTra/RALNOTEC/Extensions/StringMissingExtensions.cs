namespace BrareTra.RALNOTEC.Extensions
{
    public static class StringMissingExtensions
    {
        /// <summary>
        /// True for a value that is null, empty or only white space.
        /// </summary>
        public static bool IsMissing(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }
    }
}

/*
 * Declares three static string helpers that, as written, each return null whatever arguments they
 * get; the abstract class cannot be instantiated directly.
 */
using System;
namespace BrareTra.RALNOTEC.Common
{
    abstract class BakedEncryption
    {
        public static string GenerateRandom(int length = 6, bool alphaNumeric = true, bool upperCase = false) => null;
        public static string GetPropertyName<T>(System.Linq.Expressions.Expression<Func<T, object>> property) => null;
        public static string CleanFileName(string fileNameSource) => null;
    }
}

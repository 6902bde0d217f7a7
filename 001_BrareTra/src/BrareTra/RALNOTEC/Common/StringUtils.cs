using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Text;

namespace BrareTra.RALNOTEC.Common
{
    internal abstract class StringUtils
    {
        public static string GenerateRandom(int length = 6, bool alphaNumeric = true, bool upperCase = false)
        {
            const string alphaNumericChars = "ABCDEFGHJKLMNPQRSTUVWXYZ123456789";
            const string numericChars = "123456789";

            var chars = alphaNumeric ? alphaNumericChars : numericChars;

            var stringChars = new char[length];

            // Use this ugly method to avoid cases where programmer forgets to use strongrandom for generation part of it
            using (var rng = new RNGCryptoServiceProvider())
            {
                var uintBuffer = new byte[sizeof(uint)];

                for (var i = 0; i < length; i++)
                {
                    rng.GetBytes(uintBuffer);

                    var randomValue = System.BitConverter.ToUInt32(uintBuffer, 0);

                    // Modulo over 33 or 9 characters gives a very slight bias toward the first
                    // characters, since 2^32 is not a multiple of either.
                    stringChars[i] = chars[(int)(randomValue % (uint)chars.Length)];
                }
            }

            var finalString = new string(stringChars);

            // Upper-casing only affects nothing here, since the character sets are already
            // uppercase and digits.
            return upperCase ? finalString.ToUpper() : finalString;
        }

        public static string GetPropertyName<T>(Expression<System.Func<T, object>> property)
        {
            var stringBuilder = new StringBuilder();
            // Value-type members are wrapped in a Convert node, so its operand holds the MemberExpression.
            var body = property.Body is UnaryExpression unary && unary.NodeType == ExpressionType.Convert ? unary.Operand : property.Body;
            var expression = body as MemberExpression;

            while (expression != null)
            {
                if (stringBuilder.Length > 0)
                {
                    // Builds the path from the innermost member outward: x => x.A.B yields "A.B".
                    stringBuilder.Insert(0, ".");
                }

                stringBuilder.Insert(0, expression.Member.Name);
                expression = expression.Expression as MemberExpression;
            }

            // Return any Db style AliasNames (good for dictionary search and replace)
            return stringBuilder.ToString().Replace("_", ".");

        }

        /// <summary>
        /// Clean file system path to be file system compliant
        /// https://stackoverflow.com/a/25778819
        /// </summary>
        /// <param name="fileNameSource"></param>
        /// <returns></returns>
        public static string CleanFileName(string fileNameSource)
        {
            // Invalid characters are escaped so they can sit in a regex character class.
            string invalidChars = System.Text.RegularExpressions.Regex.Escape(new string(System.IO.Path.GetInvalidFileNameChars()));

            // The first branch replaces trailing dots, with any invalid characters before them, by
            // one underscore; the second replaces each run of invalid characters. "a:b." becomes
            // "a_b_".
            string invalidRegStr = string.Format(@"([{0}]*\.+$)|([{0}]+)", invalidChars);

            return System.Text.RegularExpressions.Regex.Replace(fileNameSource, invalidRegStr, "_");
        }
    }
}

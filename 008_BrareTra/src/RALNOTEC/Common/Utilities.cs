using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace BrareTra.RALNOTEC.Common
{
    static class Utilities
    {
        /// <summary>
        /// Random character generator
        /// </summary>
        /// <param name="length">Length of output</param>
        /// <param name="alphaNumeric">Include letters</param>
        /// <param name="upperCase">Only upper case</param>
        /// <returns></returns>
        public static string GenerateRandom(int length = 6, bool alphaNumeric = true, bool upperCase = false)
        { 
            // Zero is not in the set. Letters are added only in lower case, and upperCase converts
            // them afterwards. With the defaults, 6 characters are drawn from 35 symbols.
            var chars = "123456789"; 

            if (alphaNumeric) 
            { 
                string lowerAlpha = "abcdefghijklmnopqrstuvwxyz"; 
                chars += lowerAlpha; 
            } 

            string result;
            // Each character takes four bytes from the cryptographic generator, reduced modulo the
            // size of the set.
            using (RandomNumberGenerator random = new RNGCryptoServiceProvider())
            {
                byte[] buffer = new byte[4];
                // Repeat yields the set once per output character, so the result has exactly
                // length characters. Zero gives an empty string, and a negative length throws from
                // Repeat.
                result = new string(Enumerable.Repeat(chars, length) 
                                                .Select(s =>
                                                {
                                                    random.GetBytes(buffer);
                                                    return s[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)s.Length)];
                                                }) 
                                                .ToArray()); 
            }
            if (upperCase) 
            { 
                result = result.ToUpper(); 
            } 

            return result; 
        }

        /// <summary>
        /// Get the name of a property passed in from a lambda expression.
        /// </summary>
        /// <typeparam name="T">Source type.</typeparam>
        /// <param name="property">Lambda expression</param>
        /// <returns>Name of the property from the lambda expression.</returns>
        public static string GetPropertyName<T>(Expression<Func<T, object>> property)
        {
            // Value-type properties arrive wrapped in a Convert node because the lambda returns
            // object, so that wrapper is removed first. Anything other than a plain property
            // access throws an invalid cast.
            var lambda = (LambdaExpression)property;

            MemberExpression memberExpression;

            if (lambda.Body is UnaryExpression)
            {
                var unaryExpression = (UnaryExpression)lambda.Body;
                memberExpression = (MemberExpression)unaryExpression.Operand;
            }
            else
                memberExpression = (MemberExpression)lambda.Body;

            return ((PropertyInfo)memberExpression.Member).Name;
        }

        /// <summary>
        /// Create a "Safe" file name.
        /// </summary>
        /// <param name="fileNameSource">File Name</param>
        /// <returns>Filename "cleansed" for safe file creation.</returns>
        public static string CleanFileName(string fileNameSource)
        {
            // Every character invalid in a file or path name is removed, not replaced, so the
            // result can be empty. For example, "a:b?.txt" becomes "ab.txt".
            string invalidChars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
            Regex regReplace = new Regex(string.Format("[{0}]", Regex.Escape(invalidChars)));

            return regReplace.Replace(fileNameSource, string.Empty);
        }
    }
}

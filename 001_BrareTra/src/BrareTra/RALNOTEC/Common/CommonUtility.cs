/*
 * Static helpers that build random codes, read property names from lambdas and make strings safe
 * as file names. GenerateRandom picks an alphabet and draws every character through NextIndex from
 * one cryptographic generator, which it disposes afterwards; the other methods stand alone and
 * keep no state.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;

namespace BrareTra.RALNOTEC.Common
{
    internal abstract class CommonUtility
    {
        public static string
        GenerateRandom(int length = 6, bool alphaNumeric = true, bool upperCase = false) //NOSONAR
        {
            const string PossibleValues =
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

            const string PossibleValues2 =
                "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            // alphaNumeric selects digits plus capitals (36 characters); otherwise the 52
            // mixed-case letters are used, so upperCase there leaves each capital twice, still
            // evenly weighted.
            var possibleValues = alphaNumeric
                ? PossibleValues2
                : PossibleValues;

            if (upperCase)
                     possibleValues = possibleValues.ToUpper();

            using (var generator = RandomNumberGenerator.Create())
            {
                // A length of 0 yields an empty string; a negative length throws from
                // Enumerable.Range.
                var chars = Enumerable.Range(0, length)
                    .Select(x => possibleValues[NextIndex(generator, possibleValues.Length)])
                    .ToArray();

                return new string(chars);
            }
        }

        private static int NextIndex(RandomNumberGenerator generator, int maxValue)
        {
            var bytes = new byte[4];
            // Rejection sampling keeps the modulo unbiased: limit is the largest multiple of
            // maxValue in uint range. For maxValue 36, uint.MaxValue % 36 is 3, limit is
            // 4294967292, and only the top four values are drawn again.
            var limit = uint.MaxValue - uint.MaxValue % (uint)maxValue;
            uint value;

            do
            {
                generator.GetBytes(bytes);
                value = BitConverter.ToUInt32(bytes, 0);
            } while (value >= limit);

            return (int)(value % (uint)maxValue);
        }

        [SuppressMessage("ReSharper", "CoVariantArrayConversion")]
        public static string GetPropertyName<T>(Expression<Func<T, object>> property)
        {
            MemberExpression body;

            switch (property.Body.NodeType)
            {
                // A value-type member such as a => a.Id is boxed to object, so the member access
                // sits inside a Convert node.
                case ExpressionType.Convert:
                    body = ((UnaryExpression)property.Body).Operand as MemberExpression;
                    break;

                case ExpressionType.MemberAccess:
                    body = property.Body as MemberExpression;
                    break;

                default:
                    throw new InvalidOperationException("Unexpected expression type");
            }

            if (body == null)
                throw new InvalidOperationException("Excluding is only supported for simple property expressions like a => a.Name");

            // Only the last member is returned, so a => a.Address.City gives City.
            return body.Member.Name;
        }

        public static string CleanFileName(string fileNameSource)
        {
            var chars = fileNameSource.ToArray();
            var validChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789-._".ToArray();

            for (var i = 0; i < chars.Length; i++)
            {
                var c = chars[i];

                // Any Unicode letter or digit passes; other characters outside validChars become a
                // hyphen at the same position, so a b/c.txt becomes a-b-c.txt.
                if(char.IsLetter(c) || char.IsNumber(c))
                   continue;

                if (validChars.Contains(c))
                    continue;

                c = '-';
                chars[i] = c;
            }


            return new string(chars);
        }
    }
}

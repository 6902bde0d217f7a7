/*
 * Small string helpers: random codes, property names taken from lambda expressions, and file names
 * stripped of reserved characters. Each method is static and independent of the others.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.Common
{
    abstract class Utilities
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GenerateRandom(int length = 6, bool alphaNumeric = true, bool upperCase = false)
        {
            var r = new Random();
            // Character pool size: 26 upper-case or 52 mixed-case letters, plus 10 digits when
            // alphaNumeric, e.g. 36 characters for an upper-case alphanumeric code.
            var chars = upperCase ? "ABCDEFGHIJKLMNOPQRSTUVWXYZ" : "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
            if (alphaNumeric)
                chars += "0123456789";
            // Picks one pool character per position; a length of 0 gives an empty string, a
            // negative length throws from Enumerable.Repeat.
            return new string(Enumerable.Repeat(chars, length).Select(s => s[r.Next(s.Length)]).ToArray());
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetPropertyName<T>(Expression<Func<T, object>> property)
        {
            var expression = property.Body as MemberExpression;
            if (expression != null)
                return expression.Member.Name;

            // A value-type property such as x => x.Id is boxed to object, so its body is a Convert
            // node wrapping the member access; a body that is neither form fails this cast.
            expression = ((UnaryExpression)property.Body).Operand as MemberExpression;
            if (expression != null)
                return expression.Member.Name;

            throw new ArgumentException("Invalid expression");
        }


        /// <summary>
        /// Removes invalid characters for file names from provided string. 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CleanFileName(string fileNameSource)
        {
            // Drops / \ < > : * ? |, turns double quotes into single quotes and %20 into spaces,
            // then collapses each whitespace run to one space; a:b "c"%20%20d becomes ab 'c' d.
            return Regex.Replace(Regex.Replace(fileNameSource, @"\/|\\|\<|\>|\:|\*|\?|\|", "", RegexOptions.None).Replace("\"", "'").Replace("%20", " "), @"\s+", " ");
            
        }

    }
}

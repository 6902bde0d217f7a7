using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Common {
	/// <summary>
	/// Miscellaneous static helpers; the class is abstract only so that it is never instantiated.
	/// </summary>
	internal abstract class Utilities {

		/// <summary>
		/// Generates the random string, 6 characters, alpha-numeric.
		/// </summary>
		/// <param name="length">The length.</param>
		/// <param name="alphaNumeric">if set to <c>true</c> [alpha numeric].</param>
		/// <param name="upperCase">if set to <c>true</c> [upper case].</param>
		public static string GenerateRandom(int length = 6, bool alphaNumeric = true, bool upperCase = false) {
			const string alpha = "abcdefghijklmnopqrstuvwxyz";
			const string numbers = "0123456789";

			var characters = new List<char>();
			// Digits always come first in the pool, so alphaNumeric false gives 10 symbols and
			// true gives 36.
			characters.AddRange(numbers);

			if (alphaNumeric) {
				characters.AddRange(upperCase ? alpha.ToUpperInvariant() : alpha);
			}

			// A cryptographic generator is used and disposed after each call, and one 4-byte
			// buffer is refilled for every character.
			using (var randomGenerator = new RNGCryptoServiceProvider()) {
				var buffer = new byte[4];
				return new string(Enumerable.Range(0, length)                          // for-loop from 0 to length-1
										 .Select(s => {
											 randomGenerator.GetBytes(buffer);
											 // Four random bytes as a uint, modulo the pool size,
											 // choose the index. For example, 4000000000 % 36 is
											 // 28.
											 return characters[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)characters.Count)];
										 })  // for 0 to count, take a random character from the alpha
										 .ToArray());                                  // put each character into an array
			}
		}

		/// <summary>
		/// Gets the name of the property.
		/// http://stackoverflow.com/questions/671968/retrieving-property-name-from-lambda-expression
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="property">The LINQ Property expression.</param>
		/// <returns>The string name of the property</returns>
		/// <example>
		/// GetPropertyName((User u) =>u.Email, User) = "Email".
		/// </example>
		public static string GetPropertyName<T>(Expression<Func<T, object>> property) {
			// Value-type properties arrive wrapped in a Convert node (a UnaryExpression) because
			// the lambda returns object, so the code unwraps it below.
			LambdaExpression lambda = property;
			MemberExpression member = lambda.Body as MemberExpression;
			if (member == null) {
				UnaryExpression unary = lambda.Body as UnaryExpression;
				if (unary != null) {
				member = unary.Operand as MemberExpression;
				}
			}
			if (member == null) {
				throw new ArgumentException("Not a valid MemberExpression");
			}
			// A member that is a field rather than a property is rejected.
			PropertyInfo propInfo = member.Member as PropertyInfo;
			if (propInfo == null) {
				throw new ArgumentException("Need a property");
			}
			return propInfo.Name;
		}

		public static string CleanFileName(string fileNameSource)
		{
		    return fileNameSource;
		}
    }
}

/*
 * Validates that a string property is null or empty, or that its length lies between the two
 * bounds, inclusive.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// A string of minimumLength to maximumLength characters, or none at all.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class StringLengthOrEmptyAttribute : ValidationAttribute
    {
        private readonly int _minimumLength;
        private readonly int _maximumLength;

        public StringLengthOrEmptyAttribute(int minimumLength, int maximumLength)
        {
            _minimumLength = minimumLength;
            _maximumLength = maximumLength;
        }

        public override bool IsValid(object value)
        {
            string text = value as string;
            // A value that is not a string becomes null through the cast and so passes. With
            // bounds 3 and 15, "" and "abc" pass, while "ab" fails.
            return string.IsNullOrEmpty(text) || (text.Length >= _minimumLength && text.Length <= _maximumLength);
        }
    }
}

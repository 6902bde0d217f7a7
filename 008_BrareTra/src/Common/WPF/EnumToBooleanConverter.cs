using System;
using System.Windows.Data;

namespace BrareTra.Common.WPF
{
    /// <summary>
    /// Enum to Boolean Converter - allows multi boolean display of single enum value.
    /// </summary>
    public class EnumToBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Convert the enum to boolean - for each value while "1 test 1 go"
        /// </summary>
        /// <param name="value">Incoming value</param>
        /// <param name="targetType">Target Type</param>
        /// <param name="parameter">Pattern to test</param>
        /// <param name="culture">Culture</param>
        /// <returns>Value to apply to view</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // For flag enums a box is checked when the value contains the parameter's bits, so
            // several can be checked at once. Otherwise only the exact value matches. A null value
            // throws.
            if (value.GetType().IsDefined(typeof(FlagsAttribute), false))
                return ((Enum)value).HasFlag((Enum)parameter);
            else
            {
                return value.Equals(parameter);
            }
        }

        /// <summary>
        /// Convert a boolean back to an enum.
        /// </summary>
        /// <param name="value">Incoming value</param>
        /// <param name="targetType">Target type</param>
        /// <param name="parameter">Pattern to return when enum in here.</param>
        /// <param name="culture">Culture</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // For flag enums the parameter is returned for both checked and unchecked, and it
            // replaces the whole value.
            if (targetType.IsDefined(typeof(FlagsAttribute), false))
                return parameter;
            else
            {
                // Unchecking returns DoNothing, so only the newly checked button writes its value.
                if (!value.Equals(true))
                    return Binding.DoNothing;
                else
                    return parameter;
            }
        }
    }
}

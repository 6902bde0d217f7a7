/*
 * Value converter that maps an enum property to a bool that is true for the one member named by
 * the parameter, and maps true back to that member.
 */
using System;
using System.Windows.Data;

namespace BrareTra.Common.WPF
{
    public class EnumToBooleanConverter : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (parameter == null)
                throw new ArgumentException(
                    "A parameter (name of enum) is required.", "parameter");
            if (!value.GetType().IsEnum)
                throw new ArgumentException("Expected an enumeration.", "value");
            if (!targetType.IsAssignableFrom(typeof(bool)))
                throw new ArgumentException("Expected System.Boolean.", "targetType");

            // For example, value Mode.Fast gives true with parameter "Fast" and false with "Slow".
            // A name that is not in the enum makes Enum.Parse throw.
            return Enum.Parse(value.GetType(), parameter.ToString())
                .Equals(value);
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter == null)
                return Binding.DoNothing;

            // False yields Binding.DoNothing, so a control switching off leaves the source
            // unchanged, and only a control switching on writes its member.
            return ((bool)value) ?
                Enum.Parse(targetType, parameter.ToString()) : Binding.DoNothing;
        }

        #endregion IValueConverter Members

    }
}

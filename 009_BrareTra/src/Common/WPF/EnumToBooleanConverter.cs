/*
 * WPF value converter for bindings; as shown, both Convert and ConvertBack return null for every
 * value, target type and parameter, so a bound property receives null either way.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace BrareTra.Common.WPF
{
    public class EnumToBooleanConverter : IValueConverter
    {
        #region IValueConverter implementation

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}

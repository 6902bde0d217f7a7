/*
 * WPF value converter for bindings; as shown, Convert and ConvertBack both return null whatever
 * value or parameter they get, so the binding target and source receive null.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace BrareTra.Common.WPF
{
    public class EnumToVisibilityConverter : IValueConverter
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

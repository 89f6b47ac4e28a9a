using System;
using System.Globalization;
using System.Windows.Data;

namespace NationalInstruments.Web.ServerConfiguration.Converters
{
    /// <summary>
    /// Tells whether the value equals the parameter; converting back gives the parameter for true,
    /// so a radio button bound through it selects its own value.
    /// </summary>
    internal sealed class EqualityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, true) ? parameter : Binding.DoNothing;
        }
    }
}

/*
 * Maps a bool, or any value convertible to one, onto configurable TrueValue and FalseValue objects
 * and back, and returns itself as a markup extension so XAML can create it inline.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace NationalInstruments.Web.ServerConfiguration.Converters
{
    internal class BooleanConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool boolValue)
            {
                return boolValue == false ? FalseValue : TrueValue;
            }
            else if (value is IConvertible convertible)
            {
                // Other convertibles go through ToBoolean with the binding culture: an int 0 gives
                // FalseValue, 5 gives TrueValue.
                return convertible.ToBoolean(culture) ? TrueValue : FalseValue;
            }
            
            return DependencyProperty.UnsetValue;
        }
        

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Object Equals is used, so only a value equal to a configured one maps back; anything
            // else yields UnsetValue.
            if (Equals(TrueValue, value))
            {
                return true;
            }
            else if (Equals(FalseValue, value))
            {
                return false;
            }

            return DependencyProperty.UnsetValue;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object TrueValue { get; set; }
        public object FalseValue { get; set; }
    }
}

/*
 * Computes a logical OR and reports it as configurable TrueValue and FalseValue objects, which
 * default to the booleans true and false. The single-value form ORs the bound value with the
 * converter parameter, and the multi-value form ORs all bound values. BoolValue normalizes each
 * input, and any input it cannot read turns the result into UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace NationalInstruments.Web.ServerConfiguration.Converters
{
    internal sealed class OrConverter : IValueConverter, IMultiValueConverter
    {
        public OrConverter()
        {
            TrueValue = true;
            FalseValue = false;
        }

        /// <summary>
        /// Returns null when the value is neither a bool nor IConvertible, or when its conversion
        /// throws; the string "True" gives true, while "yes" fails to parse and gives null.
        /// </summary>
        private bool? BoolValue(object value, CultureInfo culture)
        {
            var nullableBoolValue = value as bool?;
            if (nullableBoolValue == null)
            {
                if (value is IConvertible convertible)
                {
                    try
                    {
                        nullableBoolValue = convertible.ToBoolean(culture);
                    }
                    catch (InvalidCastException)
                    {
                        return null;
                    }
                    catch (FormatException)
                    {
                        return null;
                    }
                }
            }
            return nullableBoolValue;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool? first = BoolValue(value, culture);
            bool? other = BoolValue(parameter, culture);

            if (first == null || other == null)
            {
                return DependencyProperty.UnsetValue;
            }

            return !first.Value && !other.Value ? FalseValue : TrueValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool? other = BoolValue(parameter, culture);

            // The bound value can only be recovered when the parameter is false, because then the
            // output equals the value; with a true parameter the output is TrueValue whatever the
            // value was.
            if (other == null || other.Value)
            {
                return DependencyProperty.UnsetValue;
            }

            if (Equals(TrueValue, value))
            {
                return true;
            }
            if (Equals(FalseValue, value))
            {
                return false;
            }
            return DependencyProperty.UnsetValue;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length == 0)
            {
                return DependencyProperty.UnsetValue;
            }

            // Stops at the first true value, so an unreadable value after it is never checked,
            // while one before it makes the whole result UnsetValue.
            foreach (var value in values)
            {
                bool? boolValue = BoolValue(value, culture);
                if (boolValue == null)
                {
                    return DependencyProperty.UnsetValue;
                }

                if (boolValue.Value)
                {
                    return TrueValue;
                }
            }

            return FalseValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }

        public object TrueValue { get; set; }
        public object FalseValue { get; set; }
    }
}

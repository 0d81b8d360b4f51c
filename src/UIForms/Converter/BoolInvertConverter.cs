/*
 * Inverts a Boolean in both binding directions, so a true source shows as false and a false target
 * writes back true.
 */
using System;
using Xamarin.Forms;

namespace WelveRel.UIForms.Converter
{
    public class BoolInvertConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing throws when the value is null or not a Boolean.
            return !(Boolean) value; 
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            return !(Boolean) value;
        }
    }
}

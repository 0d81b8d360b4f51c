/*
 * Appends a newline to a bound string for display, and refuses to convert back.
 */
using System;
using Xamarin.Forms;

namespace WelveRel.UIForms.Converter
{
    public class LineBreakConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value yields just a newline, because concatenating null gives an empty
            // string.
            return (String)value + "\n";
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

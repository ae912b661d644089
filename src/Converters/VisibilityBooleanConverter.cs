/*
 * Turns a boolean binding value into a visibility: true shows the element and false collapses it,
 * so hidden elements take no layout space.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace WordHelper.Swedish.WindowsPhoneClient.Converters
{
	public class VisibilityBooleanConverter : IValueConverter
	{
        public Object Convert(
            Object value,
            Type targetType,
            Object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The value is unboxed straight to Boolean, so a null or non-boolean source throws
            // instead of mapping to a visibility.
            if ((Boolean)value)
            {
	            return Visibility.Visible;
            }

	        return Visibility.Collapsed;
        }

        public Object ConvertBack(
            Object value,
            Type targetType,
            Object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
	}
}

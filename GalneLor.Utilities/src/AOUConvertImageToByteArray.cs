/*
 * Acts as a WPF value converter: Convert hands the bound value through unchanged, while
 * ConvertBack encodes it as a single-frame JPEG and returns the bytes, passing null back as null.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows;

namespace GalneLor.Utilities
{
    public class AOUConvertImageToByteArray : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object result = null;
            if (value != null)
            {
                using (var ms = new System.IO.MemoryStream())
                {
                    var encoder = new JpegBitmapEncoder(); // Or PngBitmapEncoder, or whichever encoder you want
                    // The cast throws InvalidCastException if the bound value is not a
                    // BitmapSource.
                    encoder.Frames.Add(BitmapFrame.Create((BitmapSource)value));
                    encoder.Save(ms);
                    result = ms.ToArray();
                }
            }
            return result;
        }
    }
}

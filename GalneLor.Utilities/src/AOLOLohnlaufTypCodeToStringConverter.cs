/*
 * WPF IValueConverter that maps a Lohnlauf type code to its label by ID. It searches the list
 * built once for each converter instance and returns a single space when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GalneLor.Global;

namespace GalneLor.Utilities
{
    public class AOLOLohnlaufTypCodeToStringConverter : IValueConverter
    {
        // Fields
        private List<AOLOLohnlaufTyp> MListLohnlaufTyp = AOLOLohnlaufTyp.GetListLohnlaufTyp();

        // Methods
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string vBezeichnung = " ";
            try
            {
                if (((value != null) && AALGlobal.IsNumeric(value)) &&
                    (MListLohnlaufTyp.Count > 0))
                {
                    // Unboxing requires a boxed int; other numeric types throw, and the catch
                    // yields the space. Example: 10 gives the COM_LohnlaufTyp_Normal label, and 30
                    // gives the space.
                    int lGLNummer = (int)value;
                    AOLOLohnlaufTyp item = MListLohnlaufTyp.FirstOrDefault(w => w.ID == lGLNummer);
                    if (item != null)
                    {
                        vBezeichnung = item.Bezeichnung;
                    }
                }
                return vBezeichnung;
            }
            catch
            {
                return vBezeichnung;
            }
        }

        /// <summary>
        /// Writing back is not supported and throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

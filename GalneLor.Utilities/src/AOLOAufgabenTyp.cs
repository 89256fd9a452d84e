/*
 * Defines the two task types, IDs 10 and 20 with localized labels, and a WPF value converter that
 * maps a stored task-type code to its label by searching for the matching ID.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
//Helper
using GalneLor.Global;
//Resource
using GalneLor.Resources.Resources;

namespace GalneLor.Utilities
{
    public class AOLOAufgabenTyp
    {
        public AOLOAufgabenTyp()
        {
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        public static List<AOLOAufgabenTyp> GetListAufgabenTyp()
        {
            return new List<AOLOAufgabenTyp>()
            {
                new AOLOAufgabenTyp{ ID=10, Bezeichnung=AOResource.COM_AufgabenTyp_Lohnverarbeitung},
                new AOLOAufgabenTyp{ ID=20, Bezeichnung=AOResource.COM_AufgabenTyp_Allgemein}
            };
        }
    }

    public class AOLOAufgabenTypCodeToStringConverter : IValueConverter
    {
        List<AOLOAufgabenTyp> MListAufgabenTyp = AOLOAufgabenTyp.GetListAufgabenTyp();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            string vBezeichnung = " ";

            try
            {
                // A value that is null, fails AALGlobal.IsNumeric or matches no ID yields a single
                // space; the cultureInfo argument is not used.
                if (value != null && AALGlobal.IsNumeric(value) && MListAufgabenTyp != null && MListAufgabenTyp.Count > 0)
                {
                    int _id = (int)value;
                    // Searched by ID, not by position: value 20 gives index 1 and the Allgemein
                    // label, while 1 or 2 find nothing and stay blank.
                    int index = MListAufgabenTyp.FindIndex(w => w.ID == _id);
                    if (index >= 0)
                    {
                        vBezeichnung = MListAufgabenTyp[index].Bezeichnung;
                    }
                }
                return vBezeichnung;
            }
            catch
            {
                return vBezeichnung;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

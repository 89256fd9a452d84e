/*
 * Lists the residence-permit categories with localized labels and provides a WPF value converter
 * that shows the label for a stored category code. The list order is the display order and is not
 * sorted by ID, since 8 follows 3 and 7 comes last. For that reason the converter searches by ID
 * instead of using the code as a position. Each GetListAufenthaltskategorie call builds new
 * instances, and the converter keeps the list it got when it was constructed.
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
    public class AOLOAufenthaltskategorie
    {
        public AOLOAufenthaltskategorie()
        {
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>Swiss citizens hold no permit, so no category is chosen.</summary>
        public static AOLOAufenthaltskategorie Schweizer => null;

        /// <summary>
        /// IDs run 1 to 11 without gaps but out of order. A new entry needs a unique ID, because
        /// FindIndex in the converter stops at the first match.
        /// </summary>
        public static List<AOLOAufenthaltskategorie> GetListAufenthaltskategorie()
        {
            return new List<AOLOAufenthaltskategorie>()
            {
                new AOLOAufenthaltskategorie{ ID=1, Bezeichnung=AOResource.COM_AufKategorie_Kurzaufenthalter },
                new AOLOAufenthaltskategorie{ ID=2, Bezeichnung=AOResource.COM_AufKategorie_Jahresaufenthalter },
                new AOLOAufenthaltskategorie{ ID=3, Bezeichnung=AOResource.COM_AufKategorie_Niedergelassene },
                new AOLOAufenthaltskategorie{ ID=8, Bezeichnung=AOResource.COM_AufKategorie_AufenthaltsbewilligungMitErwerbstaetigkeit_KatCi },
                new AOLOAufenthaltskategorie{ ID=4, Bezeichnung=AOResource.COM_AufKategorie_Grenzgaenger },
                new AOLOAufenthaltskategorie{ ID=5, Bezeichnung=AOResource.COM_AufKategorie_Asylsuchender },
                new AOLOAufenthaltskategorie{ ID=6, Bezeichnung=AOResource.COM_AufKategorie_Schutzbeduerftiger },
                new AOLOAufenthaltskategorie{ ID=9, Bezeichnung=AOResource.COM_AufKategorie_VorlauufigAufgenommene_KatF },
                new AOLOAufenthaltskategorie{ ID=10, Bezeichnung=AOResource.COM_AufKategorie_MeldeverfahrenKurzfristigeErwerbstaetigkeit_90Tage },
                new AOLOAufenthaltskategorie{ ID=11, Bezeichnung=AOResource.COM_AufKategorie_MeldeverfahrenKurzfristigeErwerbstaetigkeit_120Tage },
                new AOLOAufenthaltskategorie{ ID=7, Bezeichnung=AOResource.COM_AufKategorie_Andere }
            };
        }
    }

    public class AOLOAufenthaltskategorieCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built once per converter instance, so the labels are read from AOResource when the
        /// converter is constructed, not on each Convert call.
        /// </summary>
        List<AOLOAufenthaltskategorie> MListAufenthaltskategorie = AOLOAufenthaltskategorie.GetListAufenthaltskategorie();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            string vBezeichnung = " ";

            try
            {
                // A null value, a value failing AALGlobal.IsNumeric or an empty list skips the
                // lookup and returns the single space.
                if (value != null && AALGlobal.IsNumeric(value) && MListAufenthaltskategorie != null && MListAufenthaltskategorie.Count > 0)
                {
                    int _id = (int)value;
                    // Example: a boxed int 8 finds index 3 and returns the Ci label, while 12
                    // gives -1 and stays blank. The cast above unboxes, so a boxed long or string
                    // throws into the catch.
                    int index = MListAufenthaltskategorie.FindIndex(w => w.ID == _id);
                    if (index >= 0)
                    {
                        vBezeichnung = MListAufenthaltskategorie[index].Bezeichnung;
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

/*
 * Defines the ten civil-status options, IDs 1 to 10 with localized labels where 1 is Unbekannt,
 * and a WPF value converter that shows the label for a stored civil-status code. The converter
 * maps a code to a one-based list position rather than searching by ID. This works because the IDs
 * run 1 to 10 in list order; inserting or reordering entries would shift the labels shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
//Helper
using GalneLor.Global;
//Resource
using GalneLor.Resources.Resources;

namespace GalneLor.Utilities
{
    public class AOLOZivilstand
    {
        public AOLOZivilstand()
        {
        }

        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Creates new instances on every call; the labels are read from AOResource when the list
        /// is built.
        /// </summary>
        public static List<AOLOZivilstand> GetListZivilstand()
        {
            return new List<AOLOZivilstand>()
            {
                new AOLOZivilstand(){ ID=1, Bezeichnung=AOResource.COM_Zivilstand_Unbekannt },
                new AOLOZivilstand(){ ID=2, Bezeichnung=AOResource.COM_Zivilstand_Ledig },
                new AOLOZivilstand(){ ID=3, Bezeichnung=AOResource.COM_Zivilstand_Verheiratet },
                new AOLOZivilstand(){ ID=4, Bezeichnung=AOResource.COM_Zivilstand_Geschieden },
                new AOLOZivilstand(){ ID=5, Bezeichnung=AOResource.COM_Zivilstand_Verwitwet },
                new AOLOZivilstand(){ ID=6, Bezeichnung=AOResource.COM_Zivilstand_Getrennt },
                new AOLOZivilstand(){ ID=7, Bezeichnung=AOResource.COM_Zivilstand_EingetragenePartnerschaft },
                new AOLOZivilstand(){ ID=8, Bezeichnung=AOResource.COM_Zivilstand_GerichtlichAufgeloestePartnerschaft },
                new AOLOZivilstand(){ ID=9, Bezeichnung=AOResource.COM_Zivilstand_DurchTodAufgeloestePartnerschaft },
                new AOLOZivilstand(){ ID=10, Bezeichnung=AOResource.COM_Zivilstand_DurchVerschollenAufgeloestePartnerschaft }
            };
        }
    }

    public class AOLOZivilstandCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// One list per converter instance, built when the converter is constructed.
        /// </summary>
        List<AOLOZivilstand> MListZivilstand = AOLOZivilstand.GetListZivilstand();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            string vBezeichnung = " ";

            try
            {
                if (value != null)
                {
                    //Bei Datengrid als dataobject verscsickt möglich.
                    if (AALGlobal.IsNumeric(value) && MListZivilstand.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListZivilstand.Count)
                    {
                        // The cast unboxes, so it succeeds for a boxed int; a boxed long or double
                        // throws, and the catch returns the blank.
                        int vInt = (int)value;

                        // The range was already checked above to 1 to 10, so 0 or 11 never gets
                        // here. Value 3 reads element 2, the Verheiratet label.
                        AOLOZivilstand? vEintrag = MListZivilstand.ElementAtOrDefault(vInt - 1);

                        if (vEintrag != null)
                        {
                            vBezeichnung = vEintrag.Bezeichnung;
                        }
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

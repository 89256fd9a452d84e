/*
 * Defines the notification settings for payment orders as ID and label pairs, in three groups. IDs
 * 10 and 11 are the Einzel settings, IDs 21 to 23 are the Sammel settings, and ID 30 takes the
 * Vorgaben of the Finanzinstitut. A converter searches these by ID and returns the label, or a
 * single space when no entry matches. The IDs have gaps, so looking a code up by its position
 * would give wrong entries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace GalneLor.Utilities
{
    public class AOLOZahlungsauftragAvisierungssteuerung
    {
        public AOLOZahlungsauftragAvisierungssteuerung()
        {
        }
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Returns a new list per call. IDs 12 to 20 and 24 to 29 have no entry, so codes in those
        /// ranges display as a single space.
        /// </summary>
        public static List<AOLOZahlungsauftragAvisierungssteuerung> GetListZahlungsauftragAvisierungssteuerung()
        {
            return new List<AOLOZahlungsauftragAvisierungssteuerung>()
            {
                new AOLOZahlungsauftragAvisierungssteuerung { ID = 10, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Zahlungsauftrag_Avisierungssteuerung_EinzelKeineAnzeige },
                new AOLOZahlungsauftragAvisierungssteuerung { ID = 11, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Zahlungsauftrag_Avisierungssteuerung_EinzelMitAnzeige },

                new AOLOZahlungsauftragAvisierungssteuerung { ID = 21, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Zahlungsauftrag_Avisierungssteuerung_SammelKeineAnzeige },
                new AOLOZahlungsauftragAvisierungssteuerung { ID = 22, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Zahlungsauftrag_Avisierungssteuerung_SammelOhneDetails },
                new AOLOZahlungsauftragAvisierungssteuerung { ID = 23, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Zahlungsauftrag_Avisierungssteuerung_SammelMitDetails },

                new AOLOZahlungsauftragAvisierungssteuerung { ID = 30, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Zahlungsauftrag_Avisierungssteuerung_VorgabenEinstellungenFinanzinstituts },
            };
        }
    }

    /// <summary>
    /// Maps a numeric notification code to its label by ID search for one-way bindings.
    /// </summary>
    public class AOLOZahlungsauftragAvisierungssteuerungConverter : IValueConverter
    {
        /// <summary>
        /// Built once per converter instance, so the labels keep the resource values they had when
        /// the converter was created.
        /// </summary>
        private List<AOLOZahlungsauftragAvisierungssteuerung> MListZahlungsauftragAvisierungssteuerung = AOLOZahlungsauftragAvisierungssteuerung.GetListZahlungsauftragAvisierungssteuerung();

        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string sResult = " ";
            try
            {
                // This file has no using directive for the global helper class, so it is reached
                // through the enclosing GalneLor namespace as Global.AALGlobal.
                if (value != null && Global.AALGlobal.IsNumeric(value) && MListZahlungsauftragAvisierungssteuerung != null && MListZahlungsauftragAvisierungssteuerung.Count > 0)
                {
                    int id = (int)value;
                    // For example, code 22 is found at index 3 and gives the SammelOhneDetails
                    // label. Code 20 returns -1 and leaves the single space.
                    int iIndex = MListZahlungsauftragAvisierungssteuerung.FindIndex(w => w.ID == id);
                    if (iIndex >= 0)
                    {
                        sResult = MListZahlungsauftragAvisierungssteuerung[iIndex].Bezeichnung;
                    }
                }
                return sResult;
            }
            catch
            {
                // Any exception in the checks or the search yields the single-space default.
                return sResult;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Writing a label back to a code is not supported and throws.
            throw new NotImplementedException();
        }
    }
}

/*
 * Defines the four language choices keyed by the codes DE, FR, IT and EN, a shortcut to the German
 * entry, and a WPF value converter that shows a language's label for its code. Unlike the
 * converters in the other files, this one picks the label with a switch on the code string and
 * reads AOResource on every call. Its list serves only as a non-empty check.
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
    /// <summary>
    /// Language
    /// </summary>
    public class AOLOSprache
    {
        public AOLOSprache()
        {
        }

        public string ID { get; set; }
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Builds a new list on each access and returns its DE entry, so two reads give different
        /// instances.
        /// </summary>
        public static AOLOSprache Deutsch => GetListSprache().Find(f => f.ID == "DE");

        public static List<AOLOSprache> GetListSprache()
        {
            return new List<AOLOSprache>()
            {
                new AOLOSprache(){ ID="DE", Bezeichnung=AOResource.COM_Sprache_Deutsch},
                new AOLOSprache(){ ID="FR", Bezeichnung=AOResource.COM_Sprache_Franzoesisch},
                new AOLOSprache(){ ID="IT", Bezeichnung=AOResource.COM_Sprache_Italienisch},
                new AOLOSprache(){ ID="EN", Bezeichnung=AOResource.COM_Sprache_Englisch}
            };
        }
    }

    public class AOLOSpracheCodeToStringConverter : IValueConverter
    {
        List<AOLOSprache> MListSprache = AOLOSprache.GetListSprache();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            string vBezeichnung = " ";

            try
            {
                // A null value makes value.ToString() throw, and the catch then returns the single
                // space.
                if (!string.IsNullOrEmpty(value.ToString()) && MListSprache.Count > 0)
                {
                    // Matching is exact and case-sensitive: "FR" gives the French label, while
                    // "de" or an unknown code falls to default and keeps the blank.
                    switch (value.ToString())
                    {
                        case "DE":
                            vBezeichnung = AOResource.COM_Sprache_Deutsch;
                            break;
                        case "FR":
                            vBezeichnung = AOResource.COM_Sprache_Franzoesisch;
                            break;
                        case "IT":
                            vBezeichnung = AOResource.COM_Sprache_Italienisch;
                            break;
                        case "EN":
                            vBezeichnung = AOResource.COM_Sprache_Englisch;
                            break;
                        default:
                            break;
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

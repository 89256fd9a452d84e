/*
 * Builds the payroll section of a company report from one AMAMOLOMandantLohn record.
 * GetDatenUnternehmensLohndaten reads the record once from the database. It then hands that
 * record, with pAufDBLesen false, to Stellvertreter.GetDatenStellvertreter and
 * Lohnausweis.GetDatenUnternehmensLohnausweis, so all parts work on the same loaded data.
 * Stellvertreter joins prefix and number fields into display strings. Each method catches and logs
 * its own exceptions through AALGlobalLog, so the caller gets default objects instead of an
 * exception.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GalneLor.Report.Lohn.Unternehmen
{
    public class UnternehmensLohndaten
    {
        public UnternehmensLohndaten()
        {
            Stellvertreter = new Stellvertreter();
            Lohnvereinbarung = string.Empty;
            Lohnausweis = new Lohnausweis();
        }

        // Attribute
        public Stellvertreter Stellvertreter { get; set; }
        public string Lohnvereinbarung { get; set; }
        public Lohnausweis Lohnausweis { get; set; }

        public static UnternehmensLohndaten GetDatenUnternehmensLohndaten(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantLohn pMandantLohn)
        {
            // Returns empty parts (empty Stellvertreter, empty Lohnvereinbarung, empty
            // Lohnausweis) when pMandantLohn is null or no record is found. After an exception it
            // keeps whatever parts were assigned before it.
            UnternehmensLohndaten datenLohndaten = new UnternehmensLohndaten();
            try
            {
                if (pMandantLohn != null)
                {
                    // Datenbankeintrag holen um allen Wert zu erhalten
                    AMAMOLOMandantLohn _mandantLohn = AMADBLOMandantLohn.SelectOne(pContextMandantLohn, pMandantLohn);

                    // The passed object only serves as the key; the full row from SelectOne is
                    // what the later steps read.
                    if (_mandantLohn != null)
                    {
                        // Stellvertreter abfüllen
                        datenLohndaten.Stellvertreter = Stellvertreter.GetDatenStellvertreter(pContextMandantLohn, _mandantLohn, false);

                        // Lohnvereinbarung
                        List<AOLOLohnvereinbarung> listeLohnvereinbarung = AOLOLohnvereinbarung.GetListLohnvereinbarung();
                        // If GetListLohnvereinbarung returns null, Lohnvereinbarung stays an empty
                        // string rather than the resource text.
                        if (listeLohnvereinbarung != null)
                        {
                            // A stored ID above 0 is resolved to the Bezeichnung of the list entry
                            // with that ID; 0 or below shows the localized TXT_Nicht_definiert
                            // text.
                            if (_mandantLohn.AMAMLLohnvereinbarung > 0)
                            {
                                datenLohndaten.Lohnvereinbarung = listeLohnvereinbarung.Find(r => r.ID == _mandantLohn.AMAMLLohnvereinbarung).Bezeichnung;
                            }
                            else
                            {
                                datenLohndaten.Lohnvereinbarung = AOResource.TXT_Nicht_definiert;
                            }
                        }

                        // Lohnausweis abfüllen
                        datenLohndaten.Lohnausweis = Lohnausweis.GetDatenUnternehmensLohnausweis(pContextMandantLohn, _mandantLohn, false);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            return datenLohndaten;
        }
    }

    public class Stellvertreter
    {
        public Stellvertreter()
        {
            Stellvertreteradresse = new StellvertreterAdresse();
            HandelsregisterNr = string.Empty;
            UnternehmensID = string.Empty;
        }

        // Attribute
        public StellvertreterAdresse Stellvertreteradresse { get; set; }
        public string HandelsregisterNr { get; set; }
        public string UnternehmensID { get; set; }

        public static Stellvertreter GetDatenStellvertreter(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMandantLohn pMandantLohn, bool pAufDBLesen = true)
        {
            // Returns a default Stellvertreter with all-empty strings for null input, a missing
            // database row or a caught exception. The result is built in a separate object and
            // assigned only when complete.
            Stellvertreter returnValue = new Stellvertreter();

            AMAMOLOMandantLohn mandantLohn = null;

            try
            {
                if (pMandantLohn != null)
                {
                    // Einzelnes Objekt aus der DB laden
                    if (pAufDBLesen)
                    {
                        mandantLohn = AMADBLOMandantLohn.SelectOne(pContextMandantLohn, pMandantLohn);
                    }
                    // oder das übergebene Objekt verwenden
                    else
                    {
                        mandantLohn = pMandantLohn;
                    }

                    if (mandantLohn != null)
                    {
                        // Daten zuweisen
                        Stellvertreter stellvertreter = new Stellvertreter();
                        stellvertreter.Stellvertreteradresse = StellvertreterAdresse.GetDatenStellvertreterAdresse(pContextMandantLohn, mandantLohn, false);
                        // A number of 0 or below means none and gives an empty string. Otherwise
                        // the prefix goes directly before the number with no separator, e.g.
                        // prefix "ABC" and 42 give "ABC42".
                        if (mandantLohn.AMAMLStvUIDEHRA > 0)
                        {
                            stellvertreter.HandelsregisterNr = mandantLohn.AMAMLStvUIDEHRAPraefix + mandantLohn.AMAMLStvUIDEHRA.ToString();
                        }
                        else
                        {
                            stellvertreter.HandelsregisterNr = string.Empty;
                        }

                        // Same rule for UnternehmensID, using the UIDBFS prefix and number.
                        if (mandantLohn.AMAMLStvUIDBFS > 0)
                        {
                            stellvertreter.UnternehmensID = mandantLohn.AMAMLStvUIDBFSPraefix + mandantLohn.AMAMLStvUIDBFS.ToString();
                        }
                        else
                        {
                            stellvertreter.UnternehmensID = string.Empty;
                        }

                        returnValue = stellvertreter;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return returnValue;
        }
    }
}

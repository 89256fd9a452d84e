/*
 * Resolves a wage type's number and description, either from a preloaded list or, when there is
 * none, from the database. A wage type that cannot be found, a null key and a logged exception all
 * give the default instance with number 0 and an empty description.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GalneLor.Report.Lohn.Lohnart
{
    /// <summary>
    /// Klasse, welche die Eigenschaften einer Lohnart enthält.
    /// </summary>
    public class LohnartEinfach
    {
        #region ---Konstruktoren---
        /// <summary>
        /// Konstruktor
        /// </summary>
        public LohnartEinfach()
        {
            LohnartNr = 0;
            Bezeichnung = string.Empty;
        }
        #endregion

        #region ---Eigenschaften---
        /// <summary>
        /// Lohnart-Nummer
        /// </summary>
        public int LohnartNr { get; set; }

        /// <summary>
        /// Bezeichnung
        /// </summary>
        public string Bezeichnung { get; set; }
        #endregion

        #region ---Methoden---
        /// <summary>
        /// Einlesen der Lohnart.
        /// </summary>
        /// <param name="pContextMandantLohn">Kontext</param>
        /// <param name="pLohnart">Lohnart</param>
        /// <param name="pListLohnart">Liste mit allen Lohnarten</param>
        /// <returns>Ausgabe</returns>
        public static LohnartEinfach GetDatenLohnartEinfach(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohnart pLohnart, List<AMAMOLOLohnart> pListLohnart)
        {
            LohnartEinfach LohnartEinfach = new LohnartEinfach();
            AMAMOLOLohnart AMAMOLOLohnart;

            try
            {
                if (pLohnart != null)
                {
                    // Only a null or empty list leads to a database query, one for each call. A
                    // non-empty list is searched without falling back to the database.
                    if (pListLohnart == null || pListLohnart.Count == 0)
                    {
                        AMAMOLOLohnart = AMADBLOLohnart.SelectOne(pContextMandantLohn, pLohnart);

                        if (AMAMOLOLohnart != null)
                        {
                            // A new instance replaces the default, so only a found row changes the
                            // returned values.
                            LohnartEinfach = new LohnartEinfach { LohnartNr = AMAMOLOLohnart.AMALALohnartNr, Bezeichnung = AMAMOLOLohnart.AMALABezeichnung };
                            AMAMOLOLohnart = null;
                        }
                    }
                    else if (pListLohnart != null)
                    {
                        // The list is matched on both year and wage type number, and the first
                        // match is taken; the same number in another year does not match.
                        AMAMOLOLohnart = pListLohnart.Find(f => f.AMAKJJahr == pLohnart.AMAKJJahr && f.AMALALohnartNr == pLohnart.AMALALohnartNr);

                        if (AMAMOLOLohnart != null)
                        {
                            LohnartEinfach = new LohnartEinfach { LohnartNr = AMAMOLOLohnart.AMALALohnartNr, Bezeichnung = AMAMOLOLohnart.AMALABezeichnung };
                            AMAMOLOLohnart = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged, and the default instance is returned as if nothing was
                // found.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return LohnartEinfach;
        }
        #endregion
    }
}

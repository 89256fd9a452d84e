/*
 * Loads one calendar-year row and exposes its year as text together with its description. The
 * defaults, empty strings, are returned when the context or the key is null, when no row is found,
 * or when an exception is logged.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Diagnostics;

namespace GalneLor.Report.Lohn.Kalenderjahr
{
    /// <summary>
    /// Klasse, welche die Eigenschaften vom Kalenderjahr enthält.
    /// </summary>
    public class Kalenderjahr
    {
        #region ---Konstruktoren---
        /// <summary>
        /// Konstruktor
        /// </summary>
        public Kalenderjahr()
        {
            Jahr = string.Empty;
            Bezeichnung = string.Empty;
        }
        #endregion

        #region ---Eigenschaften---
        /// <summary>
        /// Jahr
        /// </summary>
        public string Jahr { get; set; }

        /// <summary>
        /// Bezeichnung
        /// </summary>
        public string Bezeichnung { get; set; }
        #endregion

        #region ---Methoden---
        /// <summary>
        /// Einlesen vom Kalenderjahr.
        /// </summary>
        /// <param name="pContextMandantLohn">Kontext</param>
        /// <param name="pKalenderjahr">Kalenderjahr</param>
        /// <returns>Ausgabe</returns>
        public static Kalenderjahr GetDatenKalenderjahr(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOKalenderjahr pKalenderjahr)
        {
            Kalenderjahr Kalenderjahr = new Kalenderjahr();
            AMAMOLOKalenderjahr AMAMOLOKalenderjahr;

            try
            {
                if (pContextMandantLohn != null && pKalenderjahr != null)
                {
                    // The passed entity is used as the lookup key for SelectOne.
                    AMAMOLOKalenderjahr = AMADBLOKalenderjahr.SelectOne(pContextMandantLohn, pKalenderjahr);

                    if (AMAMOLOKalenderjahr != null)
                    {
                        // The year is stored as text, for example 2024 becomes "2024".
                        Kalenderjahr.Jahr = AMAMOLOKalenderjahr.AMAKJJahr.ToString();
                        Kalenderjahr.Bezeichnung = AMAMOLOKalenderjahr.AMAKJBezeichnung;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown; the caller receives the empty-string
                // defaults.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return Kalenderjahr;
        }
        #endregion
    }
}

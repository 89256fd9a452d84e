/*
 * Gathers the current client's company address and the booking-voucher data for one print request
 * into a single object, and returns it in a one-element list that a report can bind to. A client
 * database context is opened on the client connection string and passed to CheckDbConnectionOpen
 * before anything loads. The voucher loader then uses that same context. The context is disposed
 * when the using block ends.
 */
using System;
using System.Collections.Generic;
using GalneLor.Datenbank;
using GalneLor.Global;
using System.Diagnostics;
using GalneLor.Model;
using GalneLor.Report.Center.Unternehmen;

namespace GalneLor.Report.Lohn.Auswertungen.Buchungsbeleg
{
    /// <summary>
    /// Buchungsbelegdaten vorbereiten.
    /// </summary>
    public class BuchungsbelegDaten
    {
        #region Konstruktoren

        public BuchungsbelegDaten()
        {
            // Both properties start as new instances, so neither is null even if loading never
            // assigns them.
            this.Unternehmensadresse = new();
            this.Buchungsbeleg = new();
        }

        #endregion

        #region Eigenschaften

        public Unternehmensadresse Unternehmensadresse { get; set; }
        public Lohn.Buchungsbeleg.Buchungsbeleg Buchungsbeleg { get; set; }

        #endregion

        #region Methoden

        /// <summary>
        /// Daten holen.
        /// </summary>
        /// <returns></returns>
        public static List<BuchungsbelegDaten> GetDatenBuchungsbeleg(AALStrukBuchungsbelegDruck pStrukBuchungsbelegDruck)
        {
            // für verbunden Reports.
            // im Report werden Masterseiten generiert
            ListeBuchungsbeleg listeRet = new();

            BuchungsbelegDaten buchungsbelegDaten = new();

            try
            {
                // The using block disposes the context on success and when an exception is caught
                // below.
                using (AOMandantLohnContextCore mandantLohnContext = new(AALGlobal.GLDatenbankMandantConnectionString))
                {

                    AOMandantLohnContextCore.CheckDbConnectionOpen(mandantLohnContext);

                    // Unternehmensadresse
                    buchungsbelegDaten.Unternehmensadresse = Unternehmensadresse.GetDatenUnternehmensAdresse(new AAPMOMandant() { AAPMAMandantID = AALGlobal.GLAktuelleMandantenID }, true);

                    // Buchungsbeleg
                    buchungsbelegDaten.Buchungsbeleg = Lohn.Buchungsbeleg.Buchungsbeleg.GetDatenBuchungsbeleg(mandantLohnContext, pStrukBuchungsbelegDruck);

                    // This is the last step in the try block, so the list holds an entry only if
                    // both loads succeeded.
                    listeRet.Add(buchungsbelegDaten);

                }
            }
            catch (Exception ex)
            {
                // The innermost exception's text is logged and nothing is rethrown, so a failure
                // reaches the caller as an empty list.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return listeRet;
        }

        #endregion

    } // BuchungsbelegDaten
}

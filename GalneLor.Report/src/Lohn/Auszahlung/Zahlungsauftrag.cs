/*
 * Builds the header data of one payment order for a report and attaches its payout lines. The
 * order is loaded again together with its wage payouts and advances; from these it takes name,
 * advice setting, debit account, counts, total and dates. The employee count is the number of
 * distinct employee IDs over both payouts and advances. The payout lines themselves come from
 * Auszahlung.GetDatenAuszahlungen, which queries by the order's ID once more.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;

namespace GalneLor.Report.Lohn.Auszahlung
{
    public class Zahlungsauftrag
    {
        #region Constructor
        /// <summary>
        /// Counts and total start at zero and the list starts empty, so a missing order still
        /// yields a usable object.
        /// </summary>
        public Zahlungsauftrag()
        {
            Auftragsbezeichnung = string.Empty;
            Avisierungssteuerung = string.Empty;
            Belastungskonto = string.Empty;
            AnzahlMitarbeiter = 0;
            AnzahlZahlungen = 0;
            TotalBetrag = 0m;
            VertrauchlichDaten = null;
            Erstellungsdatum = null;
            Uebermittlungsdatum = null;
            Verbuchungsdatum = null;
            ListeAuszahlungen = new List<Auszahlung>();
        }
        #endregion
        #region Properties
        public string? Auftragsbezeichnung { get; set; }
        public string? Avisierungssteuerung { get; set; }
        public string? Belastungskonto { get; set; }
        /// <summary>
        /// Number of distinct employees over wage payouts and advances together, not the number of
        /// payouts.
        /// </summary>
        public int AnzahlMitarbeiter { get; set; }
        /// <summary>
        /// Taken from the stored count on the order, not counted from ListeAuszahlungen.
        /// </summary>
        public int AnzahlZahlungen { get; set; }
        public decimal TotalBetrag { get; set; }
        public bool? VertrauchlichDaten { get; set; }
        public DateTime? Erstellungsdatum { get; set; }
        public DateTime? Uebermittlungsdatum { get; set; }
        public DateTime? Verbuchungsdatum { get; set; }
        public List<Auszahlung> ListeAuszahlungen { get; set; }
        #endregion
        #region Static Methods
        /// <summary>
        /// A null order, or one not found again with its details, gives an object holding only the
        /// constructor defaults. Errors are logged and passed on to the caller.
        /// </summary>
        public static Zahlungsauftrag GetDatenZahlungsauftrag(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOZahlungsAuftrag? pZahlungsauftrag)
        {
            Zahlungsauftrag oZahlungsauftrag = new Zahlungsauftrag();

            try
            {
                if (pZahlungsauftrag != null)
                {
                    // Reloads the order with its payout details; the passed object only serves as
                    // the key.
                    AMAMOLOZahlungsAuftrag? oZahlungauftragInklDetail = AMADBLOZahlungsAuftrag.SelectOneInklusivAuszahlungsDetails(pContextMandantLohn, pZahlungsauftrag);

                    if (oZahlungauftragInklDetail != null)
                    {
                        oZahlungsauftrag.Auftragsbezeichnung = oZahlungauftragInklDetail.AMAZABezeichnung;
                        // The converter turns the stored advice setting into display text for the
                        // current culture; Convert.ToString makes a null result an empty string.
                        oZahlungsauftrag.Avisierungssteuerung = Convert.ToString(new AOLOZahlungsauftragAvisierungssteuerungConverter().Convert(oZahlungauftragInklDetail.AMAZAAvisierungsSteuerung, typeof(string), null, CultureInfo.CurrentCulture));
                        // A missing account ID becomes 0 before the account text is built.
                        oZahlungsauftrag.Belastungskonto = AOUTools.ConcatFinanzInstitutKonto(pContextMandantLohn, new AMAMOLOFinanzInstitutKonto() { AMAFIKID = oZahlungauftragInklDetail.AMAFIKID.GetValueOrDefault() });
                        oZahlungsauftrag.AnzahlZahlungen = oZahlungauftragInklDetail.AMAZAAnzahlZahlungen.GetValueOrDefault();
                        // The total comes from the foreign-currency total and becomes 0 when it is
                        // null.
                        oZahlungsauftrag.TotalBetrag = oZahlungauftragInklDetail.AMAZATotalBetragFW.GetValueOrDefault();
                        oZahlungsauftrag.VertrauchlichDaten = oZahlungauftragInklDetail.AMAZAVertrauchlicheDaten;
                        oZahlungsauftrag.Erstellungsdatum = oZahlungauftragInklDetail.AMAZAErstellungsDatum;
                        oZahlungsauftrag.Uebermittlungsdatum = oZahlungauftragInklDetail.AMAZAUebermittlungsDatum;
                        oZahlungsauftrag.Verbuchungsdatum = oZahlungauftragInklDetail.AMAZAVerbuchungsDatum;

                        // Collects one ID per payout and per advance, duplicates included, to be
                        // counted below.
                        List<int> lMitarbeiterIDList = new List<int>();

                        if (oZahlungauftragInklDetail.ListLohndatenMitarbeiterAuszahlung != null)
                        {
                           foreach (AMAMOLOLohndatenMitarbeiterAuszahlung oItem in oZahlungauftragInklDetail.ListLohndatenMitarbeiterAuszahlung)
                           {
                                lMitarbeiterIDList.Add(oItem.AMAMIMitarbeiterID);
                           }
                        }

                        if (oZahlungauftragInklDetail.ListMitarbeiterVorschuss != null)
                        {
                            foreach (AMAMOLOMitarbeiterVorschuss oItem in oZahlungauftragInklDetail.ListMitarbeiterVorschuss)
                            {
                                lMitarbeiterIDList.Add(oItem.AMAMIMitarbeiterID);
                            }
                        }

                        // Grouping by the ID itself leaves one group per distinct employee; e.g.
                        // IDs 5, 7, 5 give two groups, so AnzahlMitarbeiter is 2.
                        IEnumerable<IGrouping<int, int>> colQuery = lMitarbeiterIDList.GroupBy(g => g);

                        oZahlungsauftrag.AnzahlMitarbeiter = colQuery.Count();
                        // The payout lines are fetched only when the detailed order was found;
                        // otherwise the list stays empty.
                        oZahlungsauftrag.ListeAuszahlungen = Auszahlung.GetDatenAuszahlungen(pContextMandantLohn, pZahlungsauftrag);
                    }
                }
            }
            catch (Exception oError)
            {
                AALGlobalLog.Write(TraceLevel.Error, oError.GetBaseException().ToString());
                throw;
            }

            return oZahlungsauftrag;
        }
        #endregion
    }
}

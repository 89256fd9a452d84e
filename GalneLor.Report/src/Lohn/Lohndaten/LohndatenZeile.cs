/*
 * Turns an employee's stored wage-type entries into report lines. Each entry becomes a
 * LohndatenZeile with number, name, base quantity, rate, amount and memo text. Flags and detail
 * lists are added depending on the entry's wage-type kind and calculation kind: a total-line flag,
 * a "%" marker, child details from LohndatenZeileKind, advance details, and withholding-tax detail
 * by monthly or yearly model. Lines are kept only when they are total lines or carry a nonzero
 * amount. Errors are logged, and the lines collected so far are returned.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Report.Lohn.Lohndaten
{
    public class LohndatenZeile
    {
        #region Methods
        /// <summary>
        /// pLohndatenkopf is only passed on to the QST detail builders. pLohndatenMitarbeiter
        /// drives both the entry load and the QST record lookup.
        /// </summary>
        public static List<LohndatenZeile> GetDatenListLohndatenZeile(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenkopf, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            // Returned as is, so callers get an empty list rather than null when the employee is
            // null, has no entries, or loading fails.
            List<LohndatenZeile> listLohndatenZeile = new List<LohndatenZeile>();

            try
            {
                if (pLohndatenMitarbeiter != null)
                {
                    // Lines follow the order returned by the load; nothing is sorted here.
                    List<AMAMOLOLohndatenLA> listLohndatenLA = new List<AMAMOLOLohndatenLA>(AMADBLOLohndatenLA.SelectAll(pContextMandantLohn, pLohndatenMitarbeiter, true, true, true));

                    // Gehe über alle Lohndaten des Mitarbeiters
                    foreach (AMAMOLOLohndatenLA LohndatenLA in listLohndatenLA)
                    {
                        LohndatenZeile lohndatenZeile = new LohndatenZeile();
                        // The number is copied even when the wage type itself is missing, so such
                        // lines carry a number but an empty name.
                        lohndatenZeile.LohnartNr = LohndatenLA.AMALALohnartNr;

                        // Fallabfrage ist Lohnart vorhanden ?
                        if (LohndatenLA.Lohnart != null)
                        {
                            lohndatenZeile.Bezeichnung = LohndatenLA.Lohnart.AMALABezeichnung;

                            // Fallabfrage Prozentzeile ausweisen
                            if (LohndatenLA.Lohnart.AMALALohnartTyp ==  (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Hilfszeilen
                                && LohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Totale)
                            {
                                // Total lines are Hilfszeilen with calculation kind Totale. The
                                // flag later lets them into the result even with a zero or missing
                                // amount.
                                lohndatenZeile.IstEineTotalzeile = true;
                            }

                            // Fallabfrage handelt es sich um eine Lohnart die einen Prozentualen Ansatz hat ?
                            bool istProzentualerAnsatz =
                                (LohndatenLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege
                                    && LohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST)
                                || (LohndatenLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege
                                    && LohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Prozent)
                                || (LohndatenLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege
                                    && LohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Prozent)
                                || (LohndatenLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege
                                    && LohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.IndividuellOhneVerknuepfung
                                    && LohndatenLA.Lohnart.AMALABerechnungsIndividuellSubTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechnungsIndividuellSubTyp.InProzent)
                                || (LohndatenLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen
                                    && LohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Prozent)
                                || (LohndatenLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege
                                    && LohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Prozent)
                                || (LohndatenLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen
                                    && LohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutomatischHilfslohnart
                                    && LohndatenLA.Lohnart.AMALABerechnungsAutomatischSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutomatischSubTyp.ZuschlaegeStundenlohn);

                            // The condition above lists the percentage cases. For Abzuege these
                            // are the calculation kinds AutoGenVersicherungQST, Prozent, or
                            // IndividuellOhneVerknuepfung with subtype InProzent. For
                            // SonstigeZulagen they are Prozent, or AutomatischHilfslohnart with
                            // subtype ZuschlaegeStundenlohn. The marker is only set when a rate is
                            // stored; a percentage case with a null rate keeps Prozent empty.
                            if (istProzentualerAnsatz && LohndatenLA.AMALLAnsatz != null)
                            {
                                lohndatenZeile.Prozent = "%";
                            }

                            // Fallabfrage Sind Kinderzulagen vorhanden ?
                            if (LohndatenLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen
                                && LohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FAKZulage)
                            {
                                // Child details are loaded only for SonstigeZulagen lines with
                                // calculation kind FAKZulage, and only when the wage type's
                                // child-detail flag is true. Otherwise the list stays null.
                                if (LohndatenLA.Lohnart.AMALAFAKMitKindDetail == true) // Detail der Kinderzulage muss ausgewiesen werden
                                {
                                    lohndatenZeile.ListeLohndatenZeileKinderDetail = LohndatenZeileKind.GetDatenListLohndatenZeileKind(pContextMandantLohn, LohndatenLA);
                                }
                            }

                            // Fallabfrage Ergänze Datenliste wenn es sich um einen Vorschuss handelt
                            if (LohndatenLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege
                                && LohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Vorschuss)
                            {
                                // Advance details are attached only to Abzuege lines with
                                // calculation kind Vorschuss; all other lines leave this list
                                // null.
                                lohndatenZeile.ListeLohndatenZeileVorschussDetail = LohndatenZeileVorschuss.GetDatenListLohndatenZeileVorschuss(pContextMandantLohn, LohndatenLA);
                            }

                            // Fallabfrage Ergänze Datenliste wenn es sich um einen QST-Abzug handelt
                            if (AALGlobal.GLMandantLohn.AMAMLQSTDetailAusgabeAktiv == true
                                && LohndatenLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege
                                && LohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST
                                && LohndatenLA.Lohnart.AMALABerechnungsAutoGenSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.QST)
                            {
                                // Lade QST-Einstellungen
                                AMAMOLOLohndatenQST lohndatenQST = AMADBLOLohndatenQST.SelectOneNormalOderNachzahlung(pContextMandantLohn, pLohndatenMitarbeiter);

                                // QST detail needs four things: the global client setting
                                // AMAMLQSTDetailAusgabeAktiv, an Abzuege line of kind
                                // AutoGenVersicherungQST with subtype QST, and a QST record for
                                // the employee. The record is looked up again for every qualifying
                                // line. If anything is missing, both QST lists stay null.
                                if (lohndatenQST != null)
                                {
                                    // Fallabfrage QST nach Mtl. QST-Modell ausgeben
                                    if (lohndatenQST.AMALAQSTBerechnungsModellTyp == (int)ASYMOKantone.AMAMOEnumQSTBerechnungsModellTyp.Monatsmodell)
                                    {
                                        // Monthly model: only the monthly detail list is filled.
                                        lohndatenZeile.ListeLohndatenZeileQSTAbzugDetailMonatsmodell = LohndatenZeileQSTAbzugDetailMonatsmodell.GetDatenListLohndatenZeileQSTAbzugDetailMonatsmodell(pContextMandantLohn, pLohndatenkopf, pLohndatenMitarbeiter, LohndatenLA);
                                    }
                                    // Fallabfrage QST nach Jahres-QST-Modell ausgeben
                                    else if (lohndatenQST.AMALAQSTBerechnungsModellTyp == (int)ASYMOKantone.AMAMOEnumQSTBerechnungsModellTyp.Jahresmodell)
                                    {
                                        // Yearly model: only the yearly list is filled. Any other
                                        // model value leaves both lists null.
                                        lohndatenZeile.ListeLohndatenZeileQSTAbzugDetailJahresmodell = LohndatenZeileQSTAbzugDetailJahresmodell.GetDatenListLohndatenZeileQSTAbzugDetailJahresmodell(pContextMandantLohn, pLohndatenkopf, pLohndatenMitarbeiter, LohndatenLA);
                                    }
                                }
                            }
                        }

                        // These values are copied for every entry, also when the wage type could
                        // not be loaded.
                        lohndatenZeile.Menge_Basis = LohndatenLA.AMALLMengeBasis;
                        lohndatenZeile.Ansatz = LohndatenLA.AMALLAnsatz;
                        lohndatenZeile.Betrag = LohndatenLA.AMALLBetrag;
                        lohndatenZeile.ZusatztextZuLohnart = LohndatenLA.AMALLMemoText;

                        // Fallabfrage ist es eine Totalzeile
                        if(lohndatenZeile.IstEineTotalzeile)
                        {
                            // Total lines are kept regardless of their amount.
                            listLohndatenZeile.Add(lohndatenZeile);
                        }
                        // Fallabfrage der Betrag muss ungleich null sein -> damit werden automatische Zulagen ausgeschlossen
                        else if (!(lohndatenZeile.Betrag == null || lohndatenZeile.Betrag == 0))
                        {
                            // Other lines are dropped when the amount is null or 0. Example: a
                            // line with amount 0 and no total flag is skipped, together with any
                            // detail lists already loaded for it, while an amount of -12.50 is
                            // kept.
                            listLohndatenZeile.Add(lohndatenZeile);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the base exception is logged. Lines added before the failure are returned;
                // the line in progress is lost.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return listLohndatenZeile;
        }
        #endregion Methods

        #region Eigenschaften
        /// <summary>
        /// Lohnartnr des Lohnsatzes
        /// </summary>
        public int LohnartNr { get; set; }
        /// <summary>
        /// Bezeichnung der LA
        /// </summary>
        public string Bezeichnung { get; set; } = string.Empty;
        /// <summary>
        /// Menge Basis für die Berechnung
        /// </summary>
        public decimal? Menge_Basis { get; set; }
        /// <summary>
        /// Ansatz in % Berechnung
        /// </summary>
        public decimal? Ansatz { get; set; }
        /// <summary>
        /// Steuerung des Prozentwertes, nur für Textausgabe
        /// </summary>
        public string Prozent { get; set; } = string.Empty;
        /// <summary>
        /// Betrag der Lohnart
        /// </summary>
        public decimal? Betrag { get; set; }
        /// <summary>
        /// Automatisch erstellter Zusatztext zu Lohnart
        /// </summary>
        public string ZusatztextZuLohnart { get; set; } = string.Empty;
        /// <summary>
        /// Gibt an, ob es sich um eine Totalzeile handelt
        /// </summary>
        public bool IstEineTotalzeile { get; set; }
        /// <summary>
        /// Kinderdetail zur Zeile
        /// </summary>
        public List<LohndatenZeileKind>? ListeLohndatenZeileKinderDetail { get; set; }
        /// <summary>
        /// Vorschußdetail zur Zeile
        /// </summary>
        public List<LohndatenZeileVorschuss>? ListeLohndatenZeileVorschussDetail { get; set; }
        /// <summary>
        /// Quellensteuerdetail zur Zeile nach Monatsmodell
        /// </summary>
        public List<LohndatenZeileQSTAbzugDetailMonatsmodell>? ListeLohndatenZeileQSTAbzugDetailMonatsmodell { get; set; }
        /// <summary>
        /// Quellensteuerdetail zur Zeile nach Jahresmodell
        /// </summary>
        public List<LohndatenZeileQSTAbzugDetailJahresmodell>? ListeLohndatenZeileQSTAbzugDetailJahresmodell { get; set; }
        #endregion Eigenschaften
    }
}

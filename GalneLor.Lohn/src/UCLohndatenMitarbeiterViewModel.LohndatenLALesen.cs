/*
 * Loads the wage-type lines of one payroll run for the current employee, turns each into a grid
 * row, and copies rows back into a plain list of wage-type lines. LohndatenLALesen queries by the
 * header's year, period and run number plus AktuelleMitarbeiterID, drops some zero-amount rows,
 * sets each row's detail type, memo icon and manual-entry flag, and fills ListMitarbeiterLA. It
 * then rebuilds ListMitarbeiterLAALT as a separate copy of those rows with cloned line data.
 * MoveLohndatenLA goes the other way, collecting the LohndatenLA of each row. Both methods log
 * exceptions instead of throwing them.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn
{
    public partial class UCLohndatenMitarbeiterViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region Methods

        // Move Lohndaten
        private ObservableCollection<AMAMOLOLohndatenLA> MoveLohndatenLA(ObservableCollection<AALStrukLohndatenZeile> pListStrukLohndatenZeile)
        {
            // The result is created before the try, so a null or empty input, or an exception
            // partway through, still returns a collection: empty in the first two cases, and
            // holding the lines added so far in the last.
            ObservableCollection<AMAMOLOLohndatenLA> rListLohndatenLA = new ObservableCollection<AMAMOLOLohndatenLA>();
            try
            {
                if (pListStrukLohndatenZeile != null)
                {
                    if (pListStrukLohndatenZeile.Count > 0)
                    {
                        foreach (AALStrukLohndatenZeile lStrukZeile in pListStrukLohndatenZeile)
                        {
                            rListLohndatenLA.Add(lStrukZeile.LohndatenLA);
                        }
                    }
                }
            }
            catch (Exception lEx)
            {
                AALGlobalLog.Write(TraceLevel.Error, lEx.GetBaseException().ToString());
            }
            // Row order is kept: the returned list holds the lines in the same order as the input
            // rows.
            return rListLohndatenLA;
        }

        // Lohndaten aus Datenbank lesen
        private void LohndatenLALesen(AOMandantLohnContextCore pContextMandantLohn,
                                      AMAMOLOLohndatenKopf pLohndatenKopf)
        {

            // Reset for every line, so the decision to leave out one line never carries over to
            // the next.
            bool LNichtHinzufügen = false;
            try
            {
                // Cleared on each load and set again only if at least one loaded line qualifies
                // for manual entry, so the column hides when no line needs it.
                VisibilityColumnManuelleEingabe = false;
                if (pLohndatenKopf != null)
                {
                    // The collection is reused and cleared rather than replaced when it already
                    // exists.
                    if (ListMitarbeiterLA == null)
                        ListMitarbeiterLA = new ObservableCollection<AALStrukLohndatenZeile>();
                    else
                        ListMitarbeiterLA.Clear();


                    // All four key fields come from the header except the employee, which comes
                    // from AktuelleMitarbeiterID, so the current employee must be set before this
                    // is called.
                    List<AMAMOLOLohndatenLA> ListLohndatenLAAktuell = new List<AMAMOLOLohndatenLA>(AMADBLOLohndatenLA.SelectAll(pContextMandantLohn, new AMAMOLOLohndatenMitarbeiter()
                    {
                        AMAKJJahr = pLohndatenKopf.AMAKJJahr,
                        AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID,
                        AMALKLaufNr = pLohndatenKopf.AMALKLaufNr,
                        AMAMIMitarbeiterID = AktuelleMitarbeiterID
                    }, true, false, false));
                    if (ListLohndatenLAAktuell != null)
                    {
                        foreach (AMAMOLOLohndatenLA lLohndatenLA in ListLohndatenLAAktuell)
                        {
                            AALStrukLohndatenZeile lListMitarbeiterLA = new AALStrukLohndatenZeile();
                            lListMitarbeiterLA.LohndatenLA = lLohndatenLA;
                            // Each database line gets a new row object, and the row starts as one
                            // to be shown.
                            LNichtHinzufügen = false;
                           // wenn der Betrag NULL ist diese BVG Zeile löschen
                            if (lLohndatenLA.AMALLBetrag == 0 || !lLohndatenLA.AMALLBetrag.HasValue)
                            {
                                // Only lines with a zero or missing amount reach this check. A
                                // line is left out when its wage type has LohnartTyp 20 and
                                // BerechnungsTyp 6, unless one of the two exceptions below
                                // applies.
                                if (lLohndatenLA.Lohnart.AMALALohnartTyp == 20 && lLohndatenLA.Lohnart.AMALABerechnungsTyp == 6)
                                {
                                    LNichtHinzufügen = true;
                                    // First exception: AutoGenSubTyp 7 with BVGBeitragsArt 1 keeps
                                    // the line even at amount zero.
                                    if (lLohndatenLA.Lohnart.AMALABerechnungsAutoGenSubTyp == 7 && lLohndatenLA.Lohnart.AMALABVGBeitragsArt == 1)
                                        LNichtHinzufügen = false;


                                    // Second exception: AutoGenSubTyp 5 or 6 with BVGBeitragsArt 3
                                    // also keeps the line. With AutoGenSubTyp 6 and BVGBeitragsArt
                                    // 2, for example, the line stays excluded.
                                    if (lLohndatenLA.Lohnart.AMALABerechnungsAutoGenSubTyp == 6 || lLohndatenLA.Lohnart.AMALABerechnungsAutoGenSubTyp == 5)
                                    {
                                        if (lLohndatenLA.Lohnart.AMALABVGBeitragsArt == 3)
                                            LNichtHinzufügen = false;
                                    }
                                }
                            }
                            // Kinderzulagen beim Restanspruch separat ausweisen
                            if (lLohndatenLA.Lohnart.AMALABerechnungsTyp == 5)
                            {
                                // The detail type is set only when the flag is exactly true, and
                                // otherwise keeps its default.
                                if (lLohndatenLA.Lohnart.AMALAFAKMitKindDetail == true)
                                    lListMitarbeiterLA.DetailTyp = (int)AMAMOLohndatenLADetail.AMAMOEnumLohndatenLADetailTyp.Kind;
                            }
                            // Arbeitgeberbeitragsabzug bei BU beim aktiven Teil anzeigen
                            if (lLohndatenLA.Lohnart.AMALABerechnungsTyp == 8)
                                lListMitarbeiterLA.DetailTyp = (int)AMAMOLohndatenLADetail.AMAMOEnumLohndatenLADetailTyp.Vorschuss;
                            // AVS Bonus bei Lohnperioden dazumelden
                            if (lLohndatenLA.Lohnart.AMALALohnartTyp == 20 && lLohndatenLA.Lohnart.AMALABerechnungsTyp == 13)
                                lListMitarbeiterLA.DetailTyp = (int)AMAMOLohndatenLADetail.AMAMOEnumLohndatenLADetailTyp.QSTKorrektur;
                            // QST separat ausweisen
                            if (lLohndatenLA.Lohnart.AMALALohnartTyp == 20 && lLohndatenLA.Lohnart.AMALABerechnungsTyp == 6 && lLohndatenLA.Lohnart.AMALABerechnungsAutoGenSubTyp == 8)
                            {
                                // BerechnungsTyp values 5, 8, 13 and 6 are distinct, so at most
                                // one of these DetailTyp assignments applies to a line. This one
                                // is the default, and it is replaced below only when the looked-up
                                // record reports model type 20.
                                lListMitarbeiterLA.DetailTyp = (int)AMAMOLohndatenLADetail.AMAMOEnumLohndatenLADetailTyp.QSTAbzugMonatsmodell;
                                // This lookup uses the same key as the line query and runs again
                                // for every line that meets the condition.
                                AMAMOLOLohndatenQST lQST = AMADBLOLohndatenQST.SelectOneNormalOderNachzahlung(pContextMandantLohn, new AMAMOLOLohndatenMitarbeiter()
                                {
                                    AMAKJJahr = pLohndatenKopf.AMAKJJahr,
                                    AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID,
                                    AMALKLaufNr = pLohndatenKopf.AMALKLaufNr,
                                    AMAMIMitarbeiterID = AktuelleMitarbeiterID
                                });
                                // If no record is found, the monthly-model detail type set above
                                // stays in place.
                                if (lQST != null)
                                {
                                    if (lQST.AMALAQSTBerechnungsModellTyp == 20)
                                        lListMitarbeiterLA.DetailTyp = (int)AMAMOLohndatenLADetail.AMAMOEnumLohndatenLADetailTyp.QSTAbzugJahresmodell;
                                }
                            }
                            // Memo fields are reset first, so lines of LohnartTyp 40 end with no
                            // icon, a collapsed icon and an empty tooltip.
                            lListMitarbeiterLA.BildText = null;
                            lListMitarbeiterLA.BildTextVisibility = Visibility.Collapsed;
                            lListMitarbeiterLA.BildTextTooltip = string.Empty;
                            if (lLohndatenLA.Lohnart.AMALALohnartTyp != 40)
                            {
                                if (string.IsNullOrEmpty(lLohndatenLA.AMALLMemoText))
                                {
                                    lListMitarbeiterLA.BildText = AOUImgResources.ImgTextNeu;
                                    // In read-only mode the "new text" icon is hidden, but an
                                    // existing memo's edit icon below is always visible.
                                    if (NurAnzeigenOderNichtMutierbar)
                                        lListMitarbeiterLA.BildTextVisibility = Visibility.Collapsed;
                                    else
                                        lListMitarbeiterLA.BildTextVisibility = Visibility.Visible;
                                    lListMitarbeiterLA.BildTextTooltip = AOResource.TXT_Lohnzeile_Text_neu;
                                }
                                else
                                {
                                    lListMitarbeiterLA.BildText = AOUImgResources.ImgReportAendern;
                                    lListMitarbeiterLA.BildTextVisibility = Visibility.Visible;
                                    lListMitarbeiterLA.BildTextTooltip = AOResource.TXT_Lohnzeile_Text_aendern;
                                }
                            }
                            // Provisionslohnarten hätten eine manuelle Eingabe, wenn produktive Lohnart
                            if (lLohndatenLA.Lohnart.AMALALohnartTyp == 10 &&
                               lLohndatenLA.Lohnart.AMALABerechnungsTyp == 4 &&
                               lLohndatenLA.Lohnart.AMALABerechnungsAutomatischSubTyp == 3)
                            {
                                // A single qualifying line makes the whole column visible.
                                lListMitarbeiterLA.ShowManuelleEinagbe = System.Windows.Visibility.Visible;
                                VisibilityColumnManuelleEingabe = true;
                            }
                            // Lines left out still went through the detail-type and icon steps
                            // above, but they are never added to the list.
                            if (!LNichtHinzufügen)
                            {
                                ListMitarbeiterLA.Add(lListMitarbeiterLA);


                            }


                        }
                    }
                    // The copy is rebuilt only after ListMitarbeiterLA has been fully filled, so
                    // both lists hold the same rows in the same order. If an exception occurs
                    // earlier, the copy is not refreshed.
                    ListMitarbeiterLAALT.Clear();
                    foreach (AALStrukLohndatenZeile lAALStrukLohndatenZeile in ListMitarbeiterLA)
                    {
                        AALStrukLohndatenZeile lAALStrukLohndatenZeileALT = new AALStrukLohndatenZeile();
                        lAALStrukLohndatenZeileALT.BildText = lAALStrukLohndatenZeile.BildText;
                        lAALStrukLohndatenZeileALT.BildTextVisibility = lAALStrukLohndatenZeile.BildTextVisibility;
                        lAALStrukLohndatenZeileALT.BildTextTooltip = lAALStrukLohndatenZeile.BildTextTooltip;
                        lAALStrukLohndatenZeileALT.ShowManuelleEinagbe = lAALStrukLohndatenZeile.ShowManuelleEinagbe;
                        // The line data is deep-cloned, so later edits to the current rows' line
                        // objects do not change this copy. The other fields are copied as values.
                        lAALStrukLohndatenZeileALT.LohndatenLA = lAALStrukLohndatenZeile.LohndatenLA.DeepClone<AMAMOLOLohndatenLA>();
                        lAALStrukLohndatenZeileALT.DetailTyp= lAALStrukLohndatenZeile.DetailTyp;
                        ListMitarbeiterLAALT.Add(lAALStrukLohndatenZeileALT);
                    }
                }


            }
            catch (Exception lex)
            {

                // Errors are logged and not rethrown, so the caller cannot tell a failed load from
                // a successful one, and ListMitarbeiterLA may be only partly filled.
                AALGlobalLog.Write(TraceLevel.Error, lex.GetBaseException().ToString());
            }
        }
        #endregion
    }
}

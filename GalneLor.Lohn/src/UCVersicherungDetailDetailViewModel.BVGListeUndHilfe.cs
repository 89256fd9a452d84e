/*
 * Builds and maintains the rows of the two BVG grids, one for men and one for women, from
 * AMAMOLOVersicherungDetailBVG records, and opens the help popups for the question-mark buttons on
 * the insurance detail screen. AddVersicherungDetailDetailBVGInListe creates a new
 * AALStrukVersicherungBVGKoordinierterLohn row and appends it to ListBVGMaenner or ListBVGFrauen.
 * SetVersicherungDetailDetailBVGInListe rewrites the currently selected row, AktuellerBVGMann or
 * AktuelleBVGFrau, in place. Both methods compute the total percentage and the employee share the
 * same way, using BVGAnteilANVomTotal and SetAnteilArbeitnehmende. Both set MDataChanged only when
 * StartVersicherungNeuModus is on. The help handlers all follow one pattern: close the popup,
 * anchor it to the clicked element, fill AALStrukHelp, then reopen it. The validation helpers keep
 * ValidProperties and the summary flag AllPropertiesValid in step.
 */
using GalneLor.Utilities.AOMessage;
using System.Windows;

#region Using Directives

using GalneLor.Utilities;
using GalneLor.Model;
using GalneLor.Global;
using GalneLor.Report;
using CommunityToolkit.Mvvm.Messaging;
using System.Diagnostics;
using System;

#endregion Using Directives


namespace GalneLor.Lohn
{
    public partial class UCVersicherungDetailDetailViewModel : CommunityToolkit.Mvvm.ComponentModel.ObservableRecipient, IAOCleanup, System.ComponentModel.IDataErrorInfo
    {
        #region Public Methoden

        /// <summary>
        /// Fügt dem AktuellenVersicherungDetail der Liste AktuellerVersicherung.ListeVersicherungDetail,
        /// nach der Eingabe / Bearbeitung der Felder der Versicherungsdetail in den Detail BVGen hinzu.
        /// </summary>
        /// <param name="pVersicherungDetailBVG">AMAMOLOVersicherungDetailBVG, Aktuelles Objekt Versicherung</param>
        public void AddVersicherungDetailDetailBVGInListe(AMAMOLOVersicherungDetailBVG pVersicherungDetailBVG)
        {
            // Any exception is written to AALGlobalLog and swallowed, so the caller gets no
            // signal. If the failure comes after the Add call, the row may already be in the list.
            try
            {
                // A null record does nothing: no row is added, no message is sent and MDataChanged
                // is not touched.
                if (pVersicherungDetailBVG != null)
                {
                    //Die Versicherungsdetail BVG ist als Control eine Struktur mit zusätzlichen Feldern.
                    //Es wird eine Versiichrungsdetail BVG Struktur angelegt der Versicherungsdetail BVG
                    //zugewiesen und anschliessen in die Liste der Männer oder Frauen hinzugefügt.
                    AALStrukVersicherungBVGKoordinierterLohn AALStrukVersicherungBVGKoordinierterLohn = new AALStrukVersicherungBVGKoordinierterLohn();
                    // The age range is shown as the two bounds joined by a hyphen, e.g. 25 and 34
                    // become "25-34".
                    AALStrukVersicherungBVGKoordinierterLohn.AlterVonBis = pVersicherungDetailBVG.AMAVDBVGAlterVon.ToString() + "-" + pVersicherungDetailBVG.AMAVDBVGAlterBis.ToString();
                    AALStrukVersicherungBVGKoordinierterLohn.Beitragsart = pVersicherungDetailBVG.AMAVDBVGBeitragsart;
                    AALStrukVersicherungBVGKoordinierterLohn.FixerBetrag = pVersicherungDetailBVG.AMAVDBVGFixerBetrag;
                    AALStrukVersicherungBVGKoordinierterLohn.SparenInProzent = pVersicherungDetailBVG.AMAVDBVGSparen;
                    AALStrukVersicherungBVGKoordinierterLohn.RisikoInProzent = pVersicherungDetailBVG.AMAVDBVGRisiko;
                    AALStrukVersicherungBVGKoordinierterLohn.VerwaltungskostenInProzent = pVersicherungDetailBVG.AMAVDBVGVerwaltungskosten;
                    AALStrukVersicherungBVGKoordinierterLohn.SicherheitsfondsInProzent = pVersicherungDetailBVG.AMAVDBVGSicherheitsfonds;
                    // With Sparen 7, Risiko 1.5, Verwaltungskosten 0.3 and Sicherheitsfonds 0.2
                    // the total is 9.0. If these parts are nullable, one null part makes the whole
                    // total null through lifted addition.
                    AALStrukVersicherungBVGKoordinierterLohn.TotalInProzent = AALStrukVersicherungBVGKoordinierterLohn.SparenInProzent + AALStrukVersicherungBVGKoordinierterLohn.RisikoInProzent + AALStrukVersicherungBVGKoordinierterLohn.VerwaltungskostenInProzent + AALStrukVersicherungBVGKoordinierterLohn.SicherheitsfondsInProzent;
                    // Beitragsart 1 derives the employee share from the total percentage, and
                    // Beitragsart 2 derives it from the fixed amount. For any other value
                    // AnteilArbeitnehmende is not assigned here.
                    if (AALStrukVersicherungBVGKoordinierterLohn.Beitragsart == 1)
                    {
                        // The share starts as null so that a null or zero total leaves it null
                        // rather than 0.
                        double? mDblAnteilArbeitnehmende = null;
                        // Example: a total of 9.0 with BVGAnteilANVomTotal of 50 gives 9.0 / 100 *
                        // 50 = 4.5, which AOUTools.TruncateToDecimalPlace receives with 4 places.
                        if (AALStrukVersicherungBVGKoordinierterLohn.TotalInProzent != null && AALStrukVersicherungBVGKoordinierterLohn.TotalInProzent != 0)
                            mDblAnteilArbeitnehmende = AOUTools.TruncateToDecimalPlace((double)AALStrukVersicherungBVGKoordinierterLohn.TotalInProzent / 100d * BVGAnteilANVomTotal, 4);
                        AALStrukVersicherungBVGKoordinierterLohn.AnteilArbeitnehmende = mDblAnteilArbeitnehmende;
                    }
                    else if (AALStrukVersicherungBVGKoordinierterLohn.Beitragsart == 2)
                    {
                        // Unlike the percentage case, this nullable decimal ends up as 0 rather
                        // than null when there is no positive amount, because of the conversion on
                        // the assignment below.
                        decimal? mDecAnteilArbeitnehmende = null;
                        // Example: a fixed amount of 200 with BVGAnteilANVomTotal of 50 gives 200
                        // / 100 * 50 = 100, which is then passed to AOUTools.Rundung.
                        if (AALStrukVersicherungBVGKoordinierterLohn.FixerBetrag != null && AALStrukVersicherungBVGKoordinierterLohn.FixerBetrag > 0)
                            mDecAnteilArbeitnehmende = AOUTools.Rundung((decimal)AALStrukVersicherungBVGKoordinierterLohn.FixerBetrag / 100M * BVGAnteilANVomTotal);
                        AALStrukVersicherungBVGKoordinierterLohn.AnteilArbeitnehmende = Convert.ToDouble(mDecAnteilArbeitnehmende);
                    }
                    // The display text is built only after Beitragsart and AnteilArbeitnehmende
                    // are final, because SetAnteilArbeitnehmende reads both.
                    AALStrukVersicherungBVGKoordinierterLohn.AnteilArbeitnehmendeText = SetAnteilArbeitnehmende(AALStrukVersicherungBVGKoordinierterLohn.Beitragsart, AALStrukVersicherungBVGKoordinierterLohn.AnteilArbeitnehmende);
                    // The row keeps a reference to its source record, so
                    // SetVersicherungDetailDetailBVGInListe can later refresh the row from it.
                    AALStrukVersicherungBVGKoordinierterLohn.VersicherungDetailBVG = pVersicherungDetailBVG;

                    //...und wird in die Liste hinzugefügt/eingefügt.
                    if (pVersicherungDetailBVG.AMAVDBVGMannFrau == 1)
                    {
                        // AMAVDBVGMannFrau equal to 1 selects the men's list; every other value,
                        // including 0, goes to the women's list.
                        ListBVGMaenner.Add(AALStrukVersicherungBVGKoordinierterLohn);
                        // The position is looked up after Add so the message carries the row's
                        // actual index in the list.
                        int mIndexNewRow = ListBVGMaenner.IndexOf(AALStrukVersicherungBVGKoordinierterLohn);
                        // The index is broadcast through WeakReferenceMessenger.Default so the
                        // men's grid view can move focus to the new row. This view model holds no
                        // reference to that view.
                        WeakReferenceMessenger.Default.Send(new SetFocusedOnGridBVGRowUCVersicherungDetailBVGMannViewMessage(mIndexNewRow));
                    }
                    else
                    {
                        // Same steps as the men's branch, for the women's list and grid.
                        ListBVGFrauen.Add(AALStrukVersicherungBVGKoordinierterLohn);
                        int mIndexNewRow = ListBVGFrauen.IndexOf(AALStrukVersicherungBVGKoordinierterLohn);
                        // The women's grid uses its own message type, so only its registered
                        // recipient reacts to this index.
                        WeakReferenceMessenger.Default.Send(new SetFocusedOnGridBVGRowUCVersicherungDetailBVGFrauViewMessage(mIndexNewRow));
                    }
                    // The change flag is raised only in new-insurance mode; in other modes adding
                    // a row does not mark the data as changed here.
                    if (StartVersicherungNeuModus)
                    {
                        MDataChanged = true;
                    }
                }
            }
            catch (Exception mException)
            {
                // GetBaseException logs the innermost exception rather than any wrapping ones.
                AALGlobalLog.Write(TraceLevel.Error, mException.GetBaseException().ToString(), true, "");
            }
        }

        /// <summary>
        /// Aktualisiert im Aktuellen Versicherung Detail BVG der Liste AktuellerVersicherung.ListeVersicherungDetailBVG
        /// wenn Daten in Source hinzugefügt oder geändert wurden und aktualisiert oder bereitet die Struktur für die
        /// Liste der Versicherungen vor.
        /// </summary>
        /// <param name="pVersicherungDetailBVG"></param>
        /// <param name="pRowCursorSetzen"></param>
        public void SetVersicherungDetailDetailBVGInListe(AMAMOLOVersicherungDetailBVG pVersicherungDetailBVG, bool pRowCursorSetzen)
        {
            // Errors are logged and swallowed as in the add method, so the row may be left half
            // updated.
            try
            {
                // pRowCursorSetzen is not read in this method; only the record decides what is
                // updated.
                if (pVersicherungDetailBVG != null)
                {
                    // The same gender split as in the add method: 1 updates the men's row,
                    // anything else the women's row.
                    if (pVersicherungDetailBVG.AMAVDBVGMannFrau == 1)
                    {
                        // Only the currently selected men's row is rewritten. If nothing is
                        // selected, no row changes, but MDataChanged can still be set below.
                        if (AktuellerBVGMann != null)
                        {
                            // The fields are assigned in the same order as in the add method, so
                            // that TotalInProzent is computed from the freshly copied percentages.
                            AktuellerBVGMann.AlterVonBis = pVersicherungDetailBVG.AMAVDBVGAlterVon.ToString() + "-" + pVersicherungDetailBVG.AMAVDBVGAlterBis.ToString();
                            AktuellerBVGMann.Beitragsart = pVersicherungDetailBVG.AMAVDBVGBeitragsart;
                            AktuellerBVGMann.FixerBetrag = pVersicherungDetailBVG.AMAVDBVGFixerBetrag;
                            AktuellerBVGMann.SparenInProzent = pVersicherungDetailBVG.AMAVDBVGSparen;
                            AktuellerBVGMann.RisikoInProzent = pVersicherungDetailBVG.AMAVDBVGRisiko;
                            AktuellerBVGMann.VerwaltungskostenInProzent = pVersicherungDetailBVG.AMAVDBVGVerwaltungskosten;
                            AktuellerBVGMann.SicherheitsfondsInProzent = pVersicherungDetailBVG.AMAVDBVGSicherheitsfonds;
                            // The total is recomputed from the new parts, never carried over from
                            // the old row.
                            AktuellerBVGMann.TotalInProzent = AktuellerBVGMann.SparenInProzent + AktuellerBVGMann.RisikoInProzent + AktuellerBVGMann.VerwaltungskostenInProzent + AktuellerBVGMann.SicherheitsfondsInProzent;
                            // For a Beitragsart other than 1 or 2, the row keeps its previous
                            // AnteilArbeitnehmende while its other fields change.
                            if (AktuellerBVGMann.Beitragsart == 1)
                            {
                                double? mDblAnteilArbeitnehmende = null;
                                // A null or zero total yields a null share, which matches the add
                                // method.
                                if (AktuellerBVGMann.TotalInProzent != null && AktuellerBVGMann.TotalInProzent != 0)
                                    mDblAnteilArbeitnehmende = AOUTools.TruncateToDecimalPlace((double)AktuellerBVGMann.TotalInProzent / 100d * BVGAnteilANVomTotal, 4);
                                AktuellerBVGMann.AnteilArbeitnehmende = mDblAnteilArbeitnehmende;
                            }
                            else if (AktuellerBVGMann.Beitragsart == 2)
                            {
                                decimal? mDecAnteilArbeitnehmende = null;
                                if (AktuellerBVGMann.FixerBetrag != null && AktuellerBVGMann.FixerBetrag > 0)
                                    mDecAnteilArbeitnehmende = AOUTools.Rundung((decimal)AktuellerBVGMann.FixerBetrag / 100M * BVGAnteilANVomTotal);
                                // A missing or non-positive fixed amount becomes 0.0, just as in
                                // the add method.
                                AktuellerBVGMann.AnteilArbeitnehmende = Convert.ToDouble(mDecAnteilArbeitnehmende);
                            }
                            // The text is refreshed last so it matches the share just stored.
                            AktuellerBVGMann.AnteilArbeitnehmendeText = SetAnteilArbeitnehmende(AktuellerBVGMann.Beitragsart, AktuellerBVGMann.AnteilArbeitnehmende);
                            // The row is pointed at the passed record, which may be a different
                            // object than the one it held before.
                            AktuellerBVGMann.VersicherungDetailBVG = pVersicherungDetailBVG;
                        }
                    }
                    else
                    {
                        // The same rewrite as the men's branch, applied to AktuelleBVGFrau; with
                        // no selected women's row nothing changes.
                        if (AktuelleBVGFrau != null)
                        {
                            AktuelleBVGFrau.AlterVonBis = pVersicherungDetailBVG.AMAVDBVGAlterVon.ToString() + "-" + pVersicherungDetailBVG.AMAVDBVGAlterBis.ToString();
                            AktuelleBVGFrau.Beitragsart = pVersicherungDetailBVG.AMAVDBVGBeitragsart;
                            AktuelleBVGFrau.FixerBetrag = pVersicherungDetailBVG.AMAVDBVGFixerBetrag;
                            AktuelleBVGFrau.SparenInProzent = pVersicherungDetailBVG.AMAVDBVGSparen;
                            AktuelleBVGFrau.RisikoInProzent = pVersicherungDetailBVG.AMAVDBVGRisiko;
                            AktuelleBVGFrau.VerwaltungskostenInProzent = pVersicherungDetailBVG.AMAVDBVGVerwaltungskosten;
                            AktuelleBVGFrau.SicherheitsfondsInProzent = pVersicherungDetailBVG.AMAVDBVGSicherheitsfonds;
                            // Same total rule as above: a null part gives a null total.
                            AktuelleBVGFrau.TotalInProzent = AktuelleBVGFrau.SparenInProzent + AktuelleBVGFrau.RisikoInProzent + AktuelleBVGFrau.VerwaltungskostenInProzent + AktuelleBVGFrau.SicherheitsfondsInProzent;
                            if (AktuelleBVGFrau.Beitragsart == 1)
                            {
                                double? mDblAnteilArbeitnehmende = null;
                                if (AktuelleBVGFrau.TotalInProzent != null && AktuelleBVGFrau.TotalInProzent != 0)
                                    mDblAnteilArbeitnehmende = AOUTools.TruncateToDecimalPlace((double)AktuelleBVGFrau.TotalInProzent / 100d * BVGAnteilANVomTotal, 4);
                                AktuelleBVGFrau.AnteilArbeitnehmende = mDblAnteilArbeitnehmende;
                            }
                            else if (AktuelleBVGFrau.Beitragsart == 2)
                            {
                                decimal? mDecAnteilArbeitnehmende = null;
                                if (AktuelleBVGFrau.FixerBetrag != null && AktuelleBVGFrau.FixerBetrag > 0)
                                    mDecAnteilArbeitnehmende = AOUTools.Rundung((decimal)AktuelleBVGFrau.FixerBetrag / 100M * BVGAnteilANVomTotal);
                                AktuelleBVGFrau.AnteilArbeitnehmende = Convert.ToDouble(mDecAnteilArbeitnehmende);
                            }
                            AktuelleBVGFrau.AnteilArbeitnehmendeText = SetAnteilArbeitnehmende(AktuelleBVGFrau.Beitragsart, AktuelleBVGFrau.AnteilArbeitnehmende);
                            AktuelleBVGFrau.VersicherungDetailBVG = pVersicherungDetailBVG;
                        }
                    }
                    // This runs for both genders, and even when no selected row existed to update.
                    if (StartVersicherungNeuModus)
                    {
                        MDataChanged = true;
                    }
                }
            }
            catch (Exception mException)
            {
                // The exception is logged at Error level and not rethrown.
                AALGlobalLog.Write(TraceLevel.Error, mException.GetBaseException().ToString(), true, "");
            }
        }

        #endregion Public Methoden

        #region Private Methoden
        /// <summary>
        /// Wird ausgeführt, wenn der Benutzer auf das Fragezeichen UVG NBU-, AVU-, SAU-, UVGZ und KTG-Code klickt.
        /// </summary>
        /// <param name="pParameter"></param>
        private void HelpClickUVGZKTGCodeExecute(RoutedEventArgs pParameter)
        {
            // Closing the popup first means that setting HelpIsOpen to true below is always a real
            // change. A popup already open for another button therefore reopens at the new anchor.
            HelpIsOpen = false;

            // Without an event or its source there is nothing to anchor to, so the popup simply
            // stays closed.
            if (pParameter != null && pParameter.OriginalSource != null)
            {
                // The cast yields null when the clicked source is not a FrameworkElement.
                HelpPlacementTarget = pParameter.OriginalSource as FrameworkElement;

                // The help content is a new object each time rather than an edited shared one, so
                // the bound view sees a new value.
                AALStrukHelp mStrukHelp = new AALStrukHelp();
                // Only the UVGZ and KTG insurance types get a title and text here. For any other
                // StartVersicherungsArt, Titel and Text keep AALStrukHelp's defaults, yet the
                // popup still opens.
                if (this.StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ)
                {
                    mStrukHelp.Titel = Resources.Resources.AOResource.HLP_VersicherungDetail_UVGZCode_Titel;
                    mStrukHelp.Text = Resources.Resources.AOResource.HLP_VersicherungDetail_UVGZCode;
                }
                else if (this.StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG)
                {
                    mStrukHelp.Titel = Resources.Resources.AOResource.HLP_VersicherungDetail_KTGCode_Titel;
                    mStrukHelp.Text = Resources.Resources.AOResource.HLP_VersicherungDetail_KTGCode;
                }

                // Every help popup shows the help image and hides the link area.
                mStrukHelp.TitelBild = Resources.Resources.AOUImgResources.ImgHilfe;
                mStrukHelp.VisibilityTitelBild = Visibility.Visible;
                mStrukHelp.VisibilityLink = Visibility.Collapsed;

                // The content is assigned before HelpIsOpen is set, so the popup opens with the
                // new content already in place.
                HelpContent = mStrukHelp;
                HelpIsOpen = true;
            }
        }

        /// <summary>
        /// Wird ausgeführt, wenn der Benutzer auf das Fragezeichen bei der UVG Betriebsteil klickt.
        /// </summary>
        /// <param name="pParameter"></param>
        private void HelpClickBetriebsteilExecute(RoutedEventArgs pParameter)
        {
            // Same close, fill and reopen sequence as the UVGZ/KTG handler, with a fixed title and
            // text for the accident insurance business unit field.
            HelpIsOpen = false;

            if (pParameter != null && pParameter.OriginalSource != null)
            {
                // The popup is anchored to the element that raised the click.
                HelpPlacementTarget = pParameter.OriginalSource as FrameworkElement;

                AALStrukHelp mStrukHelp = new AALStrukHelp();
                mStrukHelp.Titel = Resources.Resources.AOResource.HLP_VersicherungDetail_UVGBetriebsteill_Titel;
                mStrukHelp.Text = Resources.Resources.AOResource.HLP_VersicherungDetail_UVGBetriebsteill;
                mStrukHelp.TitelBild = Resources.Resources.AOUImgResources.ImgHilfe;
                mStrukHelp.VisibilityTitelBild = Visibility.Visible;
                mStrukHelp.VisibilityLink = Visibility.Collapsed;

                HelpContent = mStrukHelp;
                HelpIsOpen = true;
            }
        }

        /// <summary>
        /// Wird ausgeführt, wenn der Benutzer auf das Fragezeichen bei den Feldern BVG Code, Ansatz, Sparen usw. klickt.
        /// </summary>
        /// <param name="pParameter"></param>
        private void HelpClickBVGCodeExecute(RoutedEventArgs pParameter)
        {
            // Same sequence, with the BVG code help text.
            HelpIsOpen = false;

            if (pParameter != null && pParameter.OriginalSource != null)
            {
                // The anchor comes from the clicked question-mark element.
                HelpPlacementTarget = pParameter.OriginalSource as FrameworkElement;

                AALStrukHelp mStrukHelp = new AALStrukHelp();
                mStrukHelp.Titel = Resources.Resources.AOResource.HLP_VersicherungDetail_BVGCode_Titel;
                mStrukHelp.Text = Resources.Resources.AOResource.HLP_VersicherungDetail_BVGCode;
                mStrukHelp.TitelBild = Resources.Resources.AOUImgResources.ImgHilfe;
                mStrukHelp.VisibilityTitelBild = Visibility.Visible;
                mStrukHelp.VisibilityLink = Visibility.Collapsed;

                HelpContent = mStrukHelp;
                HelpIsOpen = true;
            }
        }

        /// <summary>
        /// Wird ausgeführt, wenn der Benutzer auf das Fragezeichen bei den BVG Berechnungsangaben klickt.
        /// </summary>
        /// <param name="pParameter"></param>
        private void HelpClickBVGBerechnungsformelExecute(RoutedEventArgs pParameter)
        {
            // Same sequence, with the text on the BVG calculation formula for fixed contributions
            // and pro rata.
            HelpIsOpen = false;

            if (pParameter != null && pParameter.OriginalSource != null)
            {
                // The anchor comes from the clicked element, as in the other handlers.
                HelpPlacementTarget = pParameter.OriginalSource as FrameworkElement;

                AALStrukHelp mStrukHelp = new AALStrukHelp();
                mStrukHelp.Titel = Resources.Resources.AOResource.HLP_BVGBerechnungsformel_FixerBeitrag_ProRata_Titel;
                mStrukHelp.Text = Resources.Resources.AOResource.HLP_BVGBerechnungsformel_FixerBeitrag_ProRata;
                mStrukHelp.TitelBild = Resources.Resources.AOUImgResources.ImgHilfe;
                mStrukHelp.VisibilityTitelBild = Visibility.Visible;
                mStrukHelp.VisibilityLink = Visibility.Collapsed;

                HelpContent = mStrukHelp;
                HelpIsOpen = true;
            }
        }

        /// <summary>
        /// Wird ausgeführt, wenn der Benutzer auf das Fragezeichen bei BVG ProRataMethode klickt.
        /// </summary>
        /// <param name="pParameter"></param>
        private void HelpClickBVGProRataMethodeExecute(RoutedEventArgs pParameter)
        {
            // Same sequence; the title comes from a TXT_ resource and the text from an HLP_
            // resource.
            HelpIsOpen = false;

            if (pParameter != null && pParameter.OriginalSource != null)
            {
                // The anchor is set before the content so that reopening positions the popup
                // correctly.
                HelpPlacementTarget = pParameter.OriginalSource as FrameworkElement;

                AALStrukHelp mStrukHelp = new AALStrukHelp();
                mStrukHelp.Titel = Resources.Resources.AOResource.TXT_Pro_rata_Berechnung_Ein_Austritt;
                mStrukHelp.Text = Resources.Resources.AOResource.HLP_Pro_rata_Berechnung_Ein_Austritt;
                mStrukHelp.TitelBild = Resources.Resources.AOUImgResources.ImgHilfe;
                mStrukHelp.VisibilityTitelBild = Visibility.Visible;
                mStrukHelp.VisibilityLink = Visibility.Collapsed;

                // Reopening happens only after the anchor and the content are both set.
                HelpContent = mStrukHelp;
                HelpIsOpen = true;
            }
        }

        #endregion Private Methoden

        #region Validate

        /// <summary>
        /// Resets validation state so that both tracked fields start as invalid. Clear comes first
        /// because Dictionary.Add throws on a key that is already present.
        /// </summary>
        private void InitValidateDictonary()
        {
            // Without this Clear, a second call would fail on the duplicate keys.
            ValidProperties.Clear();
            // Starting at false keeps AllPropertiesValid false until both entries have been set to
            // true.
            ValidProperties.Add(BetriebsteilPropertyName, false);
            ValidProperties.Add(UVGBUVAnsatzAGPropertyName, false);
        }

        /// <summary>
        /// Folds the per-field flags into AllPropertiesValid: one false entry makes it false. An
        /// empty dictionary makes it true.
        /// </summary>
        private void ValidateProperties()
        {
            // The loop stops at the first invalid field; the remaining entries are not checked.
            foreach (Boolean mBolValueProperty in ValidProperties.Values)
            {
                if (!mBolValueProperty)
                {
                    // Returning here skips the assignment of true below.
                    AllPropertiesValid = false;
                    return;
                }
            }
            // Reached only when no entry was false, for example when both Betriebsteil and
            // UVGBUVAnsatzAG are true.
            AllPropertiesValid = true;
        }
        #endregion Validate
    }
}

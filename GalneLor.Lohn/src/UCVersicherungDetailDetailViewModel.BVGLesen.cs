/*
 * Sets up a detail dialog for insurance entries. The window title and the first focused control
 * depend on StartVersicherungsArt and on whether an existing detail is shown, and ListLohnart is
 * filled with the selectable wage types of that kind from the mandant database. Two readers turn
 * AMAMOLOVersicherungDetailBVG rows, one set from the database and one from the detail's in-memory
 * list, into AALStrukVersicherungBVGKoordinierterLohn display rows with a computed employee share.
 * StartVersicherungDetailDetailBVG opens a modal child dialog for one such row and hands it deep
 * clones of the start objects plus the other rows of the same gender list. The database readers
 * and the dialog starter catch every exception and write it to AALGlobalLog, so callers get an
 * empty or partly filled result instead of an exception.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using static GalneLor.Model.AMAMOLOVersicherung;
using static GalneLor.Model.AMAMOLOVersicherungDetailBVG;

namespace GalneLor.Lohn
{
    public partial class UCVersicherungDetailDetailViewModel : ObservableRecipient, IAOCleanup, System.ComponentModel.IDataErrorInfo
    {
        #region Start-Funktionen

        /// <summary>
        /// Titel für das Fenster setzen.
        /// </summary>
        private void SetTitel()
        {
            // strText starts empty, so if StartVersicherungsArt matches none of the four cases,
            // Text is set to an empty string.
            string strText = string.Empty;
            switch (StartVersicherungsArt)
            {
                case AMAMOEnumVersicherungsArt.UVG:
                    strText = AOResource.TXT_VersicherungsDetailUVG_Erfassen;
                    break;
                case AMAMOEnumVersicherungsArt.UVGZ:
                    strText = AOResource.TXT_VersicherungsDetailUVGZ_Erfassen;
                    break;
                case AMAMOEnumVersicherungsArt.KTG:
                    strText = AOResource.TXT_VersicherungsDetailKTG_Erfassen;
                    break;
                case AMAMOEnumVersicherungsArt.BVG:
                    strText = AOResource.TXT_VersicherungsDetailBVG_Erfassen;
                    break;
            }

            // The entry title is assigned first so that it stays in place whenever the
            // existing-record checks below do not apply.
            Text = strText;

            // und jetzt zusätzlich noch prüfen ob es sich um einen Anzeigen/Ändern/Löschen...Datensatz handelt, wenn ja, dann den Text ändern
            if (StartVersicherungDetail != null)
            {
                // The title is replaced only when both IDs are above zero. A detail whose
                // insurance ID or detail ID is still 0 keeps the entry title set above.
                if (VersicherungDetail.AMAVEVersicherungID > 0 && VersicherungDetail.AMAVEDVersicherungDetailID > 0)
                {
                    switch (StartVersicherungsArt)
                    {
                        case AMAMOEnumVersicherungsArt.UVG:
                            // NurAnzeigen picks the read-only title, otherwise the change title is
                            // used; all four kinds follow this same pattern.
                            if (NurAnzeigen)
                                strText = AOResource.TXT_VersicherungsDetailUVG_Anzeigen;
                            else
                                strText = AOResource.TXT_VersicherungsDetailUVG_Aendern;
                            break;
                        case AMAMOEnumVersicherungsArt.UVGZ:
                            if (NurAnzeigen)
                                strText = AOResource.TXT_VersicherungsDetailUVGZ_Anzeigen;
                            else
                                strText = AOResource.TXT_VersicherungsDetailUVGZ_Aendern;
                            break;
                        case AMAMOEnumVersicherungsArt.KTG:
                            if (NurAnzeigen)
                                strText = AOResource.TXT_VersicherungsDetailKTG_Anzeigen;
                            else
                                strText = AOResource.TXT_VersicherungsDetailKTG_Aendern;
                            break;
                        case AMAMOEnumVersicherungsArt.BVG:
                            if (NurAnzeigen)
                                strText = AOResource.TXT_VersicherungsDetailBVG_Anzeigen;
                            else
                                strText = AOResource.TXT_VersicherungsDetailBVG_Aendern;
                            break;
                    }

                    // Text is assigned again only inside this branch, so the entry title from
                    // above survives every other path.
                    Text = strText;
                }
            }
        }


        /// <summary>
        /// den Focus setzen.
        /// </summary>
        private void SetFocus()
        {
            // den Mouse-Cursor wieder auf null setzen
            AALGlobal.SetMouseCursorToNull();

            // je nach Versicherungsart
            switch (StartVersicherungsArt)
            {
                // The control name travels as a plain string inside the message, so it must match
                // the name the receiver looks up; renaming a control in the view means changing
                // the string here too.
                case AMAMOEnumVersicherungsArt.UVG:
                    // den Focus auf das erste Edit-Element setzen
                    WeakReferenceMessenger.Default.Send(new SetFocusEelementUCVersicherungDetailDetailViewMessage("textBetriebsteil"));
                    break;
                // UVGZ and KTG fall through to the same case and both start on textUVGZKTGCode.
                case AMAMOEnumVersicherungsArt.UVGZ:
                case AMAMOEnumVersicherungsArt.KTG:
                    // den Focus auf das erste Edit-Element setzen
                    WeakReferenceMessenger.Default.Send(new SetFocusEelementUCVersicherungDetailDetailViewMessage("textUVGZKTGCode"));
                    break;
                // For BVG, a new record (NeuModus) starts on the code field, while an existing one
                // starts on textBVGVersicherungsloesung.
                case AMAMOEnumVersicherungsArt.BVG:
                    // neuer Datensatz
                    if (NeuModus)
                        // den Focus auf das erste Edit-Element setzen
                        WeakReferenceMessenger.Default.Send(new SetFocusEelementUCVersicherungDetailDetailViewMessage("textBVGCode"));
                    else WeakReferenceMessenger.Default.Send(new SetFocusEelementUCVersicherungDetailDetailViewMessage("textBVGVersicherungsloesung"));
                    break;
            }
        }


        /// <summary>
        /// Fills ListLohnart with the contribution wage types of the group that belongs to
        /// StartVersicherungsArt, for the year AALGlobal.GLLOKalenderJahr. Except for UVG, wage
        /// types already used by other details are excluded.
        /// </summary>
        private void ListLohnartLesen()
        {
            // A group ID of 0 means the kind matched no case; the list is then only cleared and no
            // query runs.
            int iLohnartGruppeID = 0;
            int iVersicherungID = 0;
            int iVersicherungDetailID = 0;
            try
            {
                switch (StartVersicherungsArt)
                {
                    case AMAMOEnumVersicherungsArt.UVG:
                        iLohnartGruppeID = 4; // UVG-Beiträge
                        break;
                    case AMAMOEnumVersicherungsArt.UVGZ:
                        iLohnartGruppeID = 5; // UVG-Zusatzbeiträge
                        break;
                    case AMAMOEnumVersicherungsArt.KTG:
                        iLohnartGruppeID = 6; // KTG-Beiträge
                        break;
                    case AMAMOEnumVersicherungsArt.BVG:
                        iLohnartGruppeID = 7; // BVG-Beiträge
                        break;
                }

                // ListLohnart is replaced by the query results below, so this Clear only takes
                // effect when no query runs or the query fails before it assigns the list.
                ListLohnart.Clear();
                if (iLohnartGruppeID > 0)
                {
                    // Id's ermitteln
                    iVersicherungID = 0;
                    iVersicherungDetailID = 0;
                    // StartVersicherungDetail takes precedence. If only StartVersicherung is set,
                    // the detail ID stays 0, and if neither is set, both IDs stay 0 for the query.
                    if (StartVersicherungDetail != null)
                    {
                        iVersicherungID = StartVersicherungDetail.AMAVEVersicherungID;
                        iVersicherungDetailID = StartVersicherungDetail.AMAVEDVersicherungDetailID;
                    }
                    else
                        if (StartVersicherung != null)
                    {
                        iVersicherungID = StartVersicherung.AMAVEVersicherungID;
                    }

                    // UVG-Beiträge
                    if (iLohnartGruppeID == 4)
                    {
                        using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);

                            // UVG uses SelectAllBeitraege with a trailing 0 and no exclusion step,
                            // so wage types already chosen in other details are not filtered out
                            // here. The arguments 20 and 6 are passed unchanged to all three
                            // queries.
                            ListLohnart = AMADBLOLohnart.SelectAllBeitraege(dbContext, AALGlobal.GLLOKalenderJahr, 20, 6, iLohnartGruppeID, 0);
                        }
                    }
                    else
                    // BVG-Beiträge
                    if (iLohnartGruppeID == 7)
                    {
                        using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);

                            // The query takes the insurance and detail IDs so it can leave out
                            // wage types already assigned to other details.
                            ListLohnart = AMADBLOLohnart.SelectAllBeitraegeNotInOtherVersicherungDetail(dbContext, AALGlobal.GLLOKalenderJahr, 20, 6, iLohnartGruppeID, iVersicherungID, iVersicherungDetailID);
                            // noch die schon im alle Versicherungsdeteils gewählten Datensätz entfernen 
                            if (ListLohnart != null && ListLohnart.Count > 0 && StartVersicherungNeuModus && StartListVersicherungDetail != null && StartListVersicherungDetail.Count > 0)
                            {
                                foreach (var _item in StartListVersicherungDetail)
                                {

                                    // ToList makes a copy so FindIndex can be used, and only the
                                    // first match per detail is removed. Example: if ListLohnart
                                    // holds numbers 5010 and 5020 and one listed detail has
                                    // AMAVEDLANr 5020, index 1 is removed and 5010 remains.
                                    int iFind = ListLohnart.ToList().FindIndex(f => f.AMALALohnartNr == _item.AMAVEDLANr);
                                    if (iFind >= 0)
                                        ListLohnart.RemoveAt(iFind);
                                }
                            }
                        }
                    }
                    else
                    {
                        // UVGZ and KTG run the same query and in-memory filter as the BVG branch.
                        // The two branches are written out separately, so a change to one does not
                        // reach the other.
                        using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);

                            ListLohnart = AMADBLOLohnart.SelectAllBeitraegeNotInOtherVersicherungDetail(dbContext, AALGlobal.GLLOKalenderJahr, 20, 6, iLohnartGruppeID, iVersicherungID, iVersicherungDetailID);
                            // noch die schon im alle Versicherungsdeteils gewählten Datensätz entfernen 
                            if (ListLohnart != null && ListLohnart.Count > 0 && StartVersicherungNeuModus && StartListVersicherungDetail != null && StartListVersicherungDetail.Count > 0)
                            {
                                foreach (var _item in StartListVersicherungDetail)
                                {

                                    int iFind = ListLohnart.ToList().FindIndex(f => f.AMALALohnartNr == _item.AMAVEDLANr);
                                    if (iFind >= 0)
                                        ListLohnart.RemoveAt(iFind);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The base exception is logged and nothing is rethrown, so the caller gets no
                // signal and ListLohnart may be empty or unfiltered.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }


        /// <summary>
        /// Reads the BVG rows of one detail for men or women from the database and builds display
        /// rows with the employee share. It returns an empty collection, not null, when the detail
        /// is null, when no rows exist, or when an error occurs.
        /// </summary>
        private ObservableCollection<AALStrukVersicherungBVGKoordinierterLohn> AlleVersicherungsDetailBVGLesen(AMAMOLOVersicherungDetail pVersicherungsDetail, AMAMOEnumMannOderFrau pBVGMannOderFrau)
        {
            ObservableCollection<AALStrukVersicherungBVGKoordinierterLohn> result = new ObservableCollection<AALStrukVersicherungBVGKoordinierterLohn>();

            try
            {
                if (pVersicherungsDetail != null)
                {
                    // zusätzliche Vorsorgepläne einlesen
                    using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);
                        // Both the detail and the gender go to SelectAll, so the filtering by
                        // gender happens in the query, unlike in the list-based variant below.
                        ObservableCollection<AMAMOLOVersicherungDetailBVG>? oblistVersDetailBVG = AMADBLOVersicherungDetailBVG.SelectAll(dbContext, pVersicherungsDetail, pBVGMannOderFrau);
                        if (oblistVersDetailBVG != null && oblistVersDetailBVG.Count > 0)
                        {
                            foreach (var mannFrau in oblistVersDetailBVG)
                            {
                                // Struktur-Objekt erstellen
                                AALStrukVersicherungBVGKoordinierterLohn bvgMaennerFrauen = new AALStrukVersicherungBVGKoordinierterLohn();
                                // AlterVonBis is shown as text joined with a hyphen, e.g. bounds
                                // 25 and 34 give "25-34".
                                bvgMaennerFrauen.AlterVonBis = mannFrau.AMAVDBVGAlterVon.ToString() + "-" + mannFrau.AMAVDBVGAlterBis.ToString();
                                bvgMaennerFrauen.Beitragsart = mannFrau.AMAVDBVGBeitragsart;
                                bvgMaennerFrauen.FixerBetrag = mannFrau.AMAVDBVGFixerBetrag;
                                bvgMaennerFrauen.SparenInProzent = mannFrau.AMAVDBVGSparen;
                                bvgMaennerFrauen.RisikoInProzent = mannFrau.AMAVDBVGRisiko;
                                bvgMaennerFrauen.VerwaltungskostenInProzent = mannFrau.AMAVDBVGVerwaltungskosten;
                                bvgMaennerFrauen.SicherheitsfondsInProzent = mannFrau.AMAVDBVGSicherheitsfonds;
                                // TotalInProzent is the sum of the four percentage parts. It is
                                // nullable, and the null case is checked before it is used.
                                bvgMaennerFrauen.TotalInProzent = bvgMaennerFrauen.SparenInProzent + bvgMaennerFrauen.RisikoInProzent + bvgMaennerFrauen.VerwaltungskostenInProzent + bvgMaennerFrauen.SicherheitsfondsInProzent;
                                // ist festgelegt dass der AN einen bestimmten fixen Betrag bezahlt
                                if (bvgMaennerFrauen.Beitragsart == 1)
                                {
                                    if ((bvgMaennerFrauen.TotalInProzent != null) && (bvgMaennerFrauen.TotalInProzent != 0))
                                        bvgMaennerFrauen.AnteilArbeitnehmende = AOUTools.TruncateToDecimalPlace((bvgMaennerFrauen.TotalInProzent.Value / 100) * pVersicherungsDetail.AMAVEDBVGAnteilANVomTotal.GetValueOrDefault(), 4);
                                }
                                else
                                    if (bvgMaennerFrauen.Beitragsart == 2)
                                {
                                    decimal? dAnteil = null;
                                    if ((bvgMaennerFrauen.FixerBetrag != null) && (bvgMaennerFrauen.FixerBetrag > 0))
                                        dAnteil = AOUTools.Rundung((bvgMaennerFrauen.FixerBetrag.Value / 100) * Convert.ToDecimal(pVersicherungsDetail.AMAVEDBVGAnteilANVomTotal));
                                    bvgMaennerFrauen.AnteilArbeitnehmende = Convert.ToDouble(dAnteil);
                                }
                                // den AnteilArbeitnehmende in Text umwandeln
                                bvgMaennerFrauen.AnteilArbeitnehmendeText = SetAnteilArbeitnehmende(bvgMaennerFrauen.Beitragsart, bvgMaennerFrauen.AnteilArbeitnehmende);
                                // The source row is kept on the display row.
                                // StartVersicherungDetailDetailBVG later reads it from
                                // ListBVGMaenner and ListBVGFrauen to pass to the child dialog and
                                // to find the row being edited.
                                bvgMaennerFrauen.VersicherungDetailBVG = mannFrau;

                                result.Add(bvgMaennerFrauen);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            // result is never null; on an exception it holds the rows added before the failure.
            return result;
        }

        /// <summary>
        /// Does the same conversion as AlleVersicherungsDetailBVGLesen, but from
        /// pVersicherungsDetail.AMAMOListVersicherungDetailBVG in memory, without database access.
        /// The share calculation is duplicated, so both methods must be changed together to keep
        /// their results equal.
        /// </summary>
        private ObservableCollection<AALStrukVersicherungBVGKoordinierterLohn> AlleVersicherungsDetailBVGLesenVonListe(AMAMOLOVersicherungDetail pVersicherungsDetail, AMAMOEnumMannOderFrau pBVGMannOderFrau)
        {
            ObservableCollection<AALStrukVersicherungBVGKoordinierterLohn> result = new ObservableCollection<AALStrukVersicherungBVGKoordinierterLohn>();

            try
            {
                if (pVersicherungsDetail != null && pVersicherungsDetail.AMAMOListVersicherungDetailBVG != null && pVersicherungsDetail.AMAMOListVersicherungDetailBVG.Count > 0)
                {
                    // Rows are kept when AMAVDBVGMannFrau equals the integer value of the enum, so
                    // the stored int codes must match AMAMOEnumMannOderFrau. Where keeps the order
                    // of the source list.
                    ObservableCollection<AMAMOLOVersicherungDetailBVG>? oblistVersDetailBVG = new ObservableCollection<AMAMOLOVersicherungDetailBVG>(pVersicherungsDetail.AMAMOListVersicherungDetailBVG.Where(w => w.AMAVDBVGMannFrau == (int)pBVGMannOderFrau));
                    // The filtered collection can be empty even when the source list is not, e.g.
                    // when only rows of the other gender exist.
                    if (oblistVersDetailBVG != null && oblistVersDetailBVG.Count > 0)
                    {
                        foreach (var mannFrau in oblistVersDetailBVG)
                        {
                            // Struktur-Objekt erstellen
                            AALStrukVersicherungBVGKoordinierterLohn bvgMaennerFrauen = new AALStrukVersicherungBVGKoordinierterLohn();
                            bvgMaennerFrauen.AlterVonBis = mannFrau.AMAVDBVGAlterVon.ToString() + "-" + mannFrau.AMAVDBVGAlterBis.ToString();
                            bvgMaennerFrauen.Beitragsart = mannFrau.AMAVDBVGBeitragsart;
                            bvgMaennerFrauen.FixerBetrag = mannFrau.AMAVDBVGFixerBetrag;
                            bvgMaennerFrauen.SparenInProzent = mannFrau.AMAVDBVGSparen;
                            bvgMaennerFrauen.RisikoInProzent = mannFrau.AMAVDBVGRisiko;
                            bvgMaennerFrauen.VerwaltungskostenInProzent = mannFrau.AMAVDBVGVerwaltungskosten;
                            bvgMaennerFrauen.SicherheitsfondsInProzent = mannFrau.AMAVDBVGSicherheitsfonds;
                            bvgMaennerFrauen.TotalInProzent = bvgMaennerFrauen.SparenInProzent + bvgMaennerFrauen.RisikoInProzent + bvgMaennerFrauen.VerwaltungskostenInProzent + bvgMaennerFrauen.SicherheitsfondsInProzent;
                            // ist festgelegt dass der AN einen bestimmten fixen Betrag bezahlt
                            if (bvgMaennerFrauen.Beitragsart == 1)
                            {
                                // Same rule as the database reader: the percentage total times the
                                // share, truncated to 4 decimals, and only when the total is
                                // neither null nor 0.
                                if ((bvgMaennerFrauen.TotalInProzent != null) && (bvgMaennerFrauen.TotalInProzent != 0))
                                    bvgMaennerFrauen.AnteilArbeitnehmende = AOUTools.TruncateToDecimalPlace((bvgMaennerFrauen.TotalInProzent.Value / 100) * pVersicherungsDetail.AMAVEDBVGAnteilANVomTotal.GetValueOrDefault(), 4);
                            }
                            else
                                if (bvgMaennerFrauen.Beitragsart == 2)
                            {
                                decimal? dAnteil = null;
                                if ((bvgMaennerFrauen.FixerBetrag != null) && (bvgMaennerFrauen.FixerBetrag > 0))
                                    dAnteil = AOUTools.Rundung((bvgMaennerFrauen.FixerBetrag.Value / 100) * Convert.ToDecimal(pVersicherungsDetail.AMAVEDBVGAnteilANVomTotal));
                                bvgMaennerFrauen.AnteilArbeitnehmende = Convert.ToDouble(dAnteil);
                            }
                            // den AnteilArbeitnehmende in Text umwandeln
                            bvgMaennerFrauen.AnteilArbeitnehmendeText = SetAnteilArbeitnehmende(bvgMaennerFrauen.Beitragsart, bvgMaennerFrauen.AnteilArbeitnehmende);
                            // The in-memory row itself is referenced here, so the display row and
                            // pVersicherungsDetail share the same object.
                            bvgMaennerFrauen.VersicherungDetailBVG = mannFrau;

                            result.Add(bvgMaennerFrauen);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            // Returns an empty collection when the detail, its list or the filtered rows are
            // missing.
            return result;
        }


        /// <summary>
        /// Dialog für ein Versicherungsdetail BVG starten.
        /// </summary>
        /// <param name="pVersicherungDetailBVG"></param>
        /// <param name="pBVGManOderFrau"></param>
        /// <param name="pVersicherungDetailBVGModus"></param>
        private void StartVersicherungDetailDetailBVG(AALStrukVersicherungBVGKoordinierterLohn pVersicherungDetailBVG, AMAMOEnumMannOderFrau pBVGManOderFrau, bool pVersicherungDetailBVGModus)
        {
            try
            {
                // A new view is created on each call. Its DataContext is reused only when its
                // runtime type is exactly WIVersicherungDetailDetailBVGViewModel; otherwise a
                // fresh view model is created and attached.
                WIVersicherungDetailDetailBVGView _wivversicherungDetailBVG = new WIVersicherungDetailDetailBVGView();

                WIVersicherungDetailDetailBVGViewModel _vmVersicherungDetailBVG = null;
                if (_wivversicherungDetailBVG.DataContext != null && _wivversicherungDetailBVG.DataContext.GetType() == typeof(WIVersicherungDetailDetailBVGViewModel))
                    _vmVersicherungDetailBVG = (WIVersicherungDetailDetailBVGViewModel)_wivversicherungDetailBVG.DataContext;
                else
                {
                    _vmVersicherungDetailBVG = new WIVersicherungDetailDetailBVGViewModel();
                    _wivversicherungDetailBVG.DataContext = _vmVersicherungDetailBVG;
                }
                // Defaultwert setzen
                _vmVersicherungDetailBVG.StartVersicherung = null;
                _vmVersicherungDetailBVG.StartVersicherungDetail = null;
                _vmVersicherungDetailBVG.StartListVersicherungDetailBVG = null;
                if (StartVersicherung != null)
                {
                    // Deep clones are passed so that edits inside the dialog do not change this
                    // view model's StartVersicherung and StartVersicherungDetail objects.
                    _vmVersicherungDetailBVG.StartVersicherung = StartVersicherung.DeepClone<AMAMOLOVersicherung>();
                }
                if (StartVersicherungDetail != null)
                {
                    _vmVersicherungDetailBVG.StartVersicherungDetail = StartVersicherungDetail.DeepClone<AMAMOLOVersicherungDetail>();
                }

                // In new mode (pVersicherungDetailBVGModus true), every row of the men's list is
                // passed. In edit mode the row being edited is left out by Equals. These rows are
                // added as they are, not deep-cloned.
                if (pBVGManOderFrau == AMAMOEnumMannOderFrau.Mann)
                {
                    if (ListBVGMaenner != null && ListBVGMaenner.Count > 0)
                    {
                        _vmVersicherungDetailBVG.StartListVersicherungDetailBVG = new List<AMAMOLOVersicherungDetailBVG>();
                        // die vorhanden Details-BVG übergeben
                        foreach (var _item in ListBVGMaenner)
                        {
                            if (_item.VersicherungDetailBVG != null)
                            {
                                if (pVersicherungDetailBVGModus)
                                    _vmVersicherungDetailBVG.StartListVersicherungDetailBVG.Add(_item.VersicherungDetailBVG);
                                else
                                {
                                    // In edit mode, a pVersicherungDetailBVG whose
                                    // VersicherungDetailBVG is null causes no rows to be added, so
                                    // the dialog gets an empty but non-null list.
                                    if (pVersicherungDetailBVG.VersicherungDetailBVG != null && _item.VersicherungDetailBVG.Equals(pVersicherungDetailBVG.VersicherungDetailBVG) == false)
                                        _vmVersicherungDetailBVG.StartListVersicherungDetailBVG.Add(_item.VersicherungDetailBVG);
                                }
                            }
                        }
                    }
                }
                else
                    if (pBVGManOderFrau == AMAMOEnumMannOderFrau.Frau)
                {
                    // This uses the same new-mode and edit-mode rules as the men's branch, applied
                    // to ListBVGFrauen.
                    if (ListBVGFrauen != null && ListBVGFrauen.Count > 0)
                    {
                        _vmVersicherungDetailBVG.StartListVersicherungDetailBVG = new List<AMAMOLOVersicherungDetailBVG>();
                        // die vorhanden Details-BVG übergeben
                        foreach (var _item in ListBVGFrauen)
                        {
                            if (_item.VersicherungDetailBVG != null)
                            {
                                if (pVersicherungDetailBVGModus)
                                    _vmVersicherungDetailBVG.StartListVersicherungDetailBVG.Add(_item.VersicherungDetailBVG);
                                else
                                {
                                    if (pVersicherungDetailBVG.VersicherungDetailBVG != null && _item.VersicherungDetailBVG.Equals(pVersicherungDetailBVG.VersicherungDetailBVG) == false)
                                        _vmVersicherungDetailBVG.StartListVersicherungDetailBVG.Add(_item.VersicherungDetailBVG);
                                }
                            }
                        }
                    }
                }
                _vmVersicherungDetailBVG.StartBVGMannOderFrau = pBVGManOderFrau;
                // The current BVGAnteilANVomTotal of this view model is passed, so the dialog uses
                // the share currently entered here rather than a stored value.
                _vmVersicherungDetailBVG.StartAnteilANVomTotal = BVGAnteilANVomTotal;
                _vmVersicherungDetailBVG.StartVersicherungNeuModus = StartVersicherungNeuModus;
                _vmVersicherungDetailBVG.StartVersicherungDetailNeuModus = StartVersicherungDetailNeuModus;
                // pVersicherungDetailBVGModus is the new-row flag for the child dialog. When it is
                // true, no start row is given.
                _vmVersicherungDetailBVG.StartVersicherungDetailBVGNeuModus = pVersicherungDetailBVGModus;
                if (pVersicherungDetailBVGModus)
                    _vmVersicherungDetailBVG.StartVersicherungsDetailBVG = null;
                else
                {
                    // In edit mode, a missing row leaves StartVersicherungsDetailBVG null, just as
                    // in new mode.
                    if (pVersicherungDetailBVG != null && pVersicherungDetailBVG.VersicherungDetailBVG != null)
                        _vmVersicherungDetailBVG.StartVersicherungsDetailBVG = pVersicherungDetailBVG.VersicherungDetailBVG.DeepClone<AMAMOLOVersicherungDetailBVG>();
                }


                // The dialog is centered over StartOwnerWindow and opened modally, so this method
                // waits until it closes. Nothing from the dialog is read back here.
                _wivversicherungDetailBVG.Owner = StartOwnerWindow;
                _wivversicherungDetailBVG.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // Dialog starten
                _wivversicherungDetailBVG.ShowDialog();

                // die Instanzen aufräumen
                IAOCleanup? _oclocleanup = _wivversicherungDetailBVG as IAOCleanup;
                // AOCleanup runs only when the view implements IAOCleanup; otherwise the
                // null-conditional call skips it.
                _oclocleanup?.AOCleanup();

                // Clearing the local references after cleanup leaves this method holding nothing
                // from the closed dialog.
                _vmVersicherungDetailBVG = null;
                _wivversicherungDetailBVG = null;
            }
            catch (Exception ex)
            {
                // Errors while building or showing the dialog are logged, and the dialog may not
                // have been shown at all.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        #endregion
    }
}

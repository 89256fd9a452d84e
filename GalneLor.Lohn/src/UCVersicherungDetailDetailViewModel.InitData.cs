/*
 * Loads one insurance detail record into the view model's bindable properties, resets those
 * properties, copies the men's BVG contribution rows to the women's list, and sets which field
 * groups are visible and whether the view is read-only. GetVersicherungDetail always calls
 * InitData first. It then fills the fields in one of three ways: from the database for a stored
 * record, from a deep clone when StartVersicherungNeuModus is set, or from defaults for a new
 * record. At the end it publishes MNeuModus to NeuModus. BVGKopierenFrauExecute uses
 * ListeBVGDetailKopieren to build independent row objects. For a stored record it then replaces
 * the women's rows in the database with fresh IDs and reloads them. Otherwise it keeps the copies
 * in memory only.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Report.Lohn;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Data;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.WindowsUI;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn
{
    public partial class UCVersicherungDetailDetailViewModel : ObservableRecipient, IAOCleanup, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// Builds a new collection of new row objects from the given one, copying each value field
        /// by field, including a new nested VersicherungDetailBVG, so edits to the result never
        /// touch the source rows. A null input yields an empty collection. If an exception is
        /// thrown, it is logged and the rows copied up to that point are returned.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<AALStrukVersicherungBVGKoordinierterLohn> ListeBVGDetailKopieren(System.Collections.ObjectModel.ObservableCollection<AALStrukVersicherungBVGKoordinierterLohn> pListBVGDetailDetail)
        {
            // Created before the try block, so the caller always gets a non-null collection, even
            // on failure.
            System.Collections.ObjectModel.ObservableCollection<AALStrukVersicherungBVGKoordinierterLohn> lList = new System.Collections.ObjectModel.ObservableCollection<AALStrukVersicherungBVGKoordinierterLohn>();

            try
            {
                if (pListBVGDetailDetail != null)
                {
                    foreach (AALStrukVersicherungBVGKoordinierterLohn lStrukVersicherungBVGKoordinierterLohn in pListBVGDetailDetail)
                    {
                        AALStrukVersicherungBVGKoordinierterLohn lStrukVersicherungBVGKoordinierterLohnNew = new AALStrukVersicherungBVGKoordinierterLohn();

                        lStrukVersicherungBVGKoordinierterLohnNew.AlterVonBis = lStrukVersicherungBVGKoordinierterLohn.AlterVonBis;
                        lStrukVersicherungBVGKoordinierterLohnNew.Beitragsart = lStrukVersicherungBVGKoordinierterLohn.Beitragsart;
                        lStrukVersicherungBVGKoordinierterLohnNew.FixerBetrag = lStrukVersicherungBVGKoordinierterLohn.FixerBetrag;
                        lStrukVersicherungBVGKoordinierterLohnNew.SparenInProzent = lStrukVersicherungBVGKoordinierterLohn.SparenInProzent;
                        lStrukVersicherungBVGKoordinierterLohnNew.RisikoInProzent = lStrukVersicherungBVGKoordinierterLohn.RisikoInProzent;
                        lStrukVersicherungBVGKoordinierterLohnNew.VerwaltungskostenInProzent = lStrukVersicherungBVGKoordinierterLohn.VerwaltungskostenInProzent;
                        lStrukVersicherungBVGKoordinierterLohnNew.SicherheitsfondsInProzent = lStrukVersicherungBVGKoordinierterLohn.SicherheitsfondsInProzent;
                        lStrukVersicherungBVGKoordinierterLohnNew.TotalInProzent = lStrukVersicherungBVGKoordinierterLohn.TotalInProzent;
                        lStrukVersicherungBVGKoordinierterLohnNew.AnteilArbeitnehmende = lStrukVersicherungBVGKoordinierterLohn.AnteilArbeitnehmende;
                        // The display text is not copied but recomputed with
                        // SetAnteilArbeitnehmende from the copied Beitragsart and
                        // AnteilArbeitnehmende, so it always matches those two values.
                        lStrukVersicherungBVGKoordinierterLohnNew.AnteilArbeitnehmendeText = SetAnteilArbeitnehmende(lStrukVersicherungBVGKoordinierterLohnNew.Beitragsart, lStrukVersicherungBVGKoordinierterLohnNew.AnteilArbeitnehmende);
                        // A row whose VersicherungDetailBVG is null keeps a null nested object in
                        // the copy.
                        if (lStrukVersicherungBVGKoordinierterLohn.VersicherungDetailBVG != null)
                        {
                            lStrukVersicherungBVGKoordinierterLohnNew.VersicherungDetailBVG = new AMAMOLOVersicherungDetailBVG();

                            lStrukVersicherungBVGKoordinierterLohnNew.VersicherungDetailBVG.AMAKJJahr = lStrukVersicherungBVGKoordinierterLohn.VersicherungDetailBVG.AMAKJJahr;
                            lStrukVersicherungBVGKoordinierterLohnNew.VersicherungDetailBVG.AMAVEVersicherungID = lStrukVersicherungBVGKoordinierterLohn.VersicherungDetailBVG.AMAVEVersicherungID;
                            lStrukVersicherungBVGKoordinierterLohnNew.VersicherungDetailBVG.AMAVEDVersicherungDetailID = lStrukVersicherungBVGKoordinierterLohn.VersicherungDetailBVG.AMAVEDVersicherungDetailID;
                            lStrukVersicherungBVGKoordinierterLohnNew.VersicherungDetailBVG.AMAVEDVersicherungDetailBVGID = lStrukVersicherungBVGKoordinierterLohn.VersicherungDetailBVG.AMAVEDVersicherungDetailBVGID;
                            lStrukVersicherungBVGKoordinierterLohnNew.VersicherungDetailBVG.AMAVDBVGMannFrau = lStrukVersicherungBVGKoordinierterLohn.VersicherungDetailBVG.AMAVDBVGMannFrau;
                            lStrukVersicherungBVGKoordinierterLohnNew.VersicherungDetailBVG.AMAVDBVGAlterVon = lStrukVersicherungBVGKoordinierterLohn.VersicherungDetailBVG.AMAVDBVGAlterVon;
                            lStrukVersicherungBVGKoordinierterLohnNew.VersicherungDetailBVG.AMAVDBVGAlterBis = lStrukVersicherungBVGKoordinierterLohn.VersicherungDetailBVG.AMAVDBVGAlterBis;
                            lStrukVersicherungBVGKoordinierterLohnNew.VersicherungDetailBVG.AMAVDBVGBeitragsart = lStrukVersicherungBVGKoordinierterLohn.VersicherungDetailBVG.AMAVDBVGBeitragsart;
                            lStrukVersicherungBVGKoordinierterLohnNew.VersicherungDetailBVG.AMAVDBVGFixerBetrag = lStrukVersicherungBVGKoordinierterLohn.VersicherungDetailBVG.AMAVDBVGFixerBetrag;
                            lStrukVersicherungBVGKoordinierterLohnNew.VersicherungDetailBVG.AMAVDBVGSparen = lStrukVersicherungBVGKoordinierterLohn.VersicherungDetailBVG.AMAVDBVGSparen;
                            lStrukVersicherungBVGKoordinierterLohnNew.VersicherungDetailBVG.AMAVDBVGRisiko = lStrukVersicherungBVGKoordinierterLohn.VersicherungDetailBVG.AMAVDBVGRisiko;
                            lStrukVersicherungBVGKoordinierterLohnNew.VersicherungDetailBVG.AMAVDBVGVerwaltungskosten = lStrukVersicherungBVGKoordinierterLohn.VersicherungDetailBVG.AMAVDBVGVerwaltungskosten;
                            lStrukVersicherungBVGKoordinierterLohnNew.VersicherungDetailBVG.AMAVDBVGSicherheitsfonds = lStrukVersicherungBVGKoordinierterLohn.VersicherungDetailBVG.AMAVDBVGSicherheitsfonds;

                            // The navigation to the parent detail is cleared, so the copy carries
                            // only the key values above and no reference to the source's parent
                            // object.
                            lStrukVersicherungBVGKoordinierterLohnNew.VersicherungDetailBVG.VersicherungDetail = null;
                        }
                        lList.Add(lStrukVersicherungBVGKoordinierterLohnNew);
                    }
                }
            }
            catch (Exception ex)
            {
                // The base exception is logged, and the method still returns whatever lList holds
                // so far.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return lList;
        }

        /// <summary>
        /// Replaces the women's BVG rows with copies of the men's rows. Confirmation is asked only
        /// when the women's list already has entries, so an empty list is filled without a prompt.
        /// </summary>
        private void BVGKopierenFrauExecute()
        {
            bool lUebernehmen = false;
            List<AMAMOLOVersicherungDetailBVG> lListeBVGZuLoeschenNeu = new List<AMAMOLOVersicherungDetailBVG>();

            if (ListBVGFrauen != null && ListBVGFrauen.Count > 0)
            {
                // The dialog defaults to No. Answering No sets lUebernehmen to true, which skips
                // the whole copy. Only a Yes answer, or an empty or null women's list, lets the
                // copy run.
                if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, AOResource.MSG_Box_Versicherung_BVGDetail_kopieren, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                {
                    lUebernehmen = true;
                }
            }
            if (lUebernehmen == false)
            {
                // Clear empties the old collection instance before a new one from
                // ListeBVGDetailKopieren is assigned, so anything still holding the old instance
                // sees it empty.
                ListBVGFrauen.Clear();
                ListBVGFrauen = ListeBVGDetailKopieren(ListBVGMaenner);
                // The database is written only when editing a record that already exists, meaning
                // neither the start-new mode nor the new-detail mode is set. In either new mode
                // the copies stay in memory, to be stored with the rest of the record.
                if (StartVersicherungNeuModus == false && MNeuModus == false)
                {
                    using (AOMandantLohnContextCore lLohnAOMandantContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lLohnAOMandantContext);

                        // All stored women's rows of StartVersicherungDetail are deleted first, so
                        // the inserts below replace them rather than add to them.
                        AMADBLOVersicherungDetailBVG.Loeschen(lLohnAOMandantContext, StartVersicherungDetail, AMAMOLOVersicherungDetailBVG.AMAMOEnumMannOderFrau.Frau);

                        // The highest existing ID is queried once, for the first row, and later
                        // rows count up locally. For example, if the query returns 7, three rows
                        // get IDs 8, 9 and 10.
                        int lHoechsteVersicherungDetailBVGID = 0;

                        foreach (AALStrukVersicherungBVGKoordinierterLohn lStrukVersBVGKoordinierterLohn in ListBVGFrauen)
                        {
                            if (lHoechsteVersicherungDetailBVGID == 0)
                            {
                                lHoechsteVersicherungDetailBVGID = AMADBLOVersicherungDetailBVG.SelectHoechsteVersicherungDetailID(lLohnAOMandantContext, lStrukVersBVGKoordinierterLohn.VersicherungDetailBVG) + 1;
                            }
                            else
                            {
                                lHoechsteVersicherungDetailBVGID++;
                            }
                            // The ID copied from the men's row is overwritten, so the women's rows
                            // do not reuse the men's keys.
                            lStrukVersBVGKoordinierterLohn.VersicherungDetailBVG.AMAVEDVersicherungDetailBVGID = lHoechsteVersicherungDetailBVGID;

                            // Overwrites the value copied from the men's row with 2, the value
                            // this method gives every women's row, in both the stored and the
                            // in-memory path.
                            lStrukVersBVGKoordinierterLohn.VersicherungDetailBVG.AMAVDBVGMannFrau = 2;

                            // Collects the prepared entities so they can be inserted in one call.
                            lListeBVGZuLoeschenNeu.Add(lStrukVersBVGKoordinierterLohn.VersicherungDetailBVG);
                        }
                        if (lListeBVGZuLoeschenNeu != null && lListeBVGZuLoeschenNeu.Count > 0)
                        {
                            AMADBLOVersicherungDetailBVG.InsertList(lLohnAOMandantContext, lListeBVGZuLoeschenNeu, true);
                        }
                        // Commits the context's pending changes before it is disposed at the end
                        // of the using block.
                        _ = lLohnAOMandantContext.SaveChanges();
                    }

                    ListBVGFrauen.Clear();
                    // Reloads the women's rows from the database, so the list holds what was
                    // stored, including the newly assigned IDs, instead of the in-memory copies.
                    ListBVGFrauen = AlleVersicherungsDetailBVGLesen(StartVersicherungDetail, AMAMOLOVersicherungDetailBVG.AMAMOEnumMannOderFrau.Frau);
                }
                else
                {
                    // In-memory path: only the marker is changed here, so each row keeps the
                    // VersicherungDetailBVGID copied from its men's row.
                    foreach (AALStrukVersicherungBVGKoordinierterLohn lStrukVersBVGKoordinierterLohn in ListBVGFrauen)
                    {
                        lStrukVersBVGKoordinierterLohn.VersicherungDetailBVG.AMAVDBVGMannFrau = 2;
                    }
                }

                // The change flag is raised only in the start-new mode. In the stored path the
                // rows are already saved, and in the new-detail mode no flag is set here.
                if (StartVersicherungNeuModus == true)
                {
                    MDataChanged = true;
                }
            }
        }

        /// <summary>
        /// Resets every editable field of the detail to empty, zero, false or null, and clears both
        /// BVG lists in place. GetVersicherungDetail calls it before loading, so no value from a
        /// previously shown record survives into the next one.
        /// </summary>
        private void InitData()
        {
            VersicherungDetail = null;

            Betriebsteil = string.Empty;
            UVGBUVAnsatzAG = 0;
            UVGNBUVAnsatzAG = 0;
            UVGNBUVAnsatzAGAktiv = false;
            UVGNBUVAnsatzAN = 0;

            Code = string.Empty;
            Beschreibung = string.Empty;
            NichtVersichert = false;
            LohnAb = 0;
            LohnBis = 0;
            BeitragMannAN = 0;
            BeitragMannAG = 0;
            BeitragFrauAN = 0;
            BeitragFrauAG = 0;
            LANr = null;

            UVGZKTGBeitragartSelectedItem = null;
            UVGZKTGBerechnungsmethodeID = null;
            SelectedUVGZKTGBerechnungsmethode = null;

            BVGBeitragartSelectedItem = null;
            BVGBerechnungsmethodeID = null;
            SelectedBVGBerechnungsmethode = null;

            BVGProRataMethodeID = null;
            SelectedBVGProRataMethode = null;

            BVGAnteilANVomTotal = 0;

            BVGEintrittsschwellePJ = null;
            BVGEintrittsschwellePM = null;
            BVGKoordinationsabzugPJ = null;
            BVGKoordinationsabzugPM = null;
            BVGMinVersicherterLohnPJ = null;
            BVGMinVersicherterLohnPM = null;
            BVGMaxLohnPJ = null;
            BVGMaxLohnPM = null;
            BVGMaxLohnSicherheitsfondsPJ = null;
            BVGMaxLohnSicherheitsfondsPM = null;
            BVGMaxHoeheVerwaltungskostenPJ = null;
            BVGMaxHoeheVerwaltungskostenPM = null;

            // The lists are cleared rather than replaced, so the bound collection instances stay
            // the same. The null check covers lists that were never created.
            if (ListBVGMaenner != null)
            {
                ListBVGMaenner.Clear();
            }
            AktuellerBVGMann = null;

            if (ListBVGFrauen != null)
            {
                ListBVGFrauen.Clear();
            }
            AktuelleBVGFrau = null;
        }

        /// <summary>
        /// Fills the view model from the given detail. A stored record is read from the database
        /// when both IDs are positive and the start-new mode is off. A deep clone of the argument
        /// is used in the start-new mode. A fresh detail under StartVersicherung is used when the
        /// IDs are not positive or the argument is null. Exceptions are logged, and NeuModus is set
        /// from MNeuModus in every case.
        /// </summary>
        private void GetVersicherungDetail(AMAMOLOVersicherungDetail pVersicherungDetail)
        {
            VersicherungDetail = null;
            // New mode is assumed until a stored record is found, or until the start-new path
            // switches it off.
            MNeuModus = true;
            MOldBetriebsteil = string.Empty;
            MOldUVGZKTGCode = string.Empty;
            MOldBVGAnteilANVomTotal = null;

            // Must run after the fields above are reset and before any loading, because InitData
            // also sets VersicherungDetail back to null.
            InitData();

            // Reset to editable here; only the stored-record path below can disable it.
            LANrIsEnabled = true;

            try
            {
                if (pVersicherungDetail != null)
                {
                    if (StartVersicherungNeuModus == false)
                    {
                        // Both IDs must be positive for a stored record. Otherwise the else branch
                        // creates a new detail under StartVersicherung.
                        if (pVersicherungDetail.AMAVEVersicherungID > 0 && pVersicherungDetail.AMAVEDVersicherungDetailID > 0)
                        {
                            using (AOMandantLohnContextCore lLohnAOMandantContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(lLohnAOMandantContext);

                                // If SelectOne finds nothing, VersicherungDetail stays null,
                                // MNeuModus stays true and all fields keep their reset values.
                                VersicherungDetail = AMADBLOVersicherungDetail.SelectOne(lLohnAOMandantContext, pVersicherungDetail);

                                if (VersicherungDetail != null)
                                {
                                    MNeuModus = false;
                                    MOldBetriebsteil = VersicherungDetail.AMAVEDUVGBetriebsteil;

                                    Betriebsteil = VersicherungDetail.AMAVEDUVGBetriebsteil;
                                    UVGBUVAnsatzAG = VersicherungDetail.AMAVEDUVGBUVAnsatzAG;
                                    UVGNBUVAnsatzAG = VersicherungDetail.AMAVEDUVGNBUVAnsatzAG;
                                    UVGNBUVAnsatzAN = VersicherungDetail.AMAVEDUVGNBUVAnsatzAN;
                                    // The flag is derived, not stored: it becomes true only when
                                    // the employer NBUV rate is above zero. A rate of 0.5 turns it
                                    // on; a rate of 0 leaves it off.
                                    UVGNBUVAnsatzAGAktiv = false;

                                    if (UVGNBUVAnsatzAG > 0)
                                    {
                                        UVGNBUVAnsatzAGAktiv = true;
                                    }

                                    // The loaded code is also kept in MOldUVGZKTGCode, separate
                                    // from the editable Code property.
                                    MOldUVGZKTGCode = VersicherungDetail.AMAVEDCode;

                                    Code = VersicherungDetail.AMAVEDCode;
                                    Beschreibung = VersicherungDetail.AMAVEDBeschreibung;

                                    NichtVersichert = VersicherungDetail.AMAVEDNichtVersichert;

                                    LohnAb = VersicherungDetail.AMAVEDLohnAb;
                                    LohnBis = VersicherungDetail.AMAVEDLohnBis;

                                    BeitragMannAN = VersicherungDetail.AMAVEDBeitragANMann;
                                    BeitragMannAG = VersicherungDetail.AMAVEDBeitragAGMann;
                                    BeitragFrauAN = VersicherungDetail.AMAVEDBeitragANFrau;
                                    BeitragFrauAG = VersicherungDetail.AMAVEDBeitragAGFrau;

                                    LANr = VersicherungDetail.AMAVEDLANr;

                                    // The wage type field is locked only when a wage type is set
                                    // and the lookup for this year, insurance and detail ID
                                    // returns a count above zero.
                                    if (LANr != null && AMADBLOLohndatenMitarbeiterVersicherung.CheckExist(lLohnAOMandantContext, VersicherungDetail.AMAKJJahr, VersicherungDetail.AMAVEVersicherungID, VersicherungDetail.AMAVEDVersicherungDetailID) > 0)
                                    {
                                        LANrIsEnabled = false;
                                    }

                                    // UVGZusatz and KTG share the UVGZKTG fields, and both read
                                    // their contribution type from AMAVEDBVGBeitragsArt.
                                    if ((StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZusatz) || (StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG))
                                    {
                                        if (ListUVGZKTGBeitragsart != null)
                                        {
                                            // Find returns null when no entry has this ID, which
                                            // leaves the selection empty.
                                            UVGZKTGBeitragartSelectedItem = ListUVGZKTGBeitragsart.Find(f => f.ID == VersicherungDetail.AMAVEDBVGBeitragsArt);
                                        }
                                        UVGZKTGBerechnungsmethodeID = VersicherungDetail.AMAVEDBVGBerechnungsmethode;
                                    }

                                    if (StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG)
                                    {
                                        if (ListBVGBeitragsart != null)
                                        {
                                            BVGBeitragartSelectedItem = ListBVGBeitragsart.Find(f => f.ID == VersicherungDetail.AMAVEDBVGBeitragsArt);
                                        }

                                        // Only one method ID is kept, depending on the
                                        // contribution type. A fixed contribution keeps the
                                        // calculation method, a calculated contribution keeps the
                                        // pro-rata method, and any other type clears both.
                                        if (VersicherungDetail.AMAVEDBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag)
                                        {
                                            BVGBerechnungsmethodeID = VersicherungDetail.AMAVEDBVGBerechnungsmethode;
                                            BVGProRataMethodeID = null;
                                        }
                                        else if (VersicherungDetail.AMAVEDBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.BerechneterBeitrag)
                                        {
                                            BVGBerechnungsmethodeID = null;
                                            BVGProRataMethodeID = VersicherungDetail.AMAVEDBVGProRataMethode;
                                        }
                                        else
                                        {
                                            BVGBerechnungsmethodeID = null;
                                            BVGProRataMethodeID = null;
                                        }
                                    }

                                    // The employee share is converted to int for the editable
                                    // field.
                                    BVGAnteilANVomTotal = Convert.ToInt32(VersicherungDetail.AMAVEDBVGAnteilANVomTotal);

                                    // Only the PJ values are read here. The matching PM properties
                                    // keep the null set by InitData.
                                    BVGEintrittsschwellePJ = VersicherungDetail.AMAVEDBVGEintrittsschwellePJ;
                                    BVGKoordinationsabzugPJ = VersicherungDetail.AMAVEDBVGKoordinationsabzugPJ;
                                    BVGMinVersicherterLohnPJ = VersicherungDetail.AMAVEDBVGMinVersicherterLohnPJ;
                                    BVGMaxLohnPJ = VersicherungDetail.AMAVEDBVGMaxLohnPJ;

                                    BVGMaxLohnSicherheitsfondsPJ = VersicherungDetail.AMAVEDBVGMaxLohnSicherheitsfondsPJ;
                                    BVGMaxHoeheVerwaltungskostenPJ = VersicherungDetail.AMAVEDBVGMaxVerwaltungskostenPJ;
                                }
                            }
                        }
                        else
                        {
                            // New detail under the current insurance: it takes year and insurance
                            // ID from StartVersicherung, and MNeuModus stays true.
                            VersicherungDetail = new AMAMOLOVersicherungDetail();

                            VersicherungDetail.AMAKJJahr = StartVersicherung.AMAKJJahr;
                            VersicherungDetail.AMAVEVersicherungID = StartVersicherung.AMAVEVersicherungID;

                            // A wage type is preselected only when exactly one is available.
                            // Otherwise LANr stays null.
                            if (ListLohnart != null && ListLohnart.Count == 1)
                            {
                                LANr = ListLohnart[0].AMALALohnartNr;
                            }
                        }

                    }
                    else
                    {
                        // The passed detail counts as existing, but work is done on a deep clone,
                        // so edits change the copy and not the caller's object. LANrIsEnabled
                        // stays true in this path because no usage check is made.
                        MNeuModus = false;

                        VersicherungDetail = new AMAMOLOVersicherungDetail();
                        VersicherungDetail = pVersicherungDetail.DeepClone<AMAMOLOVersicherungDetail>();

                        MOldBetriebsteil = VersicherungDetail.AMAVEDUVGBetriebsteil;
                        Betriebsteil = VersicherungDetail.AMAVEDUVGBetriebsteil;
                        UVGBUVAnsatzAG = VersicherungDetail.AMAVEDUVGBUVAnsatzAG;
                        UVGNBUVAnsatzAG = VersicherungDetail.AMAVEDUVGNBUVAnsatzAG;
                        UVGNBUVAnsatzAN = VersicherungDetail.AMAVEDUVGNBUVAnsatzAN;
                        // No explicit reset to false is needed, because InitData has already set
                        // the flag to false.
                        if (UVGNBUVAnsatzAG > 0)
                        {
                            UVGNBUVAnsatzAGAktiv = true;
                        }

                        MOldUVGZKTGCode = VersicherungDetail.AMAVEDCode;

                        Code = VersicherungDetail.AMAVEDCode;
                        Beschreibung = VersicherungDetail.AMAVEDBeschreibung;

                        NichtVersichert = VersicherungDetail.AMAVEDNichtVersichert;

                        LohnAb = VersicherungDetail.AMAVEDLohnAb;
                        LohnBis = VersicherungDetail.AMAVEDLohnBis;

                        BeitragMannAN = VersicherungDetail.AMAVEDBeitragANMann;
                        BeitragMannAG = VersicherungDetail.AMAVEDBeitragAGMann;
                        BeitragFrauAN = VersicherungDetail.AMAVEDBeitragANFrau;
                        BeitragFrauAG = VersicherungDetail.AMAVEDBeitragAGFrau;

                        LANr = VersicherungDetail.AMAVEDLANr;

                        if ((StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZusatz) || (StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG))
                        {
                            if (ListUVGZKTGBeitragsart != null)
                            {
                                UVGZKTGBeitragartSelectedItem = ListUVGZKTGBeitragsart.Find(f => f.ID == VersicherungDetail.AMAVEDBVGBeitragsArt);
                            }
                            UVGZKTGBerechnungsmethodeID = VersicherungDetail.AMAVEDBVGBerechnungsmethode;
                        }

                        if (StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG)
                        {
                            if (ListBVGBeitragsart != null)
                            {
                                BVGBeitragartSelectedItem = ListBVGBeitragsart.Find(f => f.ID == VersicherungDetail.AMAVEDBVGBeitragsArt);
                            }
                            if (VersicherungDetail.AMAVEDBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag)
                            {
                                BVGBerechnungsmethodeID = VersicherungDetail.AMAVEDBVGBerechnungsmethode;
                                BVGProRataMethodeID = null;
                            }
                            else if (VersicherungDetail.AMAVEDBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.BerechneterBeitrag)
                            {
                                BVGBerechnungsmethodeID = null;
                                BVGProRataMethodeID = VersicherungDetail.AMAVEDBVGProRataMethode;
                            }
                            else
                            {
                                BVGBerechnungsmethodeID = null;
                                BVGProRataMethodeID = null;
                            }
                        }
                        BVGAnteilANVomTotal = Convert.ToInt32(VersicherungDetail.AMAVEDBVGAnteilANVomTotal);

                        BVGEintrittsschwellePJ = VersicherungDetail.AMAVEDBVGEintrittsschwellePJ;
                        BVGKoordinationsabzugPJ = VersicherungDetail.AMAVEDBVGKoordinationsabzugPJ;
                        BVGMinVersicherterLohnPJ = VersicherungDetail.AMAVEDBVGMinVersicherterLohnPJ;
                        BVGMaxLohnPJ = VersicherungDetail.AMAVEDBVGMaxLohnPJ;

                        BVGMaxLohnSicherheitsfondsPJ = VersicherungDetail.AMAVEDBVGMaxLohnSicherheitsfondsPJ;
                        BVGMaxHoeheVerwaltungskostenPJ = VersicherungDetail.AMAVEDBVGMaxVerwaltungskostenPJ;
                    }
                }
                else
                {
                    // No detail given: a new one is created under StartVersicherung and given
                    // defaults for the current insurance type.
                    VersicherungDetail = new AMAMOLOVersicherungDetail();

                    VersicherungDetail.AMAKJJahr = StartVersicherung.AMAKJJahr;
                    VersicherungDetail.AMAVEVersicherungID = StartVersicherung.AMAVEVersicherungID;

                    if ((StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZusatz) || (StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG))
                    {
                        // UVGZusatz and KTG start with contribution type 2, and the matching list
                        // entry is selected.
                        VersicherungDetail.AMAVEDBVGBeitragsArt = 2;
                        if (ListUVGZKTGBeitragsart != null)
                        {
                            UVGZKTGBeitragartSelectedItem = ListUVGZKTGBeitragsart.Find(f => f.ID == VersicherungDetail.AMAVEDBVGBeitragsArt);
                        }
                        UVGZKTGBerechnungsmethodeID = VersicherungDetail.AMAVEDBVGBerechnungsmethode;
                    }

                    if (StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG)
                    {
                        // BVG starts as a fixed contribution. With this value the first branch
                        // below runs and sets calculation method 1.
                        VersicherungDetail.AMAVEDBVGBeitragsArt = (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag;
                        if (ListBVGBeitragsart != null)
                        {
                            BVGBeitragartSelectedItem = ListBVGBeitragsart.Find(f => f.ID == VersicherungDetail.AMAVEDBVGBeitragsArt);
                        }
                        if (VersicherungDetail.AMAVEDBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag)
                        {
                            BVGBerechnungsmethodeID = 1;
                            BVGProRataMethodeID = null;
                        }
                        else if (VersicherungDetail.AMAVEDBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.BerechneterBeitrag)
                        {
                            BVGBerechnungsmethodeID = null;
                            BVGProRataMethodeID = 1;
                        }
                        else
                        {
                            BVGBerechnungsmethodeID = null;
                            BVGProRataMethodeID = null;
                        }
                    }
                    // A new detail starts with an employee share of 50, and all PJ limits empty.
                    BVGAnteilANVomTotal = 50;

                    BVGEintrittsschwellePJ = null;
                    BVGKoordinationsabzugPJ = null;
                    BVGMinVersicherterLohnPJ = null;
                    BVGMaxLohnPJ = null;

                    BVGMaxLohnSicherheitsfondsPJ = null;
                    BVGMaxHoeheVerwaltungskostenPJ = null;

                    if (ListLohnart != null && ListLohnart.Count == 1)
                    {
                        LANr = ListLohnart[0].AMALALohnartNr;
                    }
                }

                // Both commands re-evaluate whether they can run, now that the detail and its mode
                // have changed.
                BVGAktualisierenFrauCommand.NotifyCanExecuteChanged();
                BVGAktualisierenMannCommand.NotifyCanExecuteChanged();

                // Taken after all three paths, so it holds the share as loaded or defaulted. If an
                // exception skips this line, it keeps the null set at the start.
                MOldBVGAnteilANVomTotal = BVGAnteilANVomTotal;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Runs even after a logged exception, so NeuModus always reflects the mode
                // reached.
                NeuModus = MNeuModus;
            }
        }

        /// <summary>
        /// Hides all three field groups, then shows the one for StartVersicherungsArt. UVGZusatz
        /// and KTG share one group and differ only in their heading and code label. Any other type
        /// leaves all groups hidden.
        /// </summary>
        private void SetFelderVisibilityNachVersicherungsArt()
        {
            VisibilityBVG = false;
            VisibilityUVG = false;
            VisibilityUVGZKTG = false;

            switch (StartVersicherungsArt)
            {
                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG:
                    VisibilityUVG = true;
                    break;

                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZusatz:
                    UVGZKTGText = AOResource.TXT_UVGZ_Versicherungsloesungen;
                    TextLabelUVHZKTGCode = AOResource.TXT_UVGZCode;
                    VisibilityUVGZKTG = true;
                    break;

                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG:
                    UVGZKTGText = AOResource.TXT_KTG_Versicherungsloesungen;
                    TextLabelUVHZKTGCode = AOResource.TXT_KTGCode;
                    VisibilityUVGZKTG = true;
                    break;

                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG:
                    VisibilityBVG = true;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// The view starts as editable and becomes read-only only when the current user's security
        /// group has the NurAnzeigen activity code for this permission object. NurAnzeigenInvers is
        /// always set to the opposite of NurAnzeigen.
        /// </summary>
        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601040) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.NurAnzeigen)
            {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
        }

        /// <summary>
        /// Picks the button caption and shortcut from NurAnzeigen as it stands at call time, so
        /// SetNurAnzeigen has to run first for the text to match the user's permission.
        /// </summary>
        private void SetToolTipText()
        {
            if (NurAnzeigen)
            {
                ButtonTextAendernAnzeigen = AOResource.BUT_Anzeigen;
                ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Anzeigen_Shortcut;
            }
            else
            {
                ButtonTextAendernAnzeigen = AOResource.BUT_Aendern;
                ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Aendern_Shortcut;
            }
        }
    }
}

/*
 * Edits one insurance solution together with its BVG scale lines, split by men and women. Two
 * flags decide where a change goes. When both MNeuModus and StartVersicherungNeuModus are false,
 * the solution and its insurance are already stored, so copying and deleting scale lines write
 * straight to the database and then reload the list. When StartVersicherungNeuModus is set, the
 * change stays in memory and only MDataChanged is raised, so it is stored later with the
 * insurance. Validation runs through the string indexer, which records each result in
 * ValidProperties, and SpeichernCanExecute reads those results.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Xml;
using static GalneLor.Model.AMAMOLOVersicherungDetailBVG;
using AOMessage = GalneLor.Utilities.AOMessage;

namespace GalneLor.Lohn
{
    /// <summary>
    /// The rest of the detail editor: save and cancel, the men's and women's BVG scale lines (new,
    /// change, delete, refresh, copy), the import of a BVG solution exported from another client,
    /// handing the saved detail to the insurance editor, and validation.
    /// </summary>
    public partial class UCVersicherungDetailDetailViewModel
    {
        /// <summary>
        /// Enables saving only when the dialog is editable, something changed and the mandatory
        /// fields pass.
        /// </summary>
        public bool SpeichernCanExecute()
        {
            // Reading the indexer refreshes the ValidProperties entry of every registered
            // property. The loop runs over a copied key list, so the indexer's writes into
            // ValidProperties happen outside the enumeration of its keys.
            foreach (string lName in ValidProperties.Keys.ToList())
                _ = this[lName];
            ValidateProperties();
            // Code, Beschreibung and BVGMaxLohnPJ are checked again through the indexer, so they
            // block saving even when they have no entry in ValidProperties.
            return !NurAnzeigen && MDataChanged && AllPropertiesValid
                && string.IsNullOrEmpty(this[CodePropertyName]) && string.IsNullOrEmpty(this[BeschreibungPropertyName])
                && string.IsNullOrEmpty(this[BVGMaxLohnPJPropertyName]);
        }

        private void AbbruchExecute()
        {
            // Sent through this view model's Messenger, not WeakReferenceMessenger.Default. The
            // Close action ends the dialog without storing anything.
            Messenger.Send(new AOMessage.CloseWIVersicherungDetailDetailViewMessage(AOMessage.MessageEnumCloseAction.Close));
        }

        /// <summary>
        /// Hands the saved (or, for a new insurance, only entered) detail to the insurance editor,
        /// which puts it into the list of its insurance kind.
        /// </summary>
        private void ListeNachfuehren(AMAMOLOVersicherungDetail pVersicherungDetail)
        {
            // MNeuModus chooses Add or Set, and the final true is passed as the row-cursor flag.
            // The insurance editor's DetailInListe receives this message and picks the list by
            // StartVersicherungsArt.
            WeakReferenceMessenger.Default.Send(new AOMessage.SetOrAddInListUCVersicherungenDetailViewModelMessage(pVersicherungDetail, StartVersicherungsArt,
                MNeuModus ? AOMessage.MessageEnumListAction.Add : AOMessage.MessageEnumListAction.Set, true));
        }

        /// <summary>
        /// Text of the employee share of a scale line: a percentage for contribution type 1, an
        /// amount for type 2.
        /// </summary>
        private string SetAnteilArbeitnehmende(int pBeitragsart, double? pAnteilArbeitnehmende)
        {
            // A missing share gives an empty cell rather than "0".
            if (pAnteilArbeitnehmende == null)
                return string.Empty;
            // Type 1 with 2.5 gives "2.5000 %". Type 2, and any other type, formats as an amount
            // with two decimals, e.g. 1234.5 as "1,234.50" in an English culture.
            return pBeitragsart == 1 ? pAnteilArbeitnehmende.Value.ToString("0.0000") + " %" : pAnteilArbeitnehmende.Value.ToString("N2");
        }

        #region BVG Mann / Frau

        private bool BVGNeuMannCanExecute() => !NurAnzeigen;
        private void BVGNeuMannExecute() => StartVersicherungDetailDetailBVG(null, AMAMOEnumMannOderFrau.Mann, true);
        /// <summary>
        /// Opening a line needs no editable dialog, so lines can also be viewed in display-only
        /// mode.
        /// </summary>
        private bool BVGAendernMannCanExecute() => AktuellerBVGMann != null;
        private void BVGAendernMannExecute()
        {
            if (AktuellerBVGMann != null)
                StartVersicherungDetailDetailBVG(AktuellerBVGMann, AMAMOEnumMannOderFrau.Mann, false);
        }
        private bool BVGLoeschenMannCanExecute() => !NurAnzeigen && AktuellerBVGMann != null;
        private void BVGLoeschenMannExecute() => BVGZeileLoeschen(AktuellerBVGMann, ListBVGMaenner);
        /// <summary>
        /// Refreshing reads from the database, so it is offered only once both the insurance and
        /// this detail are stored.
        /// </summary>
        private bool BVGAktualisierenMannCanExecute() => !StartVersicherungNeuModus && !MNeuModus;
        private void BVGAktualisierenMannExecute()
        {
            ListBVGMaenner = AlleVersicherungsDetailBVGLesen(StartVersicherungDetail, AMAMOEnumMannOderFrau.Mann);
        }
        /// <summary>
        /// Copying needs a non-empty women's scale as its source.
        /// </summary>
        private bool BVGKopierenMannCanExecute() => !NurAnzeigen && ListBVGFrauen != null && ListBVGFrauen.Count > 0;

        /// <summary>
        /// Replaces the men's scale with a copy of the women's scale (the counterpart of
        /// BVGKopierenFrauExecute), asking first when men's lines exist.
        /// </summary>
        private void BVGKopierenMannExecute()
        {
            // The question appears only when men's lines would be overwritten. Its default answer,
            // No, cancels the copy.
            if (ListBVGMaenner != null && ListBVGMaenner.Count > 0
                && WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Versicherung_BVGDetail_kopieren, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.No)
                return;
            ListBVGMaenner = ListeBVGDetailKopieren(ListBVGFrauen);
            // Lines without a BVG row are left unchanged.
            foreach (AALStrukVersicherungBVGKoordinierterLohn zeile in ListBVGMaenner)
                if (zeile.VersicherungDetailBVG != null)
                    zeile.VersicherungDetailBVG.AMAVDBVGMannFrau = 1;
            // For a stored detail, the database rows are replaced the same way as the list.
            if (StartVersicherungNeuModus == false && MNeuModus == false)
            {
                using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                    // The old men's rows are deleted and saved first, so the highest ID read below
                    // no longer counts them.
                    AMADBLOVersicherungDetailBVG.Loeschen(context, StartVersicherungDetail, AMAMOEnumMannOderFrau.Mann);
                    context.SaveChanges();
                    List<AMAMOLOVersicherungDetailBVG> neu = new List<AMAMOLOVersicherungDetailBVG>();
                    int id = 0;
                    foreach (AALStrukVersicherungBVGKoordinierterLohn zeile in ListBVGMaenner.Where(z => z.VersicherungDetailBVG != null))
                    {
                        // Only the first line queries the database; the rest count up. If the
                        // highest remaining ID is 7, the lines get 8, 9 and 10.
                        id = id == 0 ? AMADBLOVersicherungDetailBVG.SelectHoechsteVersicherungDetailID(context, zeile.VersicherungDetailBVG) + 1 : id + 1;
                        zeile.VersicherungDetailBVG.AMAVEDVersicherungDetailBVGID = id;
                        neu.Add(zeile.VersicherungDetailBVG);
                    }
                    // An empty copy deletes the old rows but inserts nothing.
                    if (neu.Count > 0)
                        AMADBLOVersicherungDetailBVG.InsertList(context, neu, true);
                    context.SaveChanges();
                }
                // Reloading makes the list show the rows as they are now stored.
                ListBVGMaenner = AlleVersicherungsDetailBVGLesen(StartVersicherungDetail, AMAMOEnumMannOderFrau.Mann);
            }
            // A new insurance keeps the copy only in memory, so it must be marked for saving.
            if (StartVersicherungNeuModus)
                MDataChanged = true;
        }

        private bool BVGNeuFrauCanExecute() => !NurAnzeigen;
        private void BVGNeuFrauExecute() => StartVersicherungDetailDetailBVG(null, AMAMOEnumMannOderFrau.Frau, true);
        private bool BVGAendernFrauCanExecute() => AktuelleBVGFrau != null;
        private void BVGAendernFrauExecute()
        {
            if (AktuelleBVGFrau != null)
                StartVersicherungDetailDetailBVG(AktuelleBVGFrau, AMAMOEnumMannOderFrau.Frau, false);
        }
        private bool BVGLoeschenFrauCanExecute() => !NurAnzeigen && AktuelleBVGFrau != null;
        private void BVGLoeschenFrauExecute() => BVGZeileLoeschen(AktuelleBVGFrau, ListBVGFrauen);
        private bool BVGAktualisierenFrauCanExecute() => !StartVersicherungNeuModus && !MNeuModus;
        private void BVGAktualisierenFrauExecute()
        {
            ListBVGFrauen = AlleVersicherungsDetailBVGLesen(StartVersicherungDetail, AMAMOEnumMannOderFrau.Frau);
        }
        private bool BVGKopierenFrauCanExecute() => !NurAnzeigen && ListBVGMaenner != null && ListBVGMaenner.Count > 0;

        /// <summary>
        /// Deletes a scale line after asking; a stored detail loses the row in the database, a
        /// detail not yet stored only in the list.
        /// </summary>
        private void BVGZeileLoeschen(AALStrukVersicherungBVGKoordinierterLohn pZeile, ObservableCollection<AALStrukVersicherungBVGKoordinierterLohn> pListe)
        {
            // A missing line, or any answer but Yes, leaves everything unchanged.
            if (pZeile == null || WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_VersicherungDetail_BVG_Koordinierten_Lohn_Loeschen_Text,
                    AOResource.MSG_Box_VersicherungDetail_BVG_Koordinierten_Lohn_Loeschen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes)
                return;
            try
            {
                // The database row is deleted only when the insurance and the detail are both
                // stored and the line carries a BVG row.
                if (!StartVersicherungNeuModus && !MNeuModus && pZeile.VersicherungDetailBVG != null)
                {
                    using AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                    AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                    AMADBLOVersicherungDetailBVG.Loeschen(context, pZeile.VersicherungDetailBVG);
                    context.SaveChanges();
                }
                else if (StartVersicherungNeuModus)
                {
                    MDataChanged = true;
                }
                // Runs only after a successful database delete. An exception jumps to the catch,
                // so the line stays in the list.
                pListe.Remove(pZeile);
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so the command never fails towards the UI.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        #endregion

        #region BVG-Import

        /// <summary>
        /// A solution is imported only into a detail that is being created: its lines are stored with
        /// the detail on saving.
        /// </summary>
        private bool BVGDetailImportCanExecute() => !NurAnzeigen && (MNeuModus || StartVersicherungNeuModus);

        /// <summary>
        /// Reads a file written by the BVG export of the insurance editor (Backup/ExportBVG/Lohn) and
        /// takes over the solution's settings and its men's and women's scale lines.
        /// </summary>
        private void BVGDetailImportExecute()
        {
            try
            {
                // Only XML files are offered, and the dialog returns to its previous folder.
                DXOpenFileDialog lDialog = new DXOpenFileDialog { Filter = "xml files (*.xml)|*.xml", RestoreDirectory = true };
                // Cancelling, or an empty file name, ends the import before the wait cursor is
                // set. The finally block resets the cursor in both cases.
                if (lDialog.ShowDialog() != true || string.IsNullOrEmpty(lDialog.FileName))
                    return;
                AALGlobal.SetMouseCursorToWait();
                XmlDocument lXmlDoc = new XmlDocument();
                lXmlDoc.Load(lDialog.FileName);
                XmlNode lExport = lXmlDoc.SelectSingleNode("Backup/ExportBVG");
                // Only the first exported detail is taken. Without one, nothing changes and no
                // scale lines are read.
                AMAMOLOVersicherungDetail lDetail = AOUDatensicherung.DataFromXMLToDB<AMAMOLOVersicherungDetail>(lExport, "AMALOVersicherungDetail", AALGlobal.AALDatensicherungBereich.Lohn).FirstOrDefault();
                if (lDetail == null)
                    return;
                List<AMAMOLOVersicherungDetailBVG> lZeilen = AOUDatensicherung.DataFromXMLToDB<AMAMOLOVersicherungDetailBVG>(lExport, "AMALOVersicherungDetailBVG", AALGlobal.AALDatensicherungBereich.Lohn);

                Code = lDetail.AMAVEDCode;
                Beschreibung = lDetail.AMAVEDBeschreibung;
                LANr = lDetail.AMAVEDLANr;
                // A missing share becomes 0.
                BVGAnteilANVomTotal = Convert.ToInt32(lDetail.AMAVEDBVGAnteilANVomTotal.GetValueOrDefault());
                // If no contribution type has the exported ID, the selection becomes null.
                BVGBeitragartSelectedItem = ListBVGBeitragsart.FirstOrDefault(b => b.ID == lDetail.AMAVEDBVGBeitragsArt);
                BVGEintrittsschwellePJ = lDetail.AMAVEDBVGEintrittsschwellePJ;
                BVGKoordinationsabzugPJ = lDetail.AMAVEDBVGKoordinationsabzugPJ;
                BVGMinVersicherterLohnPJ = lDetail.AMAVEDBVGMinVersicherterLohnPJ;
                BVGMaxLohnPJ = lDetail.AMAVEDBVGMaxLohnPJ;
                BVGMaxLohnSicherheitsfondsPJ = lDetail.AMAVEDBVGMaxLohnSicherheitsfondsPJ;
                BVGMaxHoeheVerwaltungskostenPJ = lDetail.AMAVEDBVGMaxVerwaltungskostenPJ;

                // Existing lines are replaced, not merged with the imported ones.
                ListBVGMaenner.Clear();
                ListBVGFrauen.Clear();
                foreach (AMAMOLOVersicherungDetailBVG lZeile in lZeilen)
                {
                    // Imported lines take the year and insurance of the current detail, and their
                    // navigation to the exported detail is cleared.
                    lZeile.AMAKJJahr = VersicherungDetail.AMAKJJahr;
                    lZeile.AMAVEVersicherungID = VersicherungDetail.AMAVEVersicherungID;
                    lZeile.VersicherungDetail = null;
                    AddVersicherungDetailDetailBVGInListe(lZeile);
                }
                // Marks the import as a change, so saving becomes possible.
                MDataChanged = true;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        #endregion

        /// <summary>
        /// No object-level error is reported; messages come only from the per-property indexer.
        /// </summary>
        public string Error => null;

        /// <summary>
        /// UVGZ and KTG solutions need a code, a BVG solution a description; the maximum BVG salary
        /// must not lie below the minimum insured salary.
        /// </summary>
        public string this[string pName]
        {
            get
            {
                string result = null;
                // The checks are exclusive: each property name matches at most one branch.
                // BVGMaxLohnPJ is compared only when both amounts are set.
                if (pName == CodePropertyName && (StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ || StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG) && string.IsNullOrWhiteSpace(Code))
                    result = AOResource.VAL_UVGZKTGCode_Muss;
                else if (pName == BeschreibungPropertyName && StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG && string.IsNullOrWhiteSpace(Beschreibung))
                    result = AOResource.VAL_BeschreibungVersicherungsloesung_Muss;
                else if (pName == BVGMaxLohnPJPropertyName && BVGMaxLohnPJ != null && BVGMinVersicherterLohnPJ != null && BVGMaxLohnPJ < BVGMinVersicherterLohnPJ)
                    result = AOResource.VAL_BVG_MaxLohn_Groesser_MinVersicherterLohn;
                else if (pName == BetriebsteilPropertyName && StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG && string.IsNullOrWhiteSpace(Betriebsteil))
                    result = AOResource.VAL_Betriebsteil_Muss;
                // Only registered properties are recorded. Unlike the insurance editor's indexer,
                // this one leaves AllPropertiesValid alone; SpeichernCanExecute calls
                // ValidateProperties after refreshing the entries.
                if (ValidProperties != null && ValidProperties.ContainsKey(pName))
                    ValidProperties[pName] = result == null;
                return result;
            }
        }

        /// <summary>
        /// Drops the registrations on both messengers before deactivating, so a closed dialog no
        /// longer receives messages.
        /// </summary>
        public void AOCleanup()
        {
            WeakReferenceMessenger.Default.UnregisterAll(this);
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}

/*
 * Keeps the BVG limit amounts as paired yearly (PJ) and monthly (PM) values, so that editing
 * either half recalculates the other. The entries are split into men's and women's
 * coordinated-wage lists with a selected item for each, and the save command is wired to match.
 * OnLoaded fills the view model and then clears the change flags, so values set while loading do
 * not count as user edits. SpeichernExecute copies the edited fields into VersicherungDetail by
 * insurance type and asks before clearing employees' fixed BVG amounts. It then writes the record
 * and dependent wage type in one database context, updates the list and sends a close message only
 * on success.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GalneLor.Global;
using System.Collections.ObjectModel;
using System.Windows;
using GalneLor.Utilities;
using AOMessage = GalneLor.Utilities.AOMessage;
using GalneLor.Model;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Resources.Resources;
using DevExpress.Xpf.Dialogs;
using System.Diagnostics;
using GalneLor.Datenbank;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Mvvm;

namespace GalneLor.Lohn
{
    public partial class UCVersicherungDetailDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>
        /// Monthly half of the minimum insured wage pair. A new value flags MDataChangedMonatsWert
        /// and derives the yearly value through CalcJahresBeitrag. The yearly setter then sees that
        /// flag and does not recalculate the monthly value, which stops the two setters from
        /// calling each other endlessly.
        /// </summary>
        public decimal? BVGMinVersicherterLohnPM
        {
            get => _bvgMinVersicherterLohnPM;
            set
            {
                // Returning early on an equal value also ends the propagation once a derived value
                // matches what is already stored.
                if (_bvgMinVersicherterLohnPM == value)
                    return;
                _bvgMinVersicherterLohnPM = value;
                OnPropertyChanged(BVGMinVersicherterLohnPMPropertyName);
                OnPropertyChanged(BVGMinVersicherterLohnPJPropertyName);
                OnPropertyChanged(BVGMaxLohnPJPropertyName);
                OnPropertyChanged(BVGMaxLohnPMPropertyName);

                // MDataChanged marks the record as edited. OnLoaded and a successful save reset
                // it.
                MDataChanged = true;
                MDataChangedMonatsWert = true;

                // MDataChangedJahresWert is true only while a yearly setter is running, so a
                // monthly value derived from a yearly edit is not converted back. The two flags
                // are shared by every PJ/PM pair in this class.
                if (!MDataChangedJahresWert)
                    BVGMinVersicherterLohnPJ = AOUTools.CalcJahresBeitrag(BVGMinVersicherterLohnPM);

                // Cleared only after the counterpart has been set, so the counterpart's setter
                // still sees the flag.
                MDataChangedMonatsWert = false;
            }
        }

        /// <summary>
        /// Yearly half of the maximum wage pair. It mirrors the monthly setter: it flags the yearly
        /// side and derives the monthly value through CalcMonatsBeitrag with true as its second
        /// argument. Trace for setting BVGMaxLohnPM: the monthly flag is set and the yearly flag is
        /// clear, so BVGMaxLohnPJ is derived. Inside that setter the monthly flag is already set,
        /// so no monthly recalculation happens. The yearly flag is reset, and back in the monthly
        /// setter the monthly flag is reset.
        /// </summary>
        public decimal? BVGMaxLohnPJ
        {
            get => _bvgMaxLohnPJ;
            set
            {
                if (_bvgMaxLohnPJ == value)
                    return;
                _bvgMaxLohnPJ = value;
                // Raises change notifications for the minimum insured wage pair as well as for the
                // maximum pair.
                OnPropertyChanged(BVGMaxLohnPJPropertyName);
                OnPropertyChanged(BVGMaxLohnPMPropertyName);
                OnPropertyChanged(BVGMinVersicherterLohnPJPropertyName);
                OnPropertyChanged(BVGMinVersicherterLohnPMPropertyName);

                MDataChanged = true;
                MDataChangedJahresWert = true;

                // Skipped when a monthly setter is the caller, because the monthly value is then
                // the source.
                if (!MDataChangedMonatsWert)
                    BVGMaxLohnPM = AOUTools.CalcMonatsBeitrag(BVGMaxLohnPJ, true);

                MDataChangedJahresWert = false;
            }
        }

        /// <summary>
        /// Monthly maximum wage. It derives BVGMaxLohnPJ unless a yearly setter is the caller.
        /// </summary>
        public decimal? BVGMaxLohnPM
        {
            get => _bvgMaxLohnPM;
            set
            {
                if (_bvgMaxLohnPM == value)
                    return;
                _bvgMaxLohnPM = value;
                OnPropertyChanged(BVGMaxLohnPMPropertyName);
                OnPropertyChanged(BVGMaxLohnPJPropertyName);
                OnPropertyChanged(BVGMinVersicherterLohnPJPropertyName);
                OnPropertyChanged(BVGMinVersicherterLohnPMPropertyName);

                MDataChanged = true;
                MDataChangedMonatsWert = true;

                if (!MDataChangedJahresWert)
                    BVGMaxLohnPJ = AOUTools.CalcJahresBeitrag(BVGMaxLohnPM);

                MDataChangedMonatsWert = false;
            }
        }

        /// <summary>
        /// Yearly maximum wage for the security fund. It follows the same flag protocol as the
        /// other pairs but notifies only its own property name.
        /// </summary>
        public decimal? BVGMaxLohnSicherheitsfondsPJ
        {
            get => _bvgMaxLohnSicherheitsfondsPJ;
            set
            {
                if (_bvgMaxLohnSicherheitsfondsPJ == value)
                    return;
                _bvgMaxLohnSicherheitsfondsPJ = value;
                OnPropertyChanged(BVGMaxLohnSicherheitsfondsPJPropertyName);

                MDataChanged = true;
                MDataChangedJahresWert = true;

                // The derived monthly value enters its own setter, which skips the yearly
                // recalculation because MDataChangedJahresWert is still true.
                if (!MDataChangedMonatsWert)
                    BVGMaxLohnSicherheitsfondsPM = AOUTools.CalcMonatsBeitrag(BVGMaxLohnSicherheitsfondsPJ, true);

                MDataChangedJahresWert = false;
            }
        }

        /// <summary>
        /// Monthly security-fund maximum. It derives the yearly value unless it was itself derived
        /// from it.
        /// </summary>
        public decimal? BVGMaxLohnSicherheitsfondsPM
        {
            get => _bvgMaxLohnSicherheitsfondsPM;
            set
            {
                if (_bvgMaxLohnSicherheitsfondsPM == value)
                    return;
                _bvgMaxLohnSicherheitsfondsPM = value;
                OnPropertyChanged(BVGMaxLohnSicherheitsfondsPMPropertyName);

                MDataChanged = true;
                MDataChangedMonatsWert = true;

                if (!MDataChangedJahresWert)
                    BVGMaxLohnSicherheitsfondsPJ = AOUTools.CalcJahresBeitrag(BVGMaxLohnSicherheitsfondsPM);

                MDataChangedMonatsWert = false;
            }
        }

        /// <summary>
        /// Yearly maximum administrative costs. It uses the same PJ/PM synchronisation as the wage
        /// limits.
        /// </summary>
        public decimal? BVGMaxHoeheVerwaltungskostenPJ
        {
            get => _bvgMaxHoeheVerwaltungskostenPJ;
            set
            {
                if (_bvgMaxHoeheVerwaltungskostenPJ == value)
                    return;
                _bvgMaxHoeheVerwaltungskostenPJ = value;
                OnPropertyChanged(BVGMaxHoeheVerwaltungskostenPJPropertyName);

                MDataChanged = true;
                MDataChangedJahresWert = true;

                if (!MDataChangedMonatsWert)
                    BVGMaxHoeheVerwaltungskostenPM = AOUTools.CalcMonatsBeitrag(BVGMaxHoeheVerwaltungskostenPJ, true);

                MDataChangedJahresWert = false;
            }
        }

        /// <summary>
        /// Monthly maximum administrative costs. It converts to the yearly value through
        /// CalcJahresBeitrag unless a yearly setter is the caller.
        /// </summary>
        public decimal? BVGMaxHoeheVerwaltungskostenPM
        {
            get => _bvgMaxHoeheVerwaltungskostenPM;
            set
            {
                if (_bvgMaxHoeheVerwaltungskostenPM == value)
                    return;
                _bvgMaxHoeheVerwaltungskostenPM = value;
                OnPropertyChanged(BVGMaxHoeheVerwaltungskostenPMPropertyName);

                MDataChanged = true;
                MDataChangedMonatsWert = true;

                if (!MDataChangedJahresWert)
                    BVGMaxHoeheVerwaltungskostenPJ = AOUTools.CalcJahresBeitrag(BVGMaxHoeheVerwaltungskostenPM);

                MDataChangedMonatsWert = false;
            }
        }

        /// <summary>
        /// Men's coordinated-wage entries. Replacing the collection refreshes whether the command
        /// that copies to the women's side can run.
        /// </summary>
        public ObservableCollection<AALStrukVersicherungBVGKoordinierterLohn> ListBVGMaenner
        {
            get => _listBVGMaenner;
            private set
            {
                if (_listBVGMaenner == value)
                    return;
                _listBVGMaenner = value;
                OnPropertyChanged(ListBVGMaennerPropertyName);
                BVGKopierenFrauCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Selected men's entry. The change and delete commands for men depend on it, so their
        /// executability is re-evaluated on every new selection.
        /// </summary>
        public AALStrukVersicherungBVGKoordinierterLohn AktuellerBVGMann
        {
            get => _aktuellerBVGMann;
            set
            {
                if (_aktuellerBVGMann == value)
                    return;
                _aktuellerBVGMann = value;
                OnPropertyChanged(AktuellerBVGMannPropertyName);
                BVGAendernMannCommand.NotifyCanExecuteChanged();
                BVGLoeschenMannCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Women's coordinated-wage entries. Replacing the collection refreshes the command that
        /// copies to the men's side.
        /// </summary>
        public ObservableCollection<AALStrukVersicherungBVGKoordinierterLohn> ListBVGFrauen
        {
            get => _listBVGFrauen;
            private set
            {
                if (_listBVGFrauen == value)
                    return;
                _listBVGFrauen = value;
                OnPropertyChanged(ListBVGFrauenPropertyName);
                BVGKopierenMannCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Selected women's entry. It re-evaluates the women's change and delete commands.
        /// </summary>
        public AALStrukVersicherungBVGKoordinierterLohn AktuelleBVGFrau
        {
            get => _aktuelleBVGFrau;
            set
            {
                if (_aktuelleBVGFrau == value)
                    return;
                _aktuelleBVGFrau = value;
                OnPropertyChanged(AktuelleBVGFrauPropertyName);
                BVGAendernFrauCommand.NotifyCanExecuteChanged();
                BVGLoeschenFrauCommand.NotifyCanExecuteChanged();
            }
        }

        public TextWrapping HelpTextWrapping
        {
            get => _helpTextWrappping;
            set
            {
                if (_helpTextWrappping == value)
                    return;
                _helpTextWrappping = value;
                OnPropertyChanged(HelpTextWrappingPropertyName);
            }
        }

        /// <summary>
        /// Only notifies the view. The value itself is assigned elsewhere.
        /// </summary>
        public bool AllPropertiesValid
        {
            get => _allPropertiesValid;
            set
            {
                if (_allPropertiesValid == value)
                    return;
                _allPropertiesValid = value;
                OnPropertyChanged(AllPropertiesValidPropertyName);
            }
        }

        /// <summary>
        /// Prepares the view model when the view loads. Any exception is written to the global log
        /// and not rethrown, so a failed load leaves the view open in whatever state was reached.
        /// </summary>
        private void OnLoaded()
        {
            try
            {
                // Unregistering first keeps a repeated load from registering a second handler for
                // the same message on this recipient.
                WeakReferenceMessenger.Default.Unregister<AOMessage.SetOrAddInListUCVersicherungDetailBVGViewModelMessage>(this);
                WeakReferenceMessenger.Default.Register<AOMessage.SetOrAddInListUCVersicherungDetailBVGViewModelMessage>(this, (r, m) =>
                {
                    // Set replaces an existing BVG entry and AddInList appends a new one. Any
                    // other list action is ignored.
                    if (m.ListAction == AOMessage.MessageEnumListAction.Set)
                        SetVersicherungDetailDetailBVGInListe(m.VersicherungsDetailBVG, true);
                    else if (m.ListAction == AOMessage.MessageEnumListAction.AddInList)
                        AddVersicherungDetailDetailBVGInListe(m.VersicherungsDetailBVG);
                });

                // Edit mode stays off while the wage types and the detail record are read, and is
                // switched on only afterwards.
                MDataEditModus = false;
                EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

                ListLohnartLesen();
                GetVersicherungDetail(StartVersicherungDetail);

                MDataEditModus = true;
                // Reset after loading, because the property setters used by GetVersicherungDetail
                // mark the record as changed.
                MDataChanged = false;
                MDataChangedJahresWert = false;
                MDataChangedMonatsWert = false;

                // Starts with the help panel closed and no help button remembered.
                HelpContentIsVisible = false;
                HelpContent = null;
                mFirstHelpButton = string.Empty;

                // Field visibility is set before read-only mode, tooltips, title and focus, since
                // these follow the loaded insurance type.
                SetFelderVisibilityNachVersicherungsArt();

                SetNurAnzeigen();

                SetToolTipText();
                SetTitel();

                SetFocus();
            }
            catch (Exception e)
            {
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Copies the edited values into VersicherungDetail and persists them, unless the record is
        /// a new insurance's detail. A stop flag decides whether the change flags are reset and the
        /// close message is sent. It is set when the user declines clearing employees' fixed
        /// amounts or when an exception occurs.
        /// </summary>
        private void SpeichernExecute()
        {
            AALGlobal.SetMouseCursorToWait();
            bool stopSpeichern = false;

            // Turns edit mode off before the copy. It is not turned back on here, because on
            // success the view is closed.
            MDataEditModus = false;

            VersicherungDetail.AMAVEDUVGBetriebsteil = Betriebsteil;
            VersicherungDetail.AMAVEDUVGBUVAnsatzAG = UVGBUVAnsatzAG;
            VersicherungDetail.AMAVEDUVGNBUVAnsatzAG = UVGNBUVAnsatzAG;
            VersicherungDetail.AMAVEDUVGNBUVAnsatzAN = UVGNBUVAnsatzAN;

            VersicherungDetail.AMAVEDCode = Code;
            VersicherungDetail.AMAVEDBeschreibung = Beschreibung.Trim();
            // Every BVG-specific column is cleared first, so after a type change only the fields
            // of the current insurance type and contribution type are stored.
            VersicherungDetail.AMAVEDNichtVersichert = null;
            VersicherungDetail.AMAVEDLohnAb = LohnAb;
            VersicherungDetail.AMAVEDLohnBis = LohnBis;
            VersicherungDetail.AMAVEDBeitragANMann = BeitragMannAN;
            VersicherungDetail.AMAVEDBeitragAGMann = BeitragMannAG;
            VersicherungDetail.AMAVEDBeitragANFrau = BeitragFrauAN;
            VersicherungDetail.AMAVEDBeitragAGFrau = BeitragFrauAG;
            VersicherungDetail.AMAVEDLANr = LANr;

            VersicherungDetail.AMAVEDBVGBeitragsArt = null;
            VersicherungDetail.AMAVEDBVGBerechnungsmethode = null;
            VersicherungDetail.AMAVEDBVGProRataMethode = null;
            VersicherungDetail.AMAVEDBVGAnteilANVomTotal = null;
            VersicherungDetail.AMAVEDBVGEintrittsschwellePJ = null;
            VersicherungDetail.AMAVEDBVGKoordinationsabzugPJ = null;
            VersicherungDetail.AMAVEDBVGMinVersicherterLohnPJ = null;
            VersicherungDetail.AMAVEDBVGMaxLohnPJ = null;
            VersicherungDetail.AMAVEDBVGMaxLohnSicherheitsfondsPJ = null;
            VersicherungDetail.AMAVEDBVGMaxVerwaltungskostenPJ = null;
            VersicherungDetail.AMAMOListVersicherungDetailBVG = null;

            // UVG and UVGZ reuse the BVG contribution-type and calculation-method columns for
            // their own selection.
            if (StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG ||
                StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ)
            {
                if (UVGZKTGBeitragartSelectedItem != null)
                    VersicherungDetail.AMAVEDBVGBeitragsArt = UVGZKTGBeitragartSelectedItem.ID;

                VersicherungDetail.AMAVEDBVGBerechnungsmethode = UVGZKTGBerechnungsmethodeID;
            }

            if (StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG)
            {
                VersicherungDetail.AMAVEDBVGAnteilANVomTotal = BVGAnteilANVomTotal;

                if (BVGBeitragartSelectedItem != null)
                    VersicherungDetail.AMAVEDBVGBeitragsArt = BVGBeitragartSelectedItem.ID;

                // A fixed contribution stores the calculation method, a calculated contribution
                // stores the pro-rata method, and any other contribution type stores neither.
                if (VersicherungDetail.AMAVEDBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag)
                    VersicherungDetail.AMAVEDBVGBerechnungsmethode = BVGBerechnungsmethodeID;
                else if (VersicherungDetail.AMAVEDBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.BerechneterBeitrag)
                    VersicherungDetail.AMAVEDBVGProRataMethode = BVGProRataMethodeID;
                else
                {
                    VersicherungDetail.AMAVEDBVGBerechnungsmethode = null;
                    VersicherungDetail.AMAVEDBVGProRataMethode = null;
                }

                // Only a calculated contribution keeps the threshold, deduction and limit values.
                // Only the yearly (PJ) halves are persisted, and the monthly ones are derived from
                // them.
                if (VersicherungDetail.AMAVEDBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.BerechneterBeitrag)
                {
                    VersicherungDetail.AMAVEDBVGEintrittsschwellePJ = BVGEintrittsschwellePJ;
                    VersicherungDetail.AMAVEDBVGKoordinationsabzugPJ = BVGKoordinationsabzugPJ;
                    VersicherungDetail.AMAVEDBVGMinVersicherterLohnPJ = BVGMinVersicherterLohnPJ;
                    VersicherungDetail.AMAVEDBVGMaxLohnPJ = BVGMaxLohnPJ;
                    VersicherungDetail.AMAVEDBVGMaxLohnSicherheitsfondsPJ = BVGMaxLohnSicherheitsfondsPJ;
                    VersicherungDetail.AMAVEDBVGMaxVerwaltungskostenPJ = BVGMaxHoeheVerwaltungskostenPJ;

                    // In new mode the BVG detail rows are rebuilt from both lists and numbered
                    // consecutively, men first. Example: two men and three women give IDs 1 and 2
                    // for the men, then 3, 4 and 5 for the women.
                    if (StartVersicherungNeuModus || MNeuModus)
                    {
                        int indexBVG = 1;

                        if (VersicherungDetail.AMAMOListVersicherungDetailBVG == null)
                            VersicherungDetail.AMAMOListVersicherungDetailBVG = new();
                        else
                            VersicherungDetail.AMAMOListVersicherungDetailBVG.Clear();

                        if(ListBVGMaenner is not null)
                        {
                            foreach (AALStrukVersicherungBVGKoordinierterLohn detailBVG in ListBVGMaenner)
                            {
                                // Each row is stamped with the parent's year, insurance ID and
                                // detail ID, so that it belongs to the record being saved.
                                detailBVG.VersicherungDetailBVG.AMAKJJahr = VersicherungDetail.AMAKJJahr;
                                detailBVG.VersicherungDetailBVG.AMAVEVersicherungID = VersicherungDetail.AMAVEVersicherungID;
                                detailBVG.VersicherungDetailBVG.AMAVEDVersicherungDetailID= VersicherungDetail.AMAVEDVersicherungDetailID;
                                detailBVG.VersicherungDetailBVG.AMAVEDVersicherungDetailBVGID = indexBVG;

                                VersicherungDetail.AMAMOListVersicherungDetailBVG.Add(detailBVG.VersicherungDetailBVG);
                                indexBVG++;
                            }
                        }

                        if (ListBVGFrauen is not null)
                        {
                            foreach (AALStrukVersicherungBVGKoordinierterLohn detailBVG in ListBVGFrauen)
                            {
                                detailBVG.VersicherungDetailBVG.AMAKJJahr = VersicherungDetail.AMAKJJahr;
                                detailBVG.VersicherungDetailBVG.AMAVEVersicherungID = VersicherungDetail.AMAVEVersicherungID;
                                detailBVG.VersicherungDetailBVG.AMAVEDVersicherungDetailID = VersicherungDetail.AMAVEDVersicherungDetailID;
                                detailBVG.VersicherungDetailBVG.AMAVEDVersicherungDetailBVGID = indexBVG;

                                VersicherungDetail.AMAMOListVersicherungDetailBVG.Add(detailBVG.VersicherungDetailBVG);
                                indexBVG++;
                            }
                        }
                    }
                }
            }

            try
            {
                // For a detail of a new insurance no database context is opened. The record only
                // goes to ListeNachfuehren below.
                if (!StartVersicherungNeuModus)
                {
                    using (AOMandantLohnContextCore contextLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(contextLohn);

                        // For an existing BVG detail with a fixed contribution, a change of the
                        // employee share between zero and non-zero makes employees' fixed amounts
                        // inconsistent.
                        if (!NeuModus && StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG)
                        {
                            if(VersicherungDetail.AMAVEDBVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag)
                            {
                                // The employee share drops to zero. Employees whose fixed employee
                                // amount is set are counted, and the user must confirm that those
                                // amounts will be cleared.
                                if(BVGAnteilANVomTotal == 0 && MOldBVGAnteilANVomTotal != 0)
                                {
                                    List<AMAMOLOMitarbeiterVersicherung> lstAMAMVBVGFixerBetragAN = new(AMADBLOMitarbeiterVersicherung.SelectAllBVG(contextLohn, VersicherungDetail));

                                    if (lstAMAMVBVGFixerBetragAN is not null && lstAMAMVBVGFixerBetragAN.Count > 0)
                                    {
                                        lstAMAMVBVGFixerBetragAN = new(lstAMAMVBVGFixerBetragAN.Where(w => w.AMAMVBVGFixerBetragAN != null));

                                        if (lstAMAMVBVGFixerBetragAN is not null && lstAMAMVBVGFixerBetragAN.Count > 0)
                                        {
                                            // Saving is stopped unless the user answers Yes. No is
                                            // the dialog's default result.
                                            stopSpeichern = true;

                                            // The wait cursor is removed while the dialog is open
                                            // and restored afterwards.
                                            AALGlobal.SetMouseCursorToNull();
                                            if (WinUIMessageBox.Show(Application.Current.MainWindow, string.Format(AOResource.MSG_Box_BVG_ArbeitnehmerAnteil_auf_Null_setzen, lstAMAMVBVGFixerBetragAN.Count.ToString()), AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                                                stopSpeichern = false;
                                            AALGlobal.SetMouseCursorToWait();

                                            if(!stopSpeichern)
                                            {
                                                // Each affected employee's fixed employee amount is
                                                // set to null and updated in the same context before
                                                // the detail is saved.
                                                foreach (AMAMOLOMitarbeiterVersicherung detail in lstAMAMVBVGFixerBetragAN)
                                                {
                                                    detail.AMAMVBVGFixerBetragAN = null;
                                                    AMADBLOMitarbeiterVersicherung.Update(contextLohn, detail, false);
                                                }
                                            }
                                        }
                                    }
                                }
                                else if(MOldBVGAnteilANVomTotal == 0 && BVGAnteilANVomTotal != 0)
                                {
                                    List<AMAMOLOMitarbeiterVersicherung> lstAMAMVBVGFixerBetragAG = new(AMADBLOMitarbeiterVersicherung.SelectAllBVG(contextLohn, VersicherungDetail));

                                    if (lstAMAMVBVGFixerBetragAG is not null && lstAMAMVBVGFixerBetragAG.Count > 0)
                                    {
                                        lstAMAMVBVGFixerBetragAG = new(lstAMAMVBVGFixerBetragAG.Where(w => w.AMAMVBVGFixerBetragAG != null));

                                        if (lstAMAMVBVGFixerBetragAG is not null && lstAMAMVBVGFixerBetragAG.Count > 0)
                                        {
                                            stopSpeichern = true;

                                            AALGlobal.SetMouseCursorToNull();
                                            if (WinUIMessageBox.Show(Application.Current.MainWindow, string.Format(AOResource.MSG_Box_BVG_ArbeitgeberAnteil_NichtMehr_100, lstAMAMVBVGFixerBetragAG.Count.ToString()), AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                                                stopSpeichern = false;
                                            AALGlobal.SetMouseCursorToWait();

                                            if(!stopSpeichern)
                                            {
                                                foreach (AMAMOLOMitarbeiterVersicherung detail in lstAMAMVBVGFixerBetragAG)
                                                {
                                                    detail.AMAMVBVGFixerBetragAG = null;
                                                    AMADBLOMitarbeiterVersicherung.Update(contextLohn, detail, false);
                                                }                                                
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Reached with stopSpeichern false when no confirmation was needed or the
                        // user agreed. Otherwise nothing is inserted and SaveChanges is not
                        // called.
                        if(!stopSpeichern)
                        {
                            // MNeuModus decides between inserting and updating the detail record.
                            AMADBLOVersicherungDetail.InsertOderUpdate(contextLohn, VersicherungDetail, MNeuModus);

                            // Both the wage type number and a contribution type are needed to look
                            // up and update the linked wage type.
                            if (VersicherungDetail.AMAVEDLANr.HasValue && VersicherungDetail.AMAVEDBVGBeitragsArt.HasValue)
                            {
                                AMAMOLOLohnart lohnart = AMADBLOLohnart.SelectOne(contextLohn, new AMAMOLOLohnart { AMAKJJahr = VersicherungDetail.AMAKJJahr, AMALALohnartNr = (int)VersicherungDetail.AMAVEDLANr });
                                if (lohnart is not null)
                                {
                                    // The contribution type is copied only to automatically
                                    // generated, automatically calculated wage types with one of
                                    // the three BVG-related sub-types. Any other wage type is left
                                    // as it is.
                                    if (lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.AutomatischGenerierterLohn &&
                                        lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Automatisch &&
                                       (lohnart.AMALABerechnungsAutoGenSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.BVGAGAnteil ||
                                        lohnart.AMALABerechnungsAutoGenSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.BVGAnteil ||
                                        lohnart.AMALABerechnungsAutoGenSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.BVGUVGNBUVAN))
                                    {
                                        lohnart.AMALABVGBeitragsArt = VersicherungDetail.AMAVEDBVGBeitragsArt;
                                        AMADBLOLohnart.Update(contextLohn, lohnart, false);
                                    }
                                }
                            }

                            // Committed once, after the detail, employee and wage type updates,
                            // all through the same context.
                            contextLohn.SaveChanges();
                        }
                    }
                }
                
                // The in-memory list is updated for new-insurance details too, although nothing
                // was written to the database for them.
                if (!stopSpeichern)
                    ListeNachfuehren(VersicherungDetail);
            }
            catch (Exception e)
            {
                // Any failure counts as a stopped save, so the flags stay set and the view does
                // not close.
                stopSpeichern = true;
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
            finally
            {
                // The change flags are cleared only after a successful save. The cursor is reset
                // in every case.
                if (!stopSpeichern)
                {
                    MDataChanged = false;
                    MDataChangedJahresWert = false;
                    MDataChangedMonatsWert = false;
                }

                AALGlobal.SetMouseCursorToNull();
            }

            // Only a completed save closes the detail view, with Save as the close action.
            if (!stopSpeichern)
                Messenger.Send(new AOMessage.CloseWIVersicherungDetailDetailViewMessage(AOMessage.MessageEnumCloseAction.Save));
        }
    }
}

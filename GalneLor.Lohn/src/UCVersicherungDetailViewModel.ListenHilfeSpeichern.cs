/*
 * Holds the insurance editor's bindable state: the selected row and the list for FAK rates and for
 * each insurance kind, the UVG maximum-salary range, the help popup and the validation flag. Each
 * setter ignores an equal value and raises its change notification. Of the setters shown, only the
 * two UVG amounts also set MDataChanged. OnLoaded registers the message handlers through which the
 * detail dialogs return their rows, then fills the fields from StartVersicherung. SpeichernExecute
 * writes the fields back and stores the insurance, and for a new insurance DetailsSpeichern also
 * stores every collected row.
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
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// The rest of the insurance editor: the detail lists of the insurance (FAK rates, UVG, UVGZ,
    /// KTG and BVG solutions), the help popup, loading, saving and validation. A new insurance keeps
    /// its detail rows in memory (the detail dialogs run in StartVersicherungNeuModus) and writes
    /// them together with the insurance.
    /// </summary>
    public partial class UCVersicherungDetailViewModel
    {
        /// <summary>
        /// The FAK rate row selected in its grid; selecting does not count as a change.
        /// </summary>
        public AMAMOLOVersicherungFAKAnsatz AktuelleFAKAnsatz
        {
            get => _aktuelleFAKAnsatz;
            set
            {
                // Equals compares the old and new value, so setting the same row again raises no
                // notification.
                if (Equals(_aktuelleFAKAnsatz, value))
                    return;
                _aktuelleFAKAnsatz = value;
                OnPropertyChanged(AktuelleFAKAnsatzPropertyName);
            }
        }

        /// <summary>
        /// Filled by loading and by the FAK rate messages registered in OnLoaded. For a new
        /// insurance, DetailsSpeichern stores it row by row.
        /// </summary>
        public ObservableCollection<AMAMOLOVersicherungFAKAnsatz> ListFAKAnsatz
        {
            get => _listFAKAnsatz;
            set
            {
                if (Equals(_listFAKAnsatz, value))
                    return;
                _listFAKAnsatz = value;
                OnPropertyChanged(ListFAKAnsatzPropertyName);
            }
        }

        /// <summary>
        /// Start of the UVG maximum-salary range. Changing it marks the insurance as changed.
        /// </summary>
        public decimal? UVGHoechstlohnVon
        {
            get => _uvgHoechstlohnVon;
            set
            {
                if (Equals(_uvgHoechstlohnVon, value))
                    return;
                _uvgHoechstlohnVon = value;
                OnPropertyChanged(UVGHoechstlohnVonPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// End of the range; the indexer reports an error when it lies below UVGHoechstlohnVon.
        /// </summary>
        public decimal? UVGHoechstlohnBis
        {
            get => _uVGHoechstlohnBis;
            set
            {
                if (Equals(_uVGHoechstlohnBis, value))
                    return;
                _uVGHoechstlohnBis = value;
                OnPropertyChanged(UVGHoechstlohnBisPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// The selected UVG solution. Like the other selection properties, it does not mark the
        /// insurance as changed.
        /// </summary>
        public AMAMOLOVersicherungDetail AktuelleUVG
        {
            get => _aktuelleUVG;
            set
            {
                if (Equals(_aktuelleUVG, value))
                    return;
                _aktuelleUVG = value;
                OnPropertyChanged(AktuelleUVGPropertyName);
            }
        }

        /// <summary>
        /// The UVG, UVGZ, KTG and BVG lists are kept up to date by DetailInListe and stored by
        /// DetailsSpeichern for a new insurance.
        /// </summary>
        public ObservableCollection<AMAMOLOVersicherungDetail> ListUVG
        {
            get => _listUVG;
            set
            {
                if (Equals(_listUVG, value))
                    return;
                _listUVG = value;
                OnPropertyChanged(ListUVGPropertyName);
            }
        }

        public AMAMOLOVersicherungDetail AktuelleUVGZ
        {
            get => _aktuelleUVGZ;
            set
            {
                if (Equals(_aktuelleUVGZ, value))
                    return;
                _aktuelleUVGZ = value;
                OnPropertyChanged(AktuelleUVGZPropertyName);
            }
        }

        public ObservableCollection<AMAMOLOVersicherungDetail> ListUVGZ
        {
            get => _listUVGZ;
            set
            {
                if (Equals(_listUVGZ, value))
                    return;
                _listUVGZ = value;
                OnPropertyChanged(ListUVGZPropertyName);
            }
        }

        public AMAMOLOVersicherungDetail AktuelleKTG
        {
            get => _aktuelleKTG;
            set
            {
                if (Equals(_aktuelleKTG, value))
                    return;
                _aktuelleKTG = value;
                OnPropertyChanged(AktuelleKTGPropertyName);
            }
        }

        public ObservableCollection<AMAMOLOVersicherungDetail> ListKTG
        {
            get => _listKTG;
            set
            {
                if (Equals(_listKTG, value))
                    return;
                _listKTG = value;
                OnPropertyChanged(ListKTGPropertyName);
            }
        }

        public AMAMOLOVersicherungDetail AktuelleBVG
        {
            get => _aktuelleBVG;
            set
            {
                if (Equals(_aktuelleBVG, value))
                    return;
                _aktuelleBVG = value;
                OnPropertyChanged(AktuelleBVGPropertyName);
            }
        }

        public ObservableCollection<AMAMOLOVersicherungDetail> ListBVG
        {
            get => _listBVG;
            set
            {
                if (Equals(_listBVG, value))
                    return;
                _listBVG = value;
                OnPropertyChanged(ListBVGPropertyName);
            }
        }

        /// <summary>
        /// Set by ShowHelp to the element that raised the help event, so the popup opens next to
        /// it.
        /// </summary>
        public UIElement HelpPlacementTarget
        {
            get => _helpPlacementTarget;
            set
            {
                if (Equals(_helpPlacementTarget, value))
                    return;
                _helpPlacementTarget = value;
                OnPropertyChanged(HelpPlacementTargetPropertyName);
            }
        }

        /// <summary>
        /// ShowHelp first sets this to false, then to true, so an already open popup is closed and
        /// shown again at the new target.
        /// </summary>
        public bool HelpIsOpen
        {
            get => _helpIsOpen;
            set
            {
                if (Equals(_helpIsOpen, value))
                    return;
                _helpIsOpen = value;
                OnPropertyChanged(HelpIsOpenPropertyName);
            }
        }

        public Style HelpStyle
        {
            get => _helpStyle;
            set
            {
                if (Equals(_helpStyle, value))
                    return;
                _helpStyle = value;
                OnPropertyChanged(HelpStylePropertyName);
            }
        }

        /// <summary>
        /// Holds the AALStrukHelp built by ShowHelp.
        /// </summary>
        public object HelpContent
        {
            get => _helpContent;
            set
            {
                if (Equals(_helpContent, value))
                    return;
                _helpContent = value;
                OnPropertyChanged(HelpContentPropertyName);
            }
        }

        public string HelpText
        {
            get => _helpText;
            set
            {
                if (Equals(_helpText, value))
                    return;
                _helpText = value;
                OnPropertyChanged(HelpTextPropertyName);
            }
        }

        public bool HelpContentIsVisible
        {
            get => _helpContentIsVisible;
            set
            {
                if (Equals(_helpContentIsVisible, value))
                    return;
                _helpContentIsVisible = value;
                OnPropertyChanged(HelpContentIsVisiblePropertyName);
            }
        }

        public TextWrapping HelpTextWrapping
        {
            get => _helpTextWrappping;
            set
            {
                if (Equals(_helpTextWrappping, value))
                    return;
                _helpTextWrappping = value;
                OnPropertyChanged(HelpTextWrappingPropertyName);
            }
        }

        /// <summary>
        /// Recomputed by the indexer each time a registered property is checked.
        /// </summary>
        public bool AllPropertiesValid
        {
            get => _allPropertiesValid;
            set
            {
                if (Equals(_allPropertiesValid, value))
                    return;
                _allPropertiesValid = value;
                OnPropertyChanged(AllPropertiesValidPropertyName);
            }
        }

        public string NullText
        {
            get => _nullText;
            set
            {
                if (Equals(_nullText, value))
                    return;
                _nullText = value;
                OnPropertyChanged(NullTextPropertyName);
            }
        }

        private void OnLoaded()
        {
            try
            {
                // Detail dialogs report their saved rows here; Set replaces the current row of the
                // list of that insurance kind, Add appends.
                WeakReferenceMessenger.Default.Unregister<SetOrAddInListUCVersicherungDetailFAKAnsatzViewModelMessage>(this);
                // The Set branch replaces the current row of the FAK list, and the Add branch
                // appends. Any other action is ignored.
                WeakReferenceMessenger.Default.Register<SetOrAddInListUCVersicherungDetailFAKAnsatzViewModelMessage>(this, (r, m) =>
                {
                    if (m.ListAction == MessageEnumListAction.Set)
                        SetVersicherungDetailFAKAnsatzInListe(m.VersicherungFAKAnsatz, m.RowCursorSetzen);
                    else if (m.ListAction == MessageEnumListAction.Add)
                        AddVersicherungDetailFAKAnsatzInListe(m.VersicherungFAKAnsatz);
                });
                // Rows from the UVG, UVGZ, KTG and BVG detail dialogs, sent by their
                // ListeNachfuehren, go through DetailInListe. Unregistering first avoids a
                // duplicate registration, which the CommunityToolkit messenger rejects when Loaded
                // fires again.
                WeakReferenceMessenger.Default.Unregister<SetOrAddInListUCVersicherungenDetailViewModelMessage>(this);
                WeakReferenceMessenger.Default.Register<SetOrAddInListUCVersicherungenDetailViewModelMessage>(this, (r, m) => DetailInListe(m));

                // Lets Enter move the focus like Tab when the user's configuration asks for it.
                EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
                GetVersicherung(StartVersicherung);
                SetAllFelderVisibilityNachVersicherungsArt();
                SetNurAnzeigen();
                SetToolTipText();
                SetTitel();
                // Loading goes through setters that mark changes, such as the UVG amounts, so the
                // flag is cleared once all fields are filled.
                MDataChanged = false;
                // The first visible mandatory field gets the focus: the insurer number where the
                // kind shows it, otherwise the name.
                WeakReferenceMessenger.Default.Send(new SetFocusEelementUCVersicherungDetailViewMessage(VisibilityVersichererNr ? "textVersichererNr" : "textName"));
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        private void DetailInListe(SetOrAddInListUCVersicherungenDetailViewModelMessage m)
        {
            // Every action except Set is treated as Add.
            bool set = m.ListAction == MessageEnumListAction.Set;
            // Kinds other than the four listed change no list.
            switch (m.VersicherungArt)
            {
                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG:
                    if (set) SetVersicherungDetailUVGInListe(m.VersicherungDetail, m.RowCursorSetzen); else AddVersicherungDetailUVGInListe(m.VersicherungDetail);
                    break;
                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ:
                    if (set) SetVersicherungDetailUVGZInListe(m.VersicherungDetail, m.RowCursorSetzen); else AddVersicherungDetailUVGZInListe(m.VersicherungDetail);
                    break;
                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG:
                    if (set) SetVersicherungDetailKTGInListe(m.VersicherungDetail, m.RowCursorSetzen); else AddVersicherungDetailKTGInListe(m.VersicherungDetail);
                    break;
                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG:
                    if (set) SetVersicherungDetailBVGInListe(m.VersicherungDetail, m.RowCursorSetzen); else AddVersicherungDetailBVGInListe(m.VersicherungDetail);
                    break;
            }
            // Only a new insurance becomes dirty here, because its rows exist only in memory until
            // SpeichernExecute. A stored insurance's rows are stored by their own dialogs.
            if (MNeuModus)
                MDataChanged = true;
        }

        public bool SpeichernCanExecute()
        {
            // Checks the four rules directly through the indexer. Each call also updates
            // ValidProperties and AllPropertiesValid for registered names, which
            // InitValidateDictonary limits to the name.
            return !NurAnzeigen && MDataChanged && string.IsNullOrEmpty(this[NamePropertyName])
                && string.IsNullOrEmpty(this[VersichererNrPropertyName]) && string.IsNullOrEmpty(this[MitgiederNrPropertyName])
                && string.IsNullOrEmpty(this[UVGHoechstlohnBisPropertyName]);
        }

        /// <summary>
        /// Writes the fields into the insurance (the reverse of GetVersicherung) and stores it; a new
        /// insurance also stores the detail rows entered meanwhile. The list of insurances is told
        /// through SetOrAddInListUCVersicherungenViewModelMessage, then the dialog closes.
        /// </summary>
        public void SpeichernExecute()
        {
            // Repeats the check, so calling this method directly cannot store an invalid or
            // unchanged insurance.
            if (!SpeichernCanExecute())
                return;
            try
            {
                AALGlobal.SetMouseCursorToWait();
                Versicherung.AMAVEVersichererNr = VersichererNr;
                Versicherung.AMAVESubNr = SubNr;
                Versicherung.AMAVEMitgliedNr = MitgiederNr;
                Versicherung.AMAVEVertragsNr = VertragsNr;
                Versicherung.AMAVEKundenNr = KundenNr;
                Versicherung.AMAVEBuchungskreis = Buchungskreis;
                Versicherung.AMAVEName = Name;
                Versicherung.AMAVEZusatz = Zusatz;
                Versicherung.AMAVEStrasse = Strasse;
                Versicherung.AMAVEPostfach = Postfach;
                Versicherung.AMAVELokalitaet = Lokalitaet;
                Versicherung.AMAVELandCD = LandCD;
                Versicherung.AMAVEOrdnungsNrPlz = OrdnungsNrPlz;
                // Postal code and place are stored only without an OrdnungsNrPlz (null or 0). With
                // OrdnungsNrPlz 12, both are written as null.
                Versicherung.AMAVEPlz = OrdnungsNrPlz == null || OrdnungsNrPlz == 0 ? Plz : null;
                Versicherung.AMAVEOrt = OrdnungsNrPlz == null || OrdnungsNrPlz == 0 ? Ort : null;
                Versicherung.AMAVESachbearbeiterName = SachbearbeiterName;
                Versicherung.AMAVESachbearbeiterEMail = SachbearbeiterEMail;
                Versicherung.AMAVESachbearbeiterTelefon = SachbearbeiterTelefon;
                Versicherung.AMAVEAHVMannAlterAb = AHVALVMannAlterAb;
                Versicherung.AMAVEAHVMannAlterBis = AHVALVMannAlterBis;
                Versicherung.AMAVEAHVFrauAlterAb = AHVALVFrauAlterAb;
                Versicherung.AMAVEAHVFrauAlterBis = AHVALVFrauAlterBis;
                Versicherung.AMAVEAHVBeitragAG = AHVBeitragAG;
                Versicherung.AMAVEAHVBeitragAN = AHVBeitragAN;
                Versicherung.AMAVEAHVFreiBetragProJahr = AHVFreibetrag;
                Versicherung.AMAVEAHVLANr = AHVLANr;
                Versicherung.AMAVEALVBeitragAG = ALVBeitragAG;
                Versicherung.AMAVEALVBeitragAN = ALVBeitragAN;
                Versicherung.AMAVEALVHoechstLohnVonProJahr = ALVHoechstlohnVon;
                Versicherung.AMAVEALVHoechstLohnBisProJahr = ALVHoechstlohnBis;
                Versicherung.AMAVEALVLANr = ALVLANr;
                Versicherung.AMAVEALVZBeitragAktiv = ALVZBeitragAktiv;
                Versicherung.AMAVEALVZObergrenzeAktiv = ALVZObergrenzeAktiv;
                Versicherung.AMAVEALVZBeitragAG = ALVZBeitragAG;
                Versicherung.AMAVEALVZBeitragAN = ALVZBeitragAN;
                Versicherung.AMAVEALVZHoechstLohnVonProJahr = ALVZHoechstlohnVon;
                Versicherung.AMAVEALVZHoechstLohnBisProJahr = ALVZHoechstlohnBis;
                Versicherung.AMAVEALVZLANr = ALVZLANr;
                Versicherung.AMAVEUVGHoechstLohnVonProJahr = UVGHoechstlohnVon;
                Versicherung.AMAVEUVGHoechstLohnBisProJahr = UVGHoechstlohnBis;
                Versicherung.AMAVEFAKZulageProRataBerechnen = FAKZulageProRataBerechnen;

                // The mode is captured before MNeuModus is reset, because it still decides on
                // storing the rows and on the list action afterwards.
                bool neu = MNeuModus;
                using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                    AMADBLOVersicherung.InsertOderUpdate(context, Versicherung, neu);
                    // The insurance is saved first, so DetailsSpeichern can copy its year and ID
                    // into every row.
                    context.SaveChanges();
                    if (neu)
                        DetailsSpeichern(context);
                }
                // Reached only after storing succeeds. On an exception the flags stay, the catch
                // logs the error and the dialog stays open.
                MNeuModus = false;
                MDataChanged = false;
                // The insurance list appends a new insurance and replaces a stored one, then the
                // dialog closes with the Save action.
                WeakReferenceMessenger.Default.Send(new SetOrAddInListUCVersicherungenViewModelMessage(Versicherung, neu ? MessageEnumListAction.ADD : MessageEnumListAction.SET, true));
                WeakReferenceMessenger.Default.Send(new CloseWIVersicherungDetailViewMessage(MessageEnumCloseAction.Save));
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

        /// <summary>
        /// Gives the rows entered for a new insurance its year and number and stores them one by one
        /// (each insert numbers the row after the rows already stored).
        /// </summary>
        private void DetailsSpeichern(AOMandantLohnContextCore pContext)
        {
            // Each FAK rate is inserted and saved on its own. Clearing its navigation leaves the
            // year and ID set above as its only link to the insurance.
            foreach (AMAMOLOVersicherungFAKAnsatz ansatz in ListFAKAnsatz)
            {
                ansatz.AMAKJJahr = Versicherung.AMAKJJahr;
                ansatz.AMAVEVersicherungID = Versicherung.AMAVEVersicherungID;
                ansatz.Versicherung = null;
                AMADBLOVersicherungFAKAnsatz.Insert(pContext, ansatz);
                pContext.SaveChanges();
            }
            // The four kinds are stored in this order, each detail with its own save.
            foreach (ObservableCollection<AMAMOLOVersicherungDetail> liste in new[] { ListUVG, ListUVGZ, ListKTG, ListBVG })
            {
                foreach (AMAMOLOVersicherungDetail detail in liste)
                {
                    detail.AMAKJJahr = Versicherung.AMAKJJahr;
                    detail.AMAVEVersicherungID = Versicherung.AMAVEVersicherungID;
                    detail.Versicherung = null;
                    // The scale lines are taken off the detail before its insert and stored
                    // separately, after the detail has its ID.
                    var zeilen = detail.AMAMOListVersicherungDetailBVG;
                    detail.AMAMOListVersicherungDetailBVG = null;
                    AMADBLOVersicherungDetail.Insert(pContext, detail);
                    pContext.SaveChanges();
                    if (zeilen != null && zeilen.Count > 0)
                    {
                        // Lines of a new detail are numbered from 1, so three lines get 1, 2 and
                        // 3.
                        int id = 1;
                        foreach (AMAMOLOVersicherungDetailBVG zeile in zeilen)
                        {
                            zeile.AMAKJJahr = detail.AMAKJJahr;
                            zeile.AMAVEVersicherungID = detail.AMAVEVersicherungID;
                            zeile.AMAVEDVersicherungDetailID = detail.AMAVEDVersicherungDetailID;
                            zeile.AMAVEDVersicherungDetailBVGID = id++;
                            zeile.VersicherungDetail = null;
                        }
                        AMADBLOVersicherungDetailBVG.InsertList(pContext, zeilen, true);
                        pContext.SaveChanges();
                    }
                }
            }
        }

        private void AbbruchExecute()
        {
            // Closes without saving, through WeakReferenceMessenger.Default, where the detail
            // editor uses its own Messenger.
            WeakReferenceMessenger.Default.Send(new CloseWIVersicherungDetailViewMessage(MessageEnumCloseAction.Close));
        }

        private void HelpVersichererNrExecute(RoutedEventArgs pParameter)
        {
            // A BVG insurance gets its own insurer-number text; all other kinds share the general
            // one.
            ShowHelp(pParameter, Resources.Resources.AOResource.HLP_Versicherung_VersichererNr_Titel, StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG ? Resources.Resources.AOResource.HLP_Versicherung_VersichererNr_BVG : Resources.Resources.AOResource.HLP_Versicherung_VersichererNr);
        }

        private void HelpMitgliederNrExecute(RoutedEventArgs pParameter)
        {
            ShowHelp(pParameter, Resources.Resources.AOResource.HLP_Versicherung_MitgliederNr_Titel, Resources.Resources.AOResource.HLP_Versicherung_MitgliederNr);
        }

        private void HelpSubNrExecute(RoutedEventArgs pParameter)
        {
            // FAK gets its own text; every other kind gets the AHV text.
            ShowHelp(pParameter, Resources.Resources.AOResource.HLP_Versicherung_SubNr_Titel, StartVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK ? Resources.Resources.AOResource.HLP_Versicherung_SubNr_FAK : Resources.Resources.AOResource.HLP_Versicherung_SubNr_AHV);
        }

        private void HelpVertragsNrExecute(RoutedEventArgs pParameter)
        {
            ShowHelp(pParameter, Resources.Resources.AOResource.HLP_Versicherung_VertragsNr_Titel, Resources.Resources.AOResource.HLP_Versicherung_VertragsNr);
        }

        private void HelpBuchungskreisExecute(RoutedEventArgs pParameter)
        {
            // The BVG text is shown for every insurance kind.
            ShowHelp(pParameter, Resources.Resources.AOResource.HLP_Versicherung_Buchungskreis_Titel, Resources.Resources.AOResource.HLP_Versicherung_Buchungskreis_BVG);
        }

        private void ShowHelp(RoutedEventArgs pParameter, string pTitel, string pText)
        {
            // Closes any open popup first. Without an event source it stays closed.
            HelpIsOpen = false;
            if (pParameter != null && pParameter.OriginalSource != null)
            {
                // A source that is not a FrameworkElement leaves the target null.
                HelpPlacementTarget = pParameter.OriginalSource as FrameworkElement;
                AALStrukHelp mStrukHelp = new AALStrukHelp();
                mStrukHelp.Titel = pTitel;
                mStrukHelp.Text = pText;
                mStrukHelp.TitelBild = Resources.Resources.AOUImgResources.ImgHilfe;
                mStrukHelp.VisibilityTitelBild = Visibility.Visible;
                mStrukHelp.VisibilityLink = Visibility.Collapsed;
                HelpContent = mStrukHelp;
                HelpIsOpen = true;
            }
        }

        private void InitValidateDictonary()
        {
            // Only the name is registered; the other rules are checked directly in
            // SpeichernCanExecute.
            ValidProperties.Clear();
            ValidProperties.Add(NamePropertyName, false);
        }

        /// <summary>
        /// No object-level error is reported; messages come only from the per-property indexer.
        /// </summary>
        public string Error => null;

        /// <summary>
        /// The name is mandatory; the insurer and member numbers where the insurance kind shows them;
        /// the UVG maximum salary range must not end before it starts.
        /// </summary>
        public string this[string pName]
        {
            get
            {
                string result = null;
                // The checks are exclusive: each property name matches at most one branch. The
                // insurer and member numbers are required only while their fields are visible for
                // the insurance kind.
                if (pName == NamePropertyName && string.IsNullOrWhiteSpace(Name))
                    result = AOResource.VAL_Name_Muss;
                else if (pName == VersichererNrPropertyName && VisibilityVersichererNr && string.IsNullOrWhiteSpace(VersichererNr))
                    result = AOResource.VAL_VersichererNr_Muss;
                else if (pName == MitgiederNrPropertyName && VisibilityMitgliederNr && string.IsNullOrWhiteSpace(MitgiederNr))
                    result = AOResource.VAL_MitgliederNr_Muss;
                else if (pName == UVGHoechstlohnBisPropertyName && VisibilityUVG && UVGHoechstlohnBis < UVGHoechstlohnVon)
                    result = AOResource.VAL_HoechstlohnBis_Groesser_Von;
                if (ValidProperties != null && ValidProperties.ContainsKey(pName))
                {
                    ValidProperties[pName] = result == null;
                    // Becomes false as long as any registered property holds false.
                    AllPropertiesValid = !ValidProperties.ContainsValue(false);
                }
                return result;
            }
        }

        public void AOCleanup()
        {
            // Unregisters only from the default messenger, which holds all the registrations made
            // in OnLoaded, then deactivates.
            WeakReferenceMessenger.Default.UnregisterAll(this);
            OnDeactivated();
        }
    }
}

/*
 * Exposes the wage-surcharge, advance and insurance state of WIMitarbeiterDetailNeuViewModel as
 * change-notifying properties for data binding. Every setter compares the new value with its
 * backing field and returns if they are equal; otherwise it stores the value and raises
 * OnPropertyChanged with the matching PropertyName constant. Include flags, amounts, VorschussLANr
 * and the insurance ...SelectedItem setters also set MDataChanged. Visibility, list, content,
 * summary-text, tab and Aktuelle... setters do not. Some setters cascade: a surcharge toggle
 * resets dependent flags and visibilities, a new advance re-queries four commands, and UVGZ, KTG
 * and BVG selections call TabVersicherung...Aufbauen or TabVersicherung...Selected to rebuild or
 * sync their detail tabs.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;

namespace GalneLor.Lohn {
    public partial class WIMitarbeiterDetailNeuViewModel {
        #region Aktiv
        /// <summary>
        /// Tri-state switch for the Feiertag surcharge. Anything other than true counts as off:
        /// false and null behave the same. Switching it on or off also updates the dependent
        /// include flags, the surcharge field's visibility and the Berechnungsbasis title.
        /// </summary>
        public bool? StdLohnFeiertagZuschlagAktiv {
            get { return _stdLohnFeiertagZuschlagAktiv; }
            set {
                // Bool? equality treats null == null as equal, so assigning the current value,
                // including null over null, returns before the cascade below runs.
                if (_stdLohnFeiertagZuschlagAktiv == value) {
                    return;
                }
                _stdLohnFeiertagZuschlagAktiv = value;
                OnPropertyChanged(StdLohnFeiertagZuschlagAktivPropertyName);
                // The record is marked dirty before the cascade, so the flag is already set when
                // the dependent setters below run.
                MDataChanged = true;

                // Turning the surcharge off clears the two flags that fold the Feiertag amount
                // into the Ferien and 13Monatslohn bases. The field is Hidden rather than
                // Collapsed, so it keeps its layout space. Example: going from true to null resets
                // both flags to false and hides the field.
                if (_stdLohnFeiertagZuschlagAktiv != true) {
                    StdLohnFerienInklFeiertagAktiv = false;
                    StdLohn13MonatslohnInklFeiertagAktiv = false;
                    VisibilityStdLohnFeiertagZuschlag = System.Windows.Visibility.Hidden;
                } else {
                    VisibilityStdLohnFeiertagZuschlag = System.Windows.Visibility.Visible;
                    // Turning the surcharge on replaces only null include flags with false; a flag
                    // the user already set to true or false is kept.
                    if (StdLohnFeiertagInklFerienAktiv == null) {
                        StdLohnFeiertagInklFerienAktiv = false;
                    }
                    if (StdLohnFeiertagInkl13MonatslohnAktiv == null) {
                        StdLohnFeiertagInkl13MonatslohnAktiv = false;
                    }
                }
                // The title shows while at least one of the three surcharges is exactly true. For
                // example, with Ferien null, Feiertag false and 13Monatslohn false, it is
                // Collapsed and removed from the layout.
                if (StdLohnFerienZuschlagAktiv == true || StdLohnFeiertagZuschlagAktiv == true || StdLohn13MonatslohnZuschlagAktiv == true) {
                    VisibilityTitelBerechnungsbasis = System.Windows.Visibility.Visible;
                } else {
                    VisibilityTitelBerechnungsbasis = System.Windows.Visibility.Collapsed;
                }
                // Re-announces the surcharge amount, whose value is unchanged, so controls bound
                // to it refresh after the visibility change.
                OnPropertyChanged(StdLohnFeiertagZuschlagPropertyName);
            }
        }
        #endregion
        #region VisibilityStdLohnFeiertagZuschlag
        /// <summary>
        /// Set only by StdLohnFeiertagZuschlagAktiv; switches between Visible and Hidden and never
        /// marks the record dirty.
        /// </summary>
        public Visibility VisibilityStdLohnFeiertagZuschlag {
            get { return _visibilityStdLohnFeiertagZuschlag; }
            set {
                if (_visibilityStdLohnFeiertagZuschlag == value) {
                    return;
                }
                _visibilityStdLohnFeiertagZuschlag = value;
                OnPropertyChanged(VisibilityStdLohnFeiertagZuschlagPropertyName);
            }
        }
        #endregion
        #region StdLohnFeiertagInklFerienAktiv
        /// <summary>
        /// Starts as false, not null, so a new record shows this include flag as unchecked rather
        /// than indeterminate.
        /// </summary>
        private bool? _stdLohnFeiertagInklFerienAktiv = false;
        /// <summary>
        /// Besides its own notification, the setter re-announces three related include flags
        /// without changing their values, so anything bound to them re-reads them after this flag
        /// changes.
        /// </summary>
        public bool? StdLohnFeiertagInklFerienAktiv {
            get { return _stdLohnFeiertagInklFerienAktiv; }
            set {
                if (_stdLohnFeiertagInklFerienAktiv == value) {
                    return;
                }
                _stdLohnFeiertagInklFerienAktiv = value;
                OnPropertyChanged(StdLohnFeiertagInklFerienAktivPropertyName);
                MDataChanged = true;
                OnPropertyChanged(StdLohnFerienInklFeiertagAktivPropertyName);
                OnPropertyChanged(StdLohnFerienInkl13MonatslohnAktivPropertyName);
                OnPropertyChanged(StdLohn13MonatslohnInklFeiertagAktivPropertyName);
            }
        }
        #endregion
        #region StdLohnFeiertagInkl13MonatslohnAktiv
        /// <summary>
        /// Defaults to false for the same reason as the Ferien include flag above.
        /// </summary>
        private bool? _stdLohnFeiertagInkl13MonatslohnAktiv = false;
        /// <summary>
        /// Cleared to false by StdLohn13MonatslohnZuschlagAktiv when that surcharge is switched
        /// off; that path also sets MDataChanged and fires the three related notifications below.
        /// </summary>
        public bool? StdLohnFeiertagInkl13MonatslohnAktiv {
            get { return _stdLohnFeiertagInkl13MonatslohnAktiv; }
            set {
                if (_stdLohnFeiertagInkl13MonatslohnAktiv == value) {
                    return;
                }
                _stdLohnFeiertagInkl13MonatslohnAktiv = value;
                OnPropertyChanged(StdLohnFeiertagInkl13MonatslohnAktivPropertyName);
                MDataChanged = true;
                OnPropertyChanged(StdLohn13MonatslohnInklFeiertagAktivPropertyName);
                OnPropertyChanged(StdLohnFerienInklFeiertagAktivPropertyName);
                OnPropertyChanged(StdLohn13MonatslohnInklFerienAktivPropertyName);
            }
        }
        #endregion
        #region StdLohnFeiertagZuschlag
        /// <summary>
        /// The Feiertag surcharge amount. Its notification is also raised by
        /// StdLohnFeiertagZuschlagAktiv, but that path does not write the value.
        /// </summary>
        public double? StdLohnFeiertagZuschlag {
            get { return _stdLohnFeiertagZuschlag; }
            set {
                if (_stdLohnFeiertagZuschlag == value) {
                    return;
                }
                _stdLohnFeiertagZuschlag = value;
                OnPropertyChanged(StdLohnFeiertagZuschlagPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region StdLohn13MonatslohnZuschlagAktiv
        /// <summary>
        /// Tri-state switch for the 13Monatslohn surcharge, built like the Feiertag switch. The
        /// difference is that switching it on also fills in a default amount.
        /// </summary>
        public bool? StdLohn13MonatslohnZuschlagAktiv {
            get { return _stdLohn13MonatslohnZuschlagAktiv; }
            set {
                if (_stdLohn13MonatslohnZuschlagAktiv == value) {
                    return;
                }
                _stdLohn13MonatslohnZuschlagAktiv = value;
                OnPropertyChanged(StdLohn13MonatslohnZuschlagAktivPropertyName);
                MDataChanged = true;
                // Only an exact true switches the surcharge on; null and false take the else
                // branch and clear the dependent flags.
                if (_stdLohn13MonatslohnZuschlagAktiv == true) {
                    VisibilityStdLohn13MonatslohnZuschlag = System.Windows.Visibility.Visible;
                    // A null amount or an exact zero is replaced with 8.333, and any other value
                    // is kept. Example: 0 becomes 8.333, 5 stays 5, and 0.00001 stays because the
                    // comparison is exact.
                    if (StdLohn13MonatslohnZuschlag == null || StdLohn13MonatslohnZuschlag == 0.0000) {
                        StdLohn13MonatslohnZuschlag = 8.333;
                    }
                    // As with the Feiertag switch, only null include flags are normalised to
                    // false; existing choices survive re-activation.
                    if (StdLohn13MonatslohnInklFerienAktiv == null) {
                        StdLohn13MonatslohnInklFerienAktiv = false;
                    }
                    if (StdLohn13MonatslohnInklFeiertagAktiv == null) {
                        StdLohn13MonatslohnInklFeiertagAktiv = false;
                    }
                } else {
                    // Switching off removes the 13Monatslohn amount from the Ferien and Feiertag
                    // bases and hides, without collapsing, the amount field.
                    StdLohnFerienInkl13MonatslohnAktiv = false;
                    StdLohnFeiertagInkl13MonatslohnAktiv = false;
                    VisibilityStdLohn13MonatslohnZuschlag = System.Windows.Visibility.Hidden;
                }
                // Same three-way check as in the Feiertag switch. Whichever switch changes last
                // decides the title's visibility from the current state of all three.
                if (StdLohnFerienZuschlagAktiv == true || StdLohnFeiertagZuschlagAktiv == true || StdLohn13MonatslohnZuschlagAktiv == true) {
                    VisibilityTitelBerechnungsbasis = System.Windows.Visibility.Visible;
                } else {
                    VisibilityTitelBerechnungsbasis = System.Windows.Visibility.Collapsed;
                }
                // Refreshes the amount binding, which matters when the default 8.333 was just
                // written or the field was hidden.
                OnPropertyChanged(StdLohn13MonatslohnZuschlagPropertyName);
            }
        }
        #endregion
        #region VisibilityStdLohn13MonatslohnZuschlag
        /// <summary>
        /// Written only by StdLohn13MonatslohnZuschlagAktiv; toggles between Visible and Hidden.
        /// </summary>
        public Visibility VisibilityStdLohn13MonatslohnZuschlag {
            get { return _visibilityStdLohn13MonatslohnZuschlag; }
            set {
                if (_visibilityStdLohn13MonatslohnZuschlag == value) {
                    return;
                }
                _visibilityStdLohn13MonatslohnZuschlag = value;
                OnPropertyChanged(VisibilityStdLohn13MonatslohnZuschlagPropertyName);
            }
        }
        #endregion
        #region StdLohn13MonatslohnInklFerienAktiv
        /// <summary>
        /// Set to false, not cleared, when StdLohn13MonatslohnZuschlagAktiv is switched on while it
        /// was null. The three cross-notifications run before MDataChanged, which does not affect
        /// the result.
        /// </summary>
        public bool? StdLohn13MonatslohnInklFerienAktiv {
            get { return _stdLohn13MonatslohnInklFerienAktiv; }
            set {
                if (_stdLohn13MonatslohnInklFerienAktiv == value) {
                    return;
                }
                _stdLohn13MonatslohnInklFerienAktiv = value;
                OnPropertyChanged(StdLohn13MonatslohnInklFerienAktivPropertyName);
                OnPropertyChanged(StdLohnFerienInkl13MonatslohnAktivPropertyName);
                OnPropertyChanged(StdLohnFeiertagInkl13MonatslohnAktivPropertyName);
                OnPropertyChanged(StdLohnFerienInklFeiertagAktivPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region StdLohn13MonatslohnInklFeiertagAktiv
        /// <summary>
        /// Reset to false by either surcharge switch: when the Feiertag switch goes off, or when
        /// the 13Monatslohn switch goes on while this flag is null.
        /// </summary>
        public bool? StdLohn13MonatslohnInklFeiertagAktiv {
            get { return _stdLohn13MonatslohnInklFeiertagAktiv; }
            set {
                if (_stdLohn13MonatslohnInklFeiertagAktiv == value) {
                    return;
                }
                _stdLohn13MonatslohnInklFeiertagAktiv = value;
                OnPropertyChanged(StdLohn13MonatslohnInklFeiertagAktivPropertyName);
                MDataChanged = true;
                OnPropertyChanged(StdLohnFeiertagInkl13MonatslohnAktivPropertyName);
                OnPropertyChanged(StdLohnFerienInkl13MonatslohnAktivPropertyName);
                OnPropertyChanged(StdLohnFeiertagInklFerienAktivPropertyName);
            }
        }
        #endregion
        #region StdLohn13MonatslohnZuschlag
        /// <summary>
        /// The 13Monatslohn surcharge amount. Besides user edits, it is written by
        /// StdLohn13MonatslohnZuschlagAktiv when it is null or zero, and that write also sets
        /// MDataChanged.
        /// </summary>
        public double? StdLohn13MonatslohnZuschlag {
            get { return _stdLohn13MonatslohnZuschlag; }
            set {
                if (_stdLohn13MonatslohnZuschlag == value) {
                    return;
                }
                _stdLohn13MonatslohnZuschlag = value;
                OnPropertyChanged(StdLohn13MonatslohnZuschlagPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region ContentMitarbeiterKonto
        /// <summary>
        /// Hosts a UserControl instance for the Konto tab. Swapping the control is view state only,
        /// so the record is not marked dirty.
        /// </summary>
        public System.Windows.Controls.UserControl ContentMitarbeiterKonto {
            get { return _contentMitarbeiterKonto; }
            set {
                if (_contentMitarbeiterKonto == value) {
                    return;
                }
                _contentMitarbeiterKonto = value;
                OnPropertyChanged(ContentMitarbeiterKontoPropertyName);
            }
        }
        #endregion
        #region VisibilityReiterLohnKonto
        /// <summary>
        /// Defaults to true, so the Konto tab is available until something sets it to false.
        /// </summary>
        private bool _visibilityReiterLohnKonto = true;
        public bool VisibilityReiterLohnKonto {
            get { return _visibilityReiterLohnKonto; }
            set {
                if (_visibilityReiterLohnKonto == value) {
                    return;
                }
                _visibilityReiterLohnKonto = value;
                OnPropertyChanged(VisibilityReiterLohnKontoPropertyName);
            }
        }
        #endregion
        #region AktuellerVorschuss
        /// <summary>
        /// Replacing the selected advance tells the edit, delete, copy and receipt commands to
        /// re-query whether they can execute. A null selection is a valid value and triggers the
        /// same re-query.
        /// </summary>
        public GalneLor.Global.AALStrukMitarbeiterVorschuss AktuellerVorschuss {
            get { return _aktuellerVorschuss; }
            set {
                if (_aktuellerVorschuss == value) {
                    return;
                }
                _aktuellerVorschuss = value;
                OnPropertyChanged(AktuellerVorschussPropertyName);
                // The four notifications run after the property notification, so a command
                // checking AktuellerVorschuss already sees the new value.
                MitarbeiterVorschussAendernCommand.NotifyCanExecuteChanged();
                MitarbeiterVorschussLoeschenCommand.NotifyCanExecuteChanged();
                MitarbeiterVorschussKopierenCommand.NotifyCanExecuteChanged();
                MitarbeiterVorschussQuittungCommand.NotifyCanExecuteChanged();
            }
        }
        #endregion
        #region ListMitarbeiterVorschuss
        /// <summary>
        /// Reference comparison: only assigning a different collection instance raises the
        /// notification. Adding or removing items is reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<GalneLor.Global.AALStrukMitarbeiterVorschuss> ListMitarbeiterVorschuss {
            get { return _listMitarbeiterVorschuss; }
            set {
                if (_listMitarbeiterVorschuss == value) {
                    return;
                }
                _listMitarbeiterVorschuss = value;
                OnPropertyChanged(ListMitarbeiterVorschussPropertyName);
            }
        }
        #endregion
        #region ListVorschuss
        /// <summary>
        /// A second list of the same element type, kept separately from ListMitarbeiterVorschuss
        /// and with the same replace-only notification.
        /// </summary>
        public ObservableCollection<GalneLor.Global.AALStrukMitarbeiterVorschuss> ListVorschuss {
            get { return _listVorschuss; }
            set {
                if (_listVorschuss == value) {
                    return;
                }
                _listVorschuss = value;
                OnPropertyChanged(ListVorschussPropertyName);
            }
        }
        #endregion
        #region GewaehrteVorschuesse
        /// <summary>
        /// Preformatted display text. It is a string, so any number formatting happens before
        /// assignment, and setting it does not mark the record dirty.
        /// </summary>
        public string GewaehrteVorschuesse {
            get { return _gewaehrteVorschuesse; }
            set {
                if (_gewaehrteVorschuesse == value) {
                    return;
                }
                _gewaehrteVorschuesse = value;
                OnPropertyChanged(GewaehrteVorschuessePropertyName);
            }
        }
        #endregion
        #region ErfolgteRueckzahlungen
        /// <summary>
        /// Display-only string like the other advance totals; string equality means re-assigning
        /// identical text raises nothing.
        /// </summary>
        public string ErfolgteRueckzahlungen {
            get { return _erfolgteRueckzahlungen; }
            set {
                if (_erfolgteRueckzahlungen == value) {
                    return;
                }
                _erfolgteRueckzahlungen = value;
                OnPropertyChanged(ErfolgteRueckzahlungenPropertyName);
            }
        }
        #endregion
        #region Saldokorrekturen
        /// <summary>
        /// Display-only summary text; it never sets MDataChanged.
        /// </summary>
        public string Saldokorrekturen {
            get { return _saldokorrekturen; }
            set {
                if (_saldokorrekturen == value) {
                    return;
                }
                _saldokorrekturen = value;
                OnPropertyChanged(SaldokorrekturenPropertyName);
            }
        }
        #endregion
        #region SaldoZuGunstenArbeitgeber
        /// <summary>
        /// Display-only summary text for the balance; it never sets MDataChanged.
        /// </summary>
        public string SaldoZuGunstenArbeitgeber {
            get { return _saldoZuGunstenArbeitgeber; }
            set {
                if (_saldoZuGunstenArbeitgeber == value) {
                    return;
                }
                _saldoZuGunstenArbeitgeber = value;
                OnPropertyChanged(SaldoZuGunstenArbeitgeberPropertyName);
            }
        }
        #endregion
        #region GeplanteRueckzahlungen
        /// <summary>
        /// Display-only summary text; it never sets MDataChanged.
        /// </summary>
        public string GeplanteRueckzahlungen {
            get { return _geplanteRueckzahlungen; }
            set {
                if (_geplanteRueckzahlungen == value) {
                    return;
                }
                _geplanteRueckzahlungen = value;
                OnPropertyChanged(GeplanteRueckzahlungenPropertyName);
            }
        }
        #endregion
        #region UngeregelteRueckzahlungen
        /// <summary>
        /// Display-only summary text, last of the advance totals; it never sets MDataChanged.
        /// </summary>
        public string UngeregelteRueckzahlungen {
            get { return _ungeregelteRueckzahlungen; }
            set {
                if (_ungeregelteRueckzahlungen == value) {
                    return;
                }
                _ungeregelteRueckzahlungen = value;
                OnPropertyChanged(UngeregelteRueckzahlungenPropertyName);
            }
        }
        #endregion
        #region VorschussLANr
        /// <summary>
        /// Nullable number attached to the advance section. Unlike VorschussLohnartSelectedItem
        /// below, changing it marks the record dirty.
        /// </summary>
        public int? VorschussLANr {
            get { return _vorschussLANr; }
            set {
                if (_vorschussLANr == value) {
                    return;
                }
                _vorschussLANr = value;
                OnPropertyChanged(VorschussLANrPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region ListVorschussLohnart
        /// <summary>
        /// The choices offered for the advance Lohnart; replacing the list is not a record change.
        /// </summary>
        public ObservableCollection<GalneLor.Model.AMAMOLOLohnart> ListVorschussLohnart {
            get { return _listVorschussLohnart; }
            set {
                if (_listVorschussLohnart == value) {
                    return;
                }
                _listVorschussLohnart = value;
                OnPropertyChanged(ListVorschussLohnartPropertyName);
            }
        }
        #endregion
        #region VorschussLohnartSelectedItem
        /// <summary>
        /// Changing this selection raises only its own notification. It neither sets MDataChanged
        /// nor writes VorschussLANr.
        /// </summary>
        public GalneLor.Model.AMAMOLOLohnart VorschussLohnartSelectedItem {
            get { return _vorschussLohnartSelectedItem; }
            set {
                if (_vorschussLohnartSelectedItem == value) {
                    return;
                }
                _vorschussLohnartSelectedItem = value;
                OnPropertyChanged(VorschussLohnartSelectedItemPropertyName);
            }
        }
        #endregion
        #region VisibilityReiterArbeitszeit
        /// <summary>
        /// Bool flag for the Arbeitszeit tab. Unlike VisibilityReiterLohnKonto it has no
        /// initialiser here, so it starts at whatever its backing field holds.
        /// </summary>
        public bool VisibilityReiterArbeitszeit {
            get { return _visibilityReiterArbeitszeit; }
            set {
                if (_visibilityReiterArbeitszeit == value) {
                    return;
                }
                _visibilityReiterArbeitszeit = value;
                OnPropertyChanged(VisibilityReiterArbeitszeitPropertyName);
            }
        }
        #endregion
        #region ContentMitarbeiterArbeitszeit
        /// <summary>
        /// Hosts the Arbeitszeit tab's UserControl; swapping it is view state only.
        /// </summary>
        public System.Windows.Controls.UserControl ContentMitarbeiterArbeitszeit {
            get { return _contentMitarbeiterArbeitszeit; }
            set {
                if (_contentMitarbeiterArbeitszeit == value) {
                    return;
                }
                _contentMitarbeiterArbeitszeit = value;
                OnPropertyChanged(ContentMitarbeiterArbeitszeitPropertyName);
            }
        }
        #endregion
        #region TextVersicherungen
        /// <summary>
        /// Display text for the insurance section; not a record change.
        /// </summary>
        public string TextVersicherungen {
            get { return _textVersicherungen; }
            set {
                if (_textVersicherungen == value) {
                    return;
                }
                _textVersicherungen = value;
                OnPropertyChanged(TextVersicherungenPropertyName);
            }
        }
        #endregion
        #region ListVersicherungAHVALV
        /// <summary>
        /// Choices for the AHVALV selection. Replacing the collection instance is the only change
        /// this setter reports.
        /// </summary>
        public ObservableCollection<GalneLor.Model.AMAMOLOVersicherung> ListVersicherungAHVALV {
            get { return _listVersicherungAHVALV; }
            set {
                if (_listVersicherungAHVALV == value) {
                    return;
                }
                _listVersicherungAHVALV = value;
                OnPropertyChanged(ListVersicherungAHVALVPropertyName);
            }
        }
        #endregion
        #region AktuelleVersicherungAHVALV
        /// <summary>
        /// Paired with VersicherungAHVALVSelectedItem, but only that setter marks the record dirty;
        /// this one only notifies.
        /// </summary>
        public GalneLor.Model.AMAMOLOVersicherung AktuelleVersicherungAHVALV {
            get { return _aktuelleVersicherungAHVALV; }
            set {
                if (_aktuelleVersicherungAHVALV == value) {
                    return;
                }
                _aktuelleVersicherungAHVALV = value;
                OnPropertyChanged(AktuelleVersicherungAHVALVPropertyName);
            }
        }
        #endregion
        #region VersicherungAHVALVSelectedItem
        /// <summary>
        /// Selecting an AHVALV insurance marks the record dirty, including when the selection is
        /// cleared to null.
        /// </summary>
        public GalneLor.Model.AMAMOLOVersicherung VersicherungAHVALVSelectedItem {
            get { return _versicherungAHVALVSelectedItem; }
            set {
                if (_versicherungAHVALVSelectedItem == value) {
                    return;
                }
                _versicherungAHVALVSelectedItem = value;
                OnPropertyChanged(VersicherungAHVALVSelectedItemPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region ListVersicherungFAK
        /// <summary>
        /// Choices for the FAK selection, notified only when the instance is replaced.
        /// </summary>
        public ObservableCollection<GalneLor.Model.AMAMOLOVersicherung> ListVersicherungFAK {
            get { return _listVersicherungFAK; }
            set {
                if (_listVersicherungFAK == value) {
                    return;
                }
                _listVersicherungFAK = value;
                OnPropertyChanged(ListVersicherungFAKPropertyName);
            }
        }
        #endregion
        #region AktuelleVersicherungFAK
        /// <summary>
        /// Counterpart to VersicherungFAKSelectedItem that notifies without marking the record
        /// dirty.
        /// </summary>
        public GalneLor.Model.AMAMOLOVersicherung AktuelleVersicherungFAK {
            get { return _aktuelleVersicherungFAK; }
            set {
                if (_aktuelleVersicherungFAK == value) {
                    return;
                }
                _aktuelleVersicherungFAK = value;
                OnPropertyChanged(AktuelleVersicherungFAKPropertyName);
            }
        }
        #endregion
        #region VersicherungFAKSelectedItem
        /// <summary>
        /// Changing the FAK selection, to null included, sets MDataChanged.
        /// </summary>
        public GalneLor.Model.AMAMOLOVersicherung VersicherungFAKSelectedItem {
            get { return _versicherungFAKSelectedItem; }
            set {
                if (_versicherungFAKSelectedItem == value) {
                    return;
                }
                _versicherungFAKSelectedItem = value;
                OnPropertyChanged(VersicherungFAKSelectedItemPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region ListVersicherungUVG
        /// <summary>
        /// Holds detail rows rather than plain insurance entries, like the UVGZ, KTG and BVG lists.
        /// </summary>
        public ObservableCollection<GalneLor.Model.AMAMOLOVersicherungDetail> ListVersicherungUVG {
            get { return _listVersicherungUVG; }
            set {
                if (_listVersicherungUVG == value) {
                    return;
                }
                _listVersicherungUVG = value;
                OnPropertyChanged(ListVersicherungUVGPropertyName);
            }
        }
        #endregion
        #region VersicherungUVGSelectedItem
        /// <summary>
        /// Changing the UVG selection sets MDataChanged.
        /// </summary>
        public GalneLor.Model.AMAMOLOVersicherungDetail VersicherungUVGSelectedItem {
            get { return _versicherungUVGSelectedItem; }
            set {
                if (_versicherungUVGSelectedItem == value) {
                    return;
                }
                _versicherungUVGSelectedItem = value;
                OnPropertyChanged(VersicherungUVGSelectedItemPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region AktuelleVersicherungUVG
        /// <summary>
        /// Notifies only; unlike the UVGZ, KTG and BVG counterparts it triggers no tab
        /// synchronisation.
        /// </summary>
        public GalneLor.Model.AMAMOLOVersicherungDetail AktuelleVersicherungUVG {
            get { return _aktuelleVersicherungUVG; }
            set {
                if (_aktuelleVersicherungUVG == value) {
                    return;
                }
                _aktuelleVersicherungUVG = value;
                OnPropertyChanged(AktuelleVersicherungUVGPropertyName);
            }
        }
        #endregion
        // UVGZ
        #region UVGZVersicherungDetailTabSelectedItem
        public WIMitarbeiterDetailVersicherungUVGZKTGViewModel UVGZVersicherungDetailTabSelectedItem {
            // Selected tab view model among the UVGZ detail tabs in ListVersicherungDetailUVGZ;
            // setting it is view state only.
            get { return _uvgzVersicherungDetailTabSelectedItem; }
            set {
                if (_uvgzVersicherungDetailTabSelectedItem == value) {
                    return;
                }
                _uvgzVersicherungDetailTabSelectedItem = value;
                OnPropertyChanged(UVGZVersicherungDetailTabSelectedItemPropertyName);
            }
        }
        #endregion
        #region ListVersicherungUVGZ
        /// <summary>
        /// Source list that VersicherungUVGZSelectedItem snapshots when it rebuilds the UVGZ detail
        /// tabs.
        /// </summary>
        public ObservableCollection<GalneLor.Model.AMAMOLOVersicherungDetail> ListVersicherungUVGZ {
            get { return _listVersicherungUVGZ; }
            set {
                if (_listVersicherungUVGZ == value) {
                    return;
                }
                _listVersicherungUVGZ = value;
                OnPropertyChanged(ListVersicherungUVGZPropertyName);
            }
        }
        #endregion
        #region AktuelleVersicherungUVGZ
        /// <summary>
        /// After notifying, hands the new value, possibly null, to TabVersicherungUVGZSelected.
        /// That call therefore runs only on an actual change and sees the property already updated.
        /// </summary>
        public GalneLor.Model.AMAMOLOVersicherungDetail AktuelleVersicherungUVGZ {
            get { return _aktuelleVersicherungUVGZ; }
            set {
                if (_aktuelleVersicherungUVGZ == value) {
                    return;
                }
                _aktuelleVersicherungUVGZ = value;
                OnPropertyChanged(AktuelleVersicherungUVGZPropertyName);
                TabVersicherungUVGZSelected(_aktuelleVersicherungUVGZ);
            }
        }
        #endregion
        #region VersicherungUVGZSelectedItem
        /// <summary>
        /// Changing the UVGZ choice marks the record dirty and then rebuilds the detail tabs from
        /// the current list.
        /// </summary>
        public GalneLor.Model.AMAMOLOVersicherungDetail VersicherungUVGZSelectedItem {
            get => _versicherungUVGZSelectedItem;
            set {
                if (_versicherungUVGZSelectedItem == value) {
                    return;
                }
                _versicherungUVGZSelectedItem = value;
                OnPropertyChanged(VersicherungUVGZSelectedItemPropertyName);
                MDataChanged = true;
                // The collection expression copies the current items of ListVersicherungUVGZ into
                // a new collection, so the rebuild works on a snapshot. The list must be non-null
                // here, because spreading enumerates it.
                TabVersicherungUVGZAufbauen([.. ListVersicherungUVGZ]);
            }
        }
        #endregion
        #region ListVersicherungDetailUVGZ
        /// <summary>
        /// Tab view models for UVGZ, of the same type used for KTG.
        /// </summary>
        public ObservableCollection<WIMitarbeiterDetailVersicherungUVGZKTGViewModel> ListVersicherungDetailUVGZ {
            get { return _listVersicherungDetailUVGZ; }
            set {
                if (_listVersicherungDetailUVGZ == value) {
                    return;
                }
                _listVersicherungDetailUVGZ = value;
                OnPropertyChanged(ListVersicherungDetailUVGZPropertyName);
            }
        }
        #endregion
        #region VisibilityUVGZEineVersicherung
        /// <summary>
        /// Bool flag for the single-insurance UVGZ layout; it does not mark the record dirty.
        /// </summary>
        public bool VisibilityUVGZEineVersicherung {
            get { return _visibilityUVGZEineVersicherung; }
            set {
                if (_visibilityUVGZEineVersicherung == value) {
                    return;
                }
                _visibilityUVGZEineVersicherung = value;
                OnPropertyChanged(VisibilityUVGZEineVersicherungPropertyName);
            }
        }
        #endregion
        // KTG
        #region ListVersicherungKTG
        public ObservableCollection<GalneLor.Model.AMAMOLOVersicherungDetail> ListVersicherungKTG {
            // Source list snapshotted by VersicherungKTGSelectedItem for the KTG tab rebuild.
            get { return _listVersicherungKTG; }
            set {
                if (_listVersicherungKTG == value) {
                    return;
                }
                _listVersicherungKTG = value;
                OnPropertyChanged(ListVersicherungKTGPropertyName);
            }
        }
        #endregion
        #region AktuelleVersicherungKTG
        /// <summary>
        /// Mirrors AktuelleVersicherungUVGZ: it notifies, then calls TabVersicherungKTGSelected
        /// with the new value, possibly null, only when the value changed.
        /// </summary>
        public GalneLor.Model.AMAMOLOVersicherungDetail AktuelleVersicherungKTG {
            get => _aktuelleVersicherungKTG;
            set {
                if (_aktuelleVersicherungKTG == value) {
                    return;
                }
                _aktuelleVersicherungKTG = value;
                OnPropertyChanged(AktuelleVersicherungKTGPropertyName);
                TabVersicherungKTGSelected(_aktuelleVersicherungKTG);
            }
        }
        #endregion
        #region VersicherungKTGSelectedItem
        /// <summary>
        /// Marks the record dirty and rebuilds the KTG tabs from a copy of ListVersicherungKTG,
        /// which must therefore be non-null.
        /// </summary>
        public GalneLor.Model.AMAMOLOVersicherungDetail VersicherungKTGSelectedItem {
            get { return _versicherungKTGSelectedItem; }
            set {
                if (_versicherungKTGSelectedItem == value) {
                    return;
                }
                _versicherungKTGSelectedItem = value;
                OnPropertyChanged(VersicherungKTGSelectedItemPropertyName);
                MDataChanged = true;
                TabVersicherungKTGAufbauen([.. ListVersicherungKTG]);
            }
        }
        #endregion
        #region ListVersicherungDetailKTG
        /// <summary>
        /// KTG tab view models, stored in the backing field _listVersicherungDetailKTGPropertyName.
        /// </summary>
        public ObservableCollection<WIMitarbeiterDetailVersicherungUVGZKTGViewModel> ListVersicherungDetailKTG {
            get { return _listVersicherungDetailKTGPropertyName; }
            set {
                if (_listVersicherungDetailKTGPropertyName == value) {
                    return;
                }
                _listVersicherungDetailKTGPropertyName = value;
                OnPropertyChanged(ListVersicherungDetailKTGPropertyName);
            }
        }
        #endregion
        #region VisibilityKTGEineVersicherung
        /// <summary>
        /// Bool flag for the single-insurance KTG layout.
        /// </summary>
        public bool VisibilityKTGEineVersicherung {
            get { return _visibilityKTGEineVersicherung; }
            set {
                if (_visibilityKTGEineVersicherung == value) {
                    return;
                }
                _visibilityKTGEineVersicherung = value;
                OnPropertyChanged(VisibilityKTGEineVersicherungPropertyName);
            }
        }
        #endregion
        #region KTGVersicherungDetailTabSelectedIndex
        /// <summary>
        /// Index-based tab selection for KTG, kept alongside KTGVersicherungDetailTabSelectedItem.
        /// Neither setter updates the other.
        /// </summary>
        public int KTGVersicherungDetailTabSelectedIndex {
            get => _ktgVersicherungDetailTabSelectedIndex;
            set {
                if (_ktgVersicherungDetailTabSelectedIndex == value) {
                    return;
                }
                _ktgVersicherungDetailTabSelectedIndex = value;
                OnPropertyChanged(KTGVersicherungDetailTabSelectedIndexPropertyName);
            }
        }
        #endregion
        #region KTGVersicherungDetailTabSelectedItem
        /// <summary>
        /// Selected KTG tab view model; setting it is view state only.
        /// </summary>
        public WIMitarbeiterDetailVersicherungUVGZKTGViewModel KTGVersicherungDetailTabSelectedItem {
            get { return _ktgVersicherungDetailTabSelectedItem; }
            set {
                if (_ktgVersicherungDetailTabSelectedItem == value) {
                    return;
                }
                _ktgVersicherungDetailTabSelectedItem = value;
                OnPropertyChanged(KTGVersicherungDetailTabSelectedItemPropertyName);
            }
        }
        #endregion
        #region ListVersicherungBVG
        /// <summary>
        /// Source list snapshotted by VersicherungBVGSelectedItem for the BVG tab rebuild.
        /// </summary>
        public ObservableCollection<GalneLor.Model.AMAMOLOVersicherungDetail> ListVersicherungBVG {
            get { return _listVersicherungBVG; }
            set {
                if (_listVersicherungBVG == value) {
                    return;
                }
                _listVersicherungBVG = value;
                OnPropertyChanged(ListVersicherungBVGPropertyName);
            }
        }
        #endregion
        #region AktuelleVersicherungBVG
        /// <summary>
        /// Mirrors the UVGZ and KTG versions: it notifies, then calls TabVersicherungBVGSelected
        /// with the new value.
        /// </summary>
        public GalneLor.Model.AMAMOLOVersicherungDetail AktuelleVersicherungBVG {
            get => _aktuelleVersicherungBVG;
            set {
                if (_aktuelleVersicherungBVG == value) {
                    return;
                }
                _aktuelleVersicherungBVG = value;
                OnPropertyChanged(AktuelleVersicherungBVGPropertyName);
                TabVersicherungBVGSelected(_aktuelleVersicherungBVG);
            }
        }
        #endregion
        #region VersicherungBVGSelectedItem
        /// <summary>
        /// Besides marking the record dirty and rebuilding the BVG tabs, this setter recomputes
        /// whether NichtBVGUnterstellt may be edited.
        /// </summary>
        public GalneLor.Model.AMAMOLOVersicherungDetail VersicherungBVGSelectedItem {
            get { return _versicherungBVGSelectedItem; }
            set {
                if (_versicherungBVGSelectedItem == value) {
                    return;
                }
                _versicherungBVGSelectedItem = value;
                OnPropertyChanged(VersicherungBVGSelectedItemPropertyName);
                MDataChanged = true;
                // Enablement is first reset to true and then disabled only when a BVG entry is
                // selected and NichtBVGUnterstellt is false. Example: a null selection gives
                // enabled; a selection with NichtBVGUnterstellt false gives disabled; a selection
                // with it true gives enabled.
                IsEnabledNichtBVGUnterstellt = true;
                if (_versicherungBVGSelectedItem != null) {
                    if (NichtBVGUnterstellt == false) {
                        IsEnabledNichtBVGUnterstellt = false;
                    }
                }
                // Rebuilds the BVG tabs after the enablement is settled, from a new copy of
                // ListVersicherungBVG, which must be non-null.
                TabVersicherungBVGAufbauen([.. ListVersicherungBVG]);
            }
        }
        #endregion
        #region VisibilityBVGEineVersicherung
        /// <summary>
        /// Bool flag for the single-insurance BVG layout.
        /// </summary>
        public bool VisibilityBVGEineVersicherung {
            get { return _visibilityBVGEineVersicherung; }
            set {
                if (_visibilityBVGEineVersicherung == value) {
                    return;
                }
                _visibilityBVGEineVersicherung = value;
                OnPropertyChanged(VisibilityBVGEineVersicherungPropertyName);
            }
        }
        #endregion
        #region ListVersicherungDetailBVG
        /// <summary>
        /// Starts as an empty collection, so bindings see an empty tab list rather than null before
        /// the first rebuild.
        /// </summary>
        private ObservableCollection<WIMitarbeiterDetailVersicherungBVGViewModel> _listVersicherungDetailBVG = [];
        public ObservableCollection<WIMitarbeiterDetailVersicherungBVGViewModel> ListVersicherungDetailBVG {
            get => _listVersicherungDetailBVG;
            set {
                if (_listVersicherungDetailBVG == value) {
                    return;
                }
                _listVersicherungDetailBVG = value;
                OnPropertyChanged(ListVersicherungDetailBVGPropertyName);
            }
        }
        #endregion
        #region BVGVersicherungDetailTabSelectedIndex
        /// <summary>
        /// Index-based BVG tab selection; like the KTG index, it is independent of the
        /// selected-item property.
        /// </summary>
        public int BVGVersicherungDetailTabSelectedIndex {
            get => _bvgVersicherungDetailTabSelectedIndex;
            set {
                if (_bvgVersicherungDetailTabSelectedIndex == value) {
                    return;
                }
                _bvgVersicherungDetailTabSelectedIndex = value;
                OnPropertyChanged(BVGVersicherungDetailTabSelectedIndexPropertyName);
            }
        }
        #endregion
        #region BVGVersicherungDetailTabSelectedItem
        /// <summary>
        /// Besides notifying, selecting a BVG tab sets that tab's own VisibilityBVGGrenzbetraege; a
        /// null selection skips this.
        /// </summary>
        public WIMitarbeiterDetailVersicherungBVGViewModel BVGVersicherungDetailTabSelectedItem {
            get => _bvgVersicherungDetailTabSelectedItem;
            set {
                if (_bvgVersicherungDetailTabSelectedItem == value) {
                    return;
                }
                _bvgVersicherungDetailTabSelectedItem = value;
                OnPropertyChanged(BVGVersicherungDetailTabSelectedItemPropertyName);
                if (_bvgVersicherungDetailTabSelectedItem != null) {
                    // Starts from Collapsed and switches to Visible only when
                    // BVGAusnahmeGrenzwerte is exactly true, so false and null both keep the
                    // Grenzbetraege hidden. The change is applied on each selection, so a tab
                    // selected again picks up its current flag.
                    _bvgVersicherungDetailTabSelectedItem.VisibilityBVGGrenzbetraege = System.Windows.Visibility.Collapsed;
                    if (_bvgVersicherungDetailTabSelectedItem.BVGAusnahmeGrenzwerte == true) {
                        _bvgVersicherungDetailTabSelectedItem.VisibilityBVGGrenzbetraege = System.Windows.Visibility.Visible;
                    }
                }
            }
        }
        #endregion
    }
}

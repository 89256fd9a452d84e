/*
 * Holds the bindable state of a QST correction detail view, together with the load and refresh
 * routines that fill it. The state falls into three groups: date and flag properties that mark the
 * record as changed, Visibility properties that show or hide field groups, and IsEnabled
 * properties that lock fields. Every setter follows one pattern: it returns early when the value
 * is unchanged, stores the value in its backing field and raises PropertyChanged with the matching
 * name constant. The data properties also set MDataChanged. OnLoaded runs the startup sequence: it
 * reads the correction, derives field visibility from it, and then resets MDataChanged.
 * WerteAktualisierenExecute overwrites the Abgerechnet properties with values read from payroll
 * data.
 */
using GalneLor.Global;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn
{
    public partial class UCQuellensteuerKorrekturDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region Properties
        /// <summary>
        /// The equality check on a nullable date treats null == null as equal, so assigning null to
        /// an empty date raises no notification and leaves MDataChanged alone. Any real change
        /// marks the record as changed.
        /// </summary>
        public DateTime? QSTGrundKirchensteuerGueltigAb
        {
            get => _qstGrundKirchensteuerGueltigAb;

            set
            {
                if (_qstGrundKirchensteuerGueltigAb == value)
                {
                    return;
                }

                _qstGrundKirchensteuerGueltigAb = value;
                OnPropertyChanged(QSTGrundKirchensteuerGueltigAbPropertyName);

                MDataChanged = true;
            }
        }

        /// <summary>
        /// This flag is paired with QSTGrundBeschaeftigungsGradGueltigAb. Switching it off clears
        /// that date, so no date stays set while the flag is off.
        /// </summary>
        public bool QSTGrundBeschaeftigungsGrad
        {
            get => _qstGrundBeschaeftigungsGrad;

            set
            {
                if (_qstGrundBeschaeftigungsGrad == value)
                {
                    return;
                }

                _qstGrundBeschaeftigungsGrad = value;
                OnPropertyChanged(QSTGrundBeschaeftigungsGradPropertyName);

                MDataChanged = true;

                // The date is cleared through its public setter. If it held a value, the date
                // raises its own notification and sets MDataChanged. If it was already null, that
                // setter returns early and nothing happens there.
                if (!_qstGrundBeschaeftigungsGrad)
                {
                    QSTGrundBeschaeftigungsGradGueltigAb = null;
                }

                // This is raised on every change of the flag, including when it is switched on, so
                // anything bound to the date re-reads it even when the date itself did not change.
                // When the flag was just cleared, this is a second notification for the date.
                OnPropertyChanged(QSTGrundBeschaeftigungsGradGueltigAbPropertyName);
            }
        }

        /// <summary>
        /// This date is also set to null by QSTGrundBeschaeftigungsGrad when that flag is switched
        /// off. Setting it does not check or change the flag.
        /// </summary>
        public DateTime? QSTGrundBeschaeftigungsGradGueltigAb
        {
            get => _qstGrundBeschaeftigungsGradGueltigAb;

            set
            {
                if (_qstGrundBeschaeftigungsGradGueltigAb == value)
                {
                    return;
                }

                _qstGrundBeschaeftigungsGradGueltigAb = value;
                OnPropertyChanged(QSTGrundBeschaeftigungsGradGueltigAbPropertyName);

                MDataChanged = true;
            }
        }

        /// <summary>
        /// This date is cleared by QSTGrundAndere when that flag goes false. Setting the date
        /// directly does not touch the flag.
        /// </summary>
        public DateTime? QSTGrundAndereGueltigAb
        {
            get => _qstGrundAndereGueltigAb;

            set
            {
                if (_qstGrundAndereGueltigAb == value)
                {
                    return;
                }

                _qstGrundAndereGueltigAb = value;
                OnPropertyChanged(QSTGrundAndereGueltigAbPropertyName);

                MDataChanged = true;
            }
        }

        /// <summary>
        /// This follows the same pattern as QSTGrundBeschaeftigungsGrad: switching the flag off
        /// clears QSTGrundAndereGueltigAb, and the date's notification fires on every change of the
        /// flag.
        /// </summary>
        public bool QSTGrundAndere
        {
            get => _qstGrundAndere;

            set
            {
                if (_qstGrundAndere == value)
                {
                    return;
                }

                _qstGrundAndere = value;
                OnPropertyChanged(QSTGrundAnderePropertyName);

                MDataChanged = true;

                // The date is cleared after MDataChanged is already set, so the record counts as
                // changed even if the date was null.
                if (!_qstGrundAndere)
                {
                    QSTGrundAndereGueltigAb = null;
                }

                OnPropertyChanged(QSTGrundAndereGueltigAbPropertyName);
            }
        }

        /// <summary>
        /// From here on the Visibility properties are UI state only. Unlike the data properties
        /// above, their setters never touch MDataChanged, so showing or hiding fields does not mark
        /// the record as changed.
        /// </summary>
        public Visibility VisibilityWarnungIcon
        {
            get => _visibilityWarnungIcon;

            set
            {
                if (_visibilityWarnungIcon == value)
                {
                    return;
                }

                _visibilityWarnungIcon = value;
                OnPropertyChanged(VisibilityWarnungIconPropertyName);
            }
        }

        public Visibility VisibilityWerteAktualisierenButton
        {
            get => _visibilityWerteAktualisierenButton;

            set
            {
                if (_visibilityWerteAktualisierenButton == value)
                {
                    return;
                }

                _visibilityWerteAktualisierenButton = value;
                OnPropertyChanged(VisibilityWerteAktualisierenButtonPropertyName);
            }
        }

        public Visibility VisibilityQSTKorrekturGruende
        {
            get => _visibilityQSTKorrekturGruende;

            set
            {
                if (_visibilityQSTKorrekturGruende == value)
                {
                    return;
                }

                _visibilityQSTKorrekturGruende = value;
                OnPropertyChanged(VisibilityQSTKorrekturGruendePropertyName);
            }
        }

        public Visibility VisibilityQSTSatzbestimmenderLohnLabel
        {
            get => _visibilityQSTSatzbestimmenderLohnLabel;

            set
            {
                if (_visibilityQSTSatzbestimmenderLohnLabel == value)
                {
                    return;
                }

                _visibilityQSTSatzbestimmenderLohnLabel = value;
                OnPropertyChanged(VisibilityQSTSatzbestimmenderLohnLabelPropertyName);
            }
        }

        public Visibility VisibilityQSTSatzbestimmenderLohnAbgerechnet
        {
            get => _visibilityQSTSatzbestimmenderLohnAbgerechnet;

            set
            {
                if (_visibilityQSTSatzbestimmenderLohnAbgerechnet == value)
                {
                    return;
                }

                _visibilityQSTSatzbestimmenderLohnAbgerechnet = value;
                OnPropertyChanged(VisibilityQSTSatzbestimmenderLohnAbgerechnetPropertyName);
            }
        }

        public Visibility VisibilityQSTSatzbestimmenderLohnNeu
        {
            get => _visibilityQSTSatzbestimmenderLohnNeu;

            set
            {
                if (_visibilityQSTSatzbestimmenderLohnNeu == value)
                {
                    return;
                }

                _visibilityQSTSatzbestimmenderLohnNeu = value;
                OnPropertyChanged(VisibilityQSTSatzbestimmenderLohnNeuPropertyName);
            }
        }

        /// <summary>
        /// This value is also written by the setters of VisibilityQSTSteuersatzAbgerechnet and
        /// VisibilityQSTSteuersatzNeu. A direct assignment is overwritten at the next change of
        /// either of them.
        /// </summary>
        public Visibility VisibilityQSTSteuersatz
        {
            get => _visibilityQSTSteuersatz;

            set
            {
                if (_visibilityQSTSteuersatz == value)
                {
                    return;
                }

                _visibilityQSTSteuersatz = value;
                OnPropertyChanged(VisibilityQSTSteuersatzPropertyName);
            }
        }

        /// <summary>
        /// VisibilityQSTSteuersatz is derived from this property and VisibilityQSTSteuersatzNeu. It
        /// is Visible when either of them is Visible, otherwise Collapsed. Example:
        /// Abgerechnet=Collapsed and Neu=Visible gives Visible; Abgerechnet=Hidden and
        /// Neu=Collapsed gives Collapsed, because Hidden does not count as Visible.
        /// </summary>
        public Visibility VisibilityQSTSteuersatzAbgerechnet
        {
            get => _visibilityQSTSteuersatzAbgerechnet;

            set
            {
                if (_visibilityQSTSteuersatzAbgerechnet == value)
                {
                    return;
                }

                _visibilityQSTSteuersatzAbgerechnet = value;
                OnPropertyChanged(VisibilityQSTSteuersatzAbgerechnetPropertyName);

                // The condition reads through the getters after the backing field has been stored,
                // so it sees the new value. The assignment to VisibilityQSTSteuersatz only
                // notifies when the derived result actually differs.
                if (VisibilityQSTSteuersatzAbgerechnet == Visibility.Visible || VisibilityQSTSteuersatzNeu == Visibility.Visible)
                {
                    VisibilityQSTSteuersatz = Visibility.Visible;
                }
                else
                {
                    VisibilityQSTSteuersatz = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// This mirrors VisibilityQSTSteuersatzAbgerechnet. Both setters must keep the same OR
        /// rule; otherwise the combined VisibilityQSTSteuersatz would depend on which of the two
        /// was set last.
        /// </summary>
        public Visibility VisibilityQSTSteuersatzNeu
        {
            get => _visibilityQSTSteuersatzNeu;

            set
            {
                if (_visibilityQSTSteuersatzNeu == value)
                {
                    return;
                }

                _visibilityQSTSteuersatzNeu = value;
                OnPropertyChanged(VisibilityQSTSteuersatzNeuPropertyName);

                // The rule is evaluated after this property's notification has been raised.
                // Bindings therefore see the Neu change first and the combined visibility second.
                if (VisibilityQSTSteuersatzAbgerechnet == Visibility.Visible || VisibilityQSTSteuersatzNeu == Visibility.Visible)
                {
                    VisibilityQSTSteuersatz = Visibility.Visible;
                }
                else
                {
                    VisibilityQSTSteuersatz = Visibility.Collapsed;
                }
            }
        }

        public Visibility VisibilityQSTBetragAbgerechnet
        {
            get => _visibilityQSTBetragAbgerechnet;

            set
            {
                if (_visibilityQSTBetragAbgerechnet == value)
                {
                    return;
                }

                _visibilityQSTBetragAbgerechnet = value;
                OnPropertyChanged(VisibilityQSTBetragAbgerechnetPropertyName);
            }
        }

        public Visibility VisibilityQSTBetragNeu
        {
            get => _visibilityQSTBetragNeu;

            set
            {
                if (_visibilityQSTBetragNeu == value)
                {
                    return;
                }

                _visibilityQSTBetragNeu = value;
                OnPropertyChanged(VisibilityQSTBetragNeuPropertyName);
            }
        }

        public Visibility VisibilityQSTCodeAbgerechnet
        {
            get => _visibilityQSTCodeAbgerechnet;

            set
            {
                if (_visibilityQSTCodeAbgerechnet == value)
                {
                    return;
                }

                _visibilityQSTCodeAbgerechnet = value;
                OnPropertyChanged(VisibilityQSTCodeAbgerechnetPropertyName);
            }
        }

        public Visibility VisibilityQSTCodeVordefiniertAbgerechnet
        {
            get => _visibilityQSTCodeVordefiniertAbgerechnet;

            set
            {
                if (_visibilityQSTCodeVordefiniertAbgerechnet == value)
                {
                    return;
                }

                _visibilityQSTCodeVordefiniertAbgerechnet = value;
                OnPropertyChanged(VisibilityQSTCodeVordefiniertAbgerechnetPropertyName);
            }
        }

        public Visibility VisibilityQSTOffeneKategorieAbgerechnet
        {
            get => _visibilityQSTOffeneKategorieAbgerechnet;

            set
            {
                if (_visibilityQSTOffeneKategorieAbgerechnet == value)
                {
                    return;
                }

                _visibilityQSTOffeneKategorieAbgerechnet = value;
                OnPropertyChanged(VisibilityQSTOffeneKategorieAbgerechnetPropertyName);
            }
        }

        public Visibility VisibilityQSTLohnAbgerechnet
        {
            get => _visibilityQSTLohnAbgerechnet;

            set
            {
                if (_visibilityQSTLohnAbgerechnet == value)
                {
                    return;
                }

                _visibilityQSTLohnAbgerechnet = value;
                OnPropertyChanged(VisibilityQSTLohnAbgerechnetPropertyName);
            }
        }

        public Visibility VisibilityQSTLohnNeu
        {
            get => _visibilityQSTLohnNeu;

            set
            {
                if (_visibilityQSTLohnNeu == value)
                {
                    return;
                }

                _visibilityQSTLohnNeu = value;
                OnPropertyChanged(VisibilityQSTLohnNeuPropertyName);
            }
        }

        public Visibility VisibilityQSTLohnAbgerechnetGleichSatzbestimmend
        {
            get => _visibilityQSTLohnAbgerechnetGleichSatzbestimmend;

            set
            {
                if (_visibilityQSTLohnAbgerechnetGleichSatzbestimmend == value)
                {
                    return;
                }

                _visibilityQSTLohnAbgerechnetGleichSatzbestimmend = value;
                OnPropertyChanged(VisibilityQSTLohnAbgerechnetGleichSatzbestimmendPropertyName);
            }
        }

        public Visibility VisibilityQSTKantonAbgerechnet
        {
            get => _visibilityQSTKantonAbgerechnet;

            set
            {
                if (_visibilityQSTKantonAbgerechnet == value)
                {
                    return;
                }

                _visibilityQSTKantonAbgerechnet = value;
                OnPropertyChanged(VisibilityQSTKantonAbgerechnetPropertyName);
            }
        }

        public Visibility VisibilityQSTCodeNeu
        {
            get => _visibilityQSTCodeNeu;

            set
            {
                if (_visibilityQSTCodeNeu == value)
                {
                    return;
                }

                _visibilityQSTCodeNeu = value;
                OnPropertyChanged(VisibilityQSTCodeNeuPropertyName);
            }
        }

        public Visibility VisibilityQSTCodeVordefiniertNeu
        {
            get => _visibilityQSTCodeVordefiniertNeu;

            set
            {
                if (_visibilityQSTCodeVordefiniertNeu == value)
                {
                    return;
                }

                _visibilityQSTCodeVordefiniertNeu = value;
                OnPropertyChanged(VisibilityQSTCodeVordefiniertNeuPropertyName);
            }
        }

        public Visibility VisibilityQSTOffeneKategorieNeu
        {
            get => _visibilityQSTOffeneKategorieNeu;

            set
            {
                if (_visibilityQSTOffeneKategorieNeu == value)
                {
                    return;
                }

                _visibilityQSTOffeneKategorieNeu = value;
                OnPropertyChanged(VisibilityQSTOffeneKategorieNeuPropertyName);
            }
        }

        public Visibility VisibilityQSTLohnNeuGleichSatzbestimmend
        {
            get => _visibilityQSTLohnNeuGleichSatzbestimmend;

            set
            {
                if (_visibilityQSTLohnNeuGleichSatzbestimmend == value)
                {
                    return;
                }

                _visibilityQSTLohnNeuGleichSatzbestimmend = value;
                OnPropertyChanged(VisibilityQSTLohnNeuGleichSatzbestimmendPropertyName);
            }
        }

        public Visibility VisibilityQSTKantonNeu
        {
            get => _visibilityQSTKantonNeu;

            set
            {
                if (_visibilityQSTKantonNeu == value)
                {
                    return;
                }

                _visibilityQSTKantonNeu = value;
                OnPropertyChanged(VisibilityQSTKantonNeuPropertyName);
            }
        }

        /// <summary>
        /// The enable flags are plain view state. Like the visibility properties, they leave
        /// MDataChanged untouched and only notify when the value differs.
        /// </summary>
        public bool IsEnabledDatenAusLohnabrechnung
        {
            get => _isEnabledDatenAusLohnabrechnung;

            set
            {
                if (_isEnabledDatenAusLohnabrechnung == value)
                {
                    return;
                }

                _isEnabledDatenAusLohnabrechnung = value;
                OnPropertyChanged(IsEnabledDatenAusLohnabrechnungPropertyName);
            }
        }

        public bool IsEnabledQSTLohnAbgerechnet
        {
            get => _isEnabledQSTLohnAbgerechnet;

            set
            {
                if (_isEnabledQSTLohnAbgerechnet == value)
                {
                    return;
                }

                _isEnabledQSTLohnAbgerechnet = value;
                OnPropertyChanged(IsEnabledQSTLohnAbgerechnetPropertyName);
            }
        }

        public bool IsEnabledQSTLohnAbgerechnetGleichSatzbestimmend
        {
            get => _isEnabledQSTLohnAbgerechnetGleichSatzbestimmend;

            set
            {
                if (_isEnabledQSTLohnAbgerechnetGleichSatzbestimmend == value)
                {
                    return;
                }

                _isEnabledQSTLohnAbgerechnetGleichSatzbestimmend = value;
                OnPropertyChanged(IsEnabledQSTLohnAbgerechnetGleichSatzbestimmendPropertyName);
            }
        }

        public bool IsEnabledQSTSatzbestimmenderLohnAbgerechnet
        {
            get => _isEnabledQSTSatzbestimmenderLohnAbgerechnet;

            set
            {
                if (_isEnabledQSTSatzbestimmenderLohnAbgerechnet == value)
                {
                    return;
                }

                _isEnabledQSTSatzbestimmenderLohnAbgerechnet = value;
                OnPropertyChanged(IsEnabledQSTSatzbestimmenderLohnAbgerechnetPropertyName);
            }
        }

        public bool IsEnabledQSTSteuersatzAbgerechnet
        {
            get => _isEnabledQSTSteuersatzAbgerechnet;

            set
            {
                if (_isEnabledQSTSteuersatzAbgerechnet == value)
                {
                    return;
                }

                _isEnabledQSTSteuersatzAbgerechnet = value;
                OnPropertyChanged(IsEnabledQSTSteuersatzAbgerechnetPropertyName);
            }
        }

        public bool IsEnabledQSTAbzugAbgerechnet
        {
            get => _isEnabledQSTAbzugAbgerechnet;

            set
            {
                if (_isEnabledQSTAbzugAbgerechnet == value)
                {
                    return;
                }

                _isEnabledQSTAbzugAbgerechnet = value;
                OnPropertyChanged(IsEnabledQSTAbzugAbgerechnetPropertyName);
            }
        }

        public bool IsEnabledQSTLohnNeuGleichSatzbestimmend
        {
            get => _isEnabledQSTLohnNeuGleichSatzbestimmend;

            set
            {
                if (_isEnabledQSTLohnNeuGleichSatzbestimmend == value)
                {
                    return;
                }

                _isEnabledQSTLohnNeuGleichSatzbestimmend = value;
                OnPropertyChanged(IsEnabledQSTLohnNeuGleichSatzbestimmendPropertyName);
            }
        }

        public bool IsEnabledQSTSatzbestimmenderLohnNeu
        {
            get => _isEnabledQSTSatzbestimmenderLohnNeu;

            set
            {
                if (_isEnabledQSTSatzbestimmenderLohnNeu == value)
                {
                    return;
                }

                _isEnabledQSTSatzbestimmenderLohnNeu = value;
                OnPropertyChanged(IsEnabledQSTSatzbestimmenderLohnNeuPropertyName);
            }
        }

        public bool IsEnabledQSTSteuersatzNeu
        {
            get => _isEnabledQSTSteuersatzNeu;

            set
            {
                if (_isEnabledQSTSteuersatzNeu == value)
                {
                    return;
                }

                _isEnabledQSTSteuersatzNeu = value;
                OnPropertyChanged(IsEnabledQSTSteuersatzNeuPropertyName);
            }
        }

        public bool IsEnabledQSTAbzugNeu
        {
            get => _isEnabledQSTAbzugNeu;

            set
            {
                if (_isEnabledQSTAbzugNeu == value)
                {
                    return;
                }

                _isEnabledQSTAbzugNeu = value;
                OnPropertyChanged(IsEnabledQSTAbzugNeuPropertyName);
            }
        }

        /// <summary>
        /// This is a stored flag, not computed in the getter. It reports whatever was last
        /// assigned, so a validation step has to set it explicitly for it to reflect the current
        /// field values.
        /// </summary>
        public bool AllPropertiesValid
        {
            get => _allPropertiesValid;

            set
            {
                if (_allPropertiesValid == value)
                {
                    return;
                }

                _allPropertiesValid = value;
                OnPropertyChanged(AllPropertiesValidPropertyName);
            }
        }

        /// <summary>
        /// String equality here is by value, so null and an empty string are different values, and
        /// switching between them raises a notification.
        /// </summary>
        public string NullText
        {
            get => _nullText;

            set
            {
                if (_nullText == value)
                {
                    return;
                }

                _nullText = value;
                OnPropertyChanged(NullTextPropertyName);
            }
        }
        #endregion

        #region ExtendedFunctions
        /// <summary>
        /// Startup sequence in which order matters. The read-only flags are reset and applied
        /// before the correction is read, field visibility is computed after the values exist, and
        /// the initialization and change flags are set only once everything is filled.
        /// </summary>
        private void OnLoaded()
        {
            try
            {
                // The user's Enter-as-Tab keyboard setting is copied into EnterKeyTraversal on
                // every load.
                this.EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

                // MFelderInitalisierungBeendet stays false while the fields are filled and becomes
                // true only after SetVisibilityFelder. MNurAnzeigeAusBerechtigung is reset here so
                // that SetNurAnzeigen starts from a writable state on each load.
                MFelderInitalisierungBeendet = false;
                MNurAnzeigeAusBerechtigung = false;

                // The canton list is assigned before GetQSTKorrektur fills the record's values.
                ListKanton = AOLOTools.GetListKanton();

                // Both display-only checks run before the data is read. The second one applies its
                // own condition on top of the first.
                this.SetNurAnzeigen();
                this.SetNurAnzeigenWennInLohnabrechnung();

                // This fills the properties from StartQSTKorrektur. Their setters set
                // MDataChanged, which is why it is reset further down.
                GetQSTKorrektur(StartQSTKorrektur);

                // Visibility depends on the values just loaded, so it must run after
                // GetQSTKorrektur.
                this.SetVisibilityFelder();

                MFelderInitalisierungBeendet = true;
                // MDataChanged is reset after all values are in place, so loading alone never
                // leaves the record marked as changed.
                MDataChanged = false;

                // Tooltips, title and focus are set last, once the data and visibility are final.
                this.SetToolTipText();
                this.SetTitel();
                this.SetFocus();
            }
            catch (Exception ex)
            {
                // On any failure, the innermost exception is logged and the remaining steps are
                // skipped. MFelderInitalisierungBeendet can then stay false and MDataChanged can
                // remain true from values set before the failure.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Reads the billed QST values for the selected period and employee from payroll data and
        /// overwrites the Abgerechnet properties. The Neu values and the QSTGrund properties are
        /// left unchanged.
        /// </summary>
        private void WerteAktualisierenExecute()
        {
            // This lookup runs before the try block, so an exception thrown here is not caught by
            // the catch below and propagates to the caller.
            AALStrukQSTKorrekturDetailLohnabrechnug lohnabrechnungsDaten = AOLOTools.GetQSTDatenAusLohnabrechnung(SelectedAbrechnungsPeriode, SelectedMitarbeiter);

            try
            {
                // When no payroll data is returned, nothing is changed and the existing
                // Abgerechnet values stay.
                if (lohnabrechnungsDaten != null)
                {
                    // The determination type is derived from the billed category type and the
                    // predefined category ID. If no type is found,
                    // QSTSteuersatzBestimmungAbgerechnetID keeps its previous value. A type whose
                    // ID is null sets it to the default value of its type through
                    // GetValueOrDefault.
                    AOLOQSTSteuersatzBestimmungTyp steuersatzBestimmungTyp = AOLOTools.GetSteuersatzBestimmungTyp(lohnabrechnungsDaten.QSTCodeKategorieTypAbgerechnet, lohnabrechnungsDaten.QSTVordefinierteKategorieIDAbgerechnet);
                    if (steuersatzBestimmungTyp is not null)
                    {
                        QSTSteuersatzBestimmungAbgerechnetID = steuersatzBestimmungTyp.ID.GetValueOrDefault();
                    }

                    // The values are copied one by one through the properties, so each change
                    // raises its own notification. A failure part way through leaves the earlier
                    // fields already updated.
                    QSTCodeAbgerechnet = lohnabrechnungsDaten.QSTCodeAbgerechnet;
                    QSTOffeneKategorieAbgerechnet = lohnabrechnungsDaten.QSTOffeneKategorieAbgerechnet;
                    QSTKantonCDAbgerechnet = lohnabrechnungsDaten.QSTKantonCDAbgerechnet;

                    QSTLohnAbgerechnet = lohnabrechnungsDaten.QSTLohnAbgerechnet;
                    QSTSatzbestimmenderLohnAbgerechnet = lohnabrechnungsDaten.QSTSatzbestimmenderLohnAbgerechnet;

                    // QSTSteuersatzNulltext from the payroll data goes into
                    // QSTSteuersatzAbgerechnetNullText, not into this class's NullText property.
                    QSTSteuersatzAbgerechnet = lohnabrechnungsDaten.QSTSteuersatz;
                    QSTSteuersatzAbgerechnetNullText = lohnabrechnungsDaten.QSTSteuersatzNulltext;

                    QSTBetragAbgerechnet = lohnabrechnungsDaten.QSTBetragAbgerechnet;
                }

            }
            catch (Exception ex)
            {
                // Errors during the copy are logged with their innermost exception and not
                // rethrown, so the command simply ends with whatever fields were updated up to
                // that point.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// This always returns true, so enabling the refresh command does not depend on whether a
        /// period or employee is selected.
        /// </summary>
        public bool WerteAktualisierenCanExecute()
        {
            return true;
        }
        #endregion
    }
}

/*
 * Holds the bindable state for the settled ("Abgerechnet") side of a QST correction entry for one
 * employee and keeps its dependent values consistent while the user edits it. Most setters ignore
 * an unchanged value, raise PropertyChanged and often set the shared MDataChanged flag. Choosing a
 * rate-determination type in SelectedQSTSteuersatzBestimmungAbgerechnet decides which input fields
 * are visible or editable, and it clears values when no deduction applies. Changes to wage, code,
 * canton, category or rate-determining wage re-run SetQSTSteuersatzAbgerechnet. Wage and rate
 * produce the amount only when the correction type is Manuell and the message type is
 * Korrekturmeldung, so those two selections must be set before the wage or rate is entered. Wage
 * and amount setters then refresh the difference texts against the "Neu" values.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report.Lohn;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Datenbank;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
#nullable disable

namespace GalneLor.Lohn
{
    /// <summary>
    /// Stellt ein UserControl-Detail für den Mitarbeiter mit den
    /// Daten der QSt bereit.
    /// </summary>
    public partial class UCQuellensteuerKorrekturDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region BindingFieldProperties

        #region QSTMeldungstypText

        /// <summary>
        /// QSTMeldungstypText
        /// </summary>
        public string QSTMeldungstypText
        {
            get
            {
                return _qstMeldungstypText;
            }
            set
            {
                // The early return keeps re-assigning the same text from raising PropertyChanged;
                // every setter in this file uses the same guard for the same reason.
                if (_qstMeldungstypText == value)
                {
                    return;
                }

                _qstMeldungstypText = value;
                OnPropertyChanged(QSTMeldungstypTextPropertyName);
            }
        }
        #endregion //QSTMeldungstypText

        #region SelectedMitarbeiter

        #endregion //SelectedMitarbeiter

        #region MitarbeiterID

        /// <summary>
        /// MitarbeiterID
        /// </summary>
        public int MitarbeiterID
        {
            get
            {
                return _mitarbeiterID;
            }
            set
            {
                if (_mitarbeiterID == value)
                {
                    return;
                }

                _mitarbeiterID = value;
                OnPropertyChanged(MitarbeiterIDPropertyName);
                // Changing the employee ID marks the detail as modified, while the display-text
                // properties such as MitarbeiterText and QSTMeldungstypText never touch
                // MDataChanged.
                MDataChanged = true;
            }
        }
        #endregion //MitarbeiterID

        #region MitarbeiterText

        /// <summary>
        /// MitarbeiterText
        /// </summary>
        public string MitarbeiterText
        {
            get
            {
                return _mitarbeiterText;
            }
            set
            {
                if (_mitarbeiterText == value)
                {
                    return;
                }

                _mitarbeiterText = value;
                OnPropertyChanged(MitarbeiterTextPropertyName);
            }
        }
        #endregion //MitarbeiterText

        #region SelectedAbrechnungsPeriode

        /// <summary>
        /// SelectedAbrechnungsPeriode
        /// </summary>
        public AMAMOLOAbrechnungsPeriode SelectedAbrechnungsPeriode
        {
            get
            {
                return _selectedAbrechnungsPeriode;
            }
            set
            {
                if (_selectedAbrechnungsPeriode == value)
                {
                    return;
                }

                _selectedAbrechnungsPeriode = value;
                OnPropertyChanged(SelectedAbrechnungsPeriodePropertyName);
                // Only the dirty flag reacts to a new period here; no other property is
                // recalculated from the selection in this setter.
                MDataChanged = true;
            }
        }
        #endregion //SelectedAbrechnungsPeriode

        #region QSTAbrechnungsPeriodeJahrMonatID

        /// <summary>
        /// QSTAbrechnungsPeriodeJahrMonatID
        /// </summary>
        public int? QSTAbrechnungsPeriodeJahrMonatID
        {
            get
            {
                return _qstAbrechnungsPeriodeJahrMonatID;
            }
            set
            {
                // Lifted comparison on int?: two nulls count as equal and return early, while null
                // versus a number counts as a change.
                if (_qstAbrechnungsPeriodeJahrMonatID == value)
                {
                    return;
                }

                _qstAbrechnungsPeriodeJahrMonatID = value;
                OnPropertyChanged(QSTAbrechnungsPeriodeJahrMonatIDPropertyName);
            }
        }
        #endregion //QSTAbrechnungsPeriodeJahrMonatID

        #region ZuKorrigierendeAbrechnungsperiodeText


        /// <summary>
        /// ZuKorrigierendeAbrechnungsperiodeText
        /// </summary>
        public string ZuKorrigierendeAbrechnungsperiodeText
        {
            get
            {
                return _zuKorrigierendeAbrechnungsperiodeText;
            }
            set
            {
                if (_zuKorrigierendeAbrechnungsperiodeText == value)
                {
                    return;
                }

                _zuKorrigierendeAbrechnungsperiodeText = value;
                OnPropertyChanged(ZuKorrigierendeAbrechnungsperiodeTextPropertyName);
            }
        }
        #endregion //ZuKorrigierendeAbrechnungsperiodeText

        #region QSTKorrekturJahr

        /// <summary>
        /// QSTKorrekturJahr
        /// </summary>
        public int? QSTKorrekturJahr
        {
            get
            {
                return _qstKorrekturJahr;
            }
            set
            {
                if (_qstKorrekturJahr == value)
                {
                    return;
                }

                _qstKorrekturJahr = value;
                // The correction year and period ID only notify; they neither mark the entry dirty
                // nor trigger any recalculation.
                OnPropertyChanged(QSTKorrekturJahrPropertyName);
            }
        }
        #endregion //QSTKorrekturJahr

        #region QSTKorrekturPeriodeID

        /// <summary>
        /// QSTKorrekturPeriodeID
        /// </summary>
        public int? QSTKorrekturPeriodeID
        {
            get
            {
                return _qstKorrekturPeriodeID;
            }
            set
            {
                if (_qstKorrekturPeriodeID == value)
                {
                    return;
                }

                _qstKorrekturPeriodeID = value;
                OnPropertyChanged(QSTKorrekturPeriodeIDPropertyName);
            }
        }
        #endregion //QSTKorrekturPeriodeID

        #region ListQSTKorrekturTyp

        /// <summary>
        /// ListQSTKorrekturTyp
        /// </summary>
        public List<AOLOQSTKorrekturTyp> ListQSTKorrekturTyp
        {
            get
            {
                return _listQSTKorrekturTyp;
            }
            set
            {
                // List<T> is compared by reference, so filling or clearing the same list instance
                // and assigning it again raises no notification.
                if (_listQSTKorrekturTyp == value)
                {
                    return;
                }

                _listQSTKorrekturTyp = value;
                OnPropertyChanged(ListQSTKorrekturTypPropertyName);
            }
        }
        #endregion //ListQSTKorrekturTyp

        #region QSTKorrekturTypSelectedItem

        /// <summary>
        /// QSTKorrekturTypSelectedItem
        /// </summary>
        public AOLOQSTKorrekturTyp QSTKorrekturTypSelectedItem
        {
            get
            {
                return _qstKorrekturTypSelectedItem;
            }
            set
            {
                if (_qstKorrekturTypSelectedItem == value)
                {
                    return;
                }

                _qstKorrekturTypSelectedItem = value;
                OnPropertyChanged(QSTKorrekturTypSelectedItemPropertyName);
                // Selecting the correction type marks the entry dirty but does not re-run the
                // visibility logic. The Manuell checks in the rate-determination, wage and rate
                // setters read this selection only when those setters run next, so the type should
                // be chosen before them.
                MDataChanged = true;
            }
        }
        #endregion //QSTKorrekturTypSelectedItem

        #region ListKanton

        /// <summary>
        /// ListKanton
        /// </summary>
        public ObservableCollection<ASYMOKantone> ListKanton
        {
            get
            {
                return _listKanton;
            }
            set
            {
                // ObservableCollection is also compared by reference here; replacing the list with
                // a new instance is what refreshes the binding.
                if (_listKanton == value)
                {
                    return;
                }

                _listKanton = value;
                OnPropertyChanged(ListKantonPropertyName);
            }
        }
        #endregion //ListKanton

        #region QSTAnzahlEffArbeitstageAbgerechnert

        /// <summary>
        /// QSTAnzahlEffArbeitstageAbgerechnert
        /// </summary>
        public int? QSTAnzahlEffArbeitstageAbgerechnert
        {
            get
            {
                return _qstAnzahlEffArbeitstageAbgerechnert;
            }
            set
            {
                if (_qstAnzahlEffArbeitstageAbgerechnert == value)
                {
                    return;
                }

                _qstAnzahlEffArbeitstageAbgerechnert = value;
                // The settled working-day count is display state only: no dirty flag and no
                // recalculation.
                OnPropertyChanged(QSTAnzahlEffArbeitstageAbgerechnertPropertyName);
            }
        }
        #endregion //QSTAnzahlEffArbeitstageAbgerechnert

        #region ListQSTSteuersatzBestimmungAbgerechnet

        /// <summary>
        /// ListQSTSteuersatzBestimmungAbgerechnet
        /// </summary>
        public List<AOLOQSTSteuersatzBestimmungTyp> ListQSTSteuersatzBestimmungAbgerechnet
        {
            get
            {
                return _listQSTSteuersatzBestimmungAbgerechnet;
            }
            set
            {
                if (_listQSTSteuersatzBestimmungAbgerechnet == value)
                {
                    return;
                }

                _listQSTSteuersatzBestimmungAbgerechnet = value;
                OnPropertyChanged(ListQSTSteuersatzBestimmungAbgerechnetPropertyName);
            }
        }
        #endregion //ListQSTSteuersatzBestimmungAbgerechnet

        #region SelectedQSTSteuersatzBestimmungAbgerechnet

        /// <summary>
        /// SelectedQSTSteuersatzBestimmungAbgerechnet
        /// </summary>
        public AOLOQSTSteuersatzBestimmungTyp SelectedQSTSteuersatzBestimmungAbgerechnet
        {
            get
            {
                return _selectedQSTSteuersatzBestimmungAbgerechnet;
            }
            set
            {
                if (_selectedQSTSteuersatzBestimmungAbgerechnet == value)
                {
                    return;
                }

                _selectedQSTSteuersatzBestimmungAbgerechnet = value;
                OnPropertyChanged(SelectedQSTSteuersatzBestimmungAbgerechnetPropertyName);
                // Everything below runs only when the selection actually changes, because of the
                // guard above; re-selecting the same entry does not refresh visibility or values.
                MDataChanged = true;

                // Canton, wage and later the amount start out visible on every change, so a
                // previous OhneQSTAbzug choice that collapsed them is undone before the
                // type-specific branches run.
                VisibilityQSTKantonAbgerechnet = Visibility.Visible;
                VisibilityQSTLohnAbgerechnet = Visibility.Visible;

                // The else belongs to the inner if, so with no message type selected the rate
                // field keeps whatever visibility it had before; it is shown only for
                // Korrekturmeldung and collapsed for any other message type.
                if (QSTKorrekturMeldungsTypSelectedItem != null)
                    if (QSTKorrekturMeldungsTypSelectedItem.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturMeldungsTyp.Korrekturmeldung)
                        VisibilityQSTSteuersatzAbgerechnet = Visibility.Visible;
                    else
                        VisibilityQSTSteuersatzAbgerechnet = Visibility.Collapsed;

                VisibilityQSTBetragAbgerechnet = Visibility.Visible;

                // The rate is read-only by default; only type 110 or the open category under a
                // Manuell correction switch it back to editable below.
                IsEnabledQSTSteuersatzAbgerechnet = false;

                // A null selection stops here: the baseline visibilities above stay in place, no
                // values are cleared, the rate is not recalculated and no dependent notifications
                // are raised.
                if (_selectedQSTSteuersatzBestimmungAbgerechnet != null)
                {
                    #region Sonderfall
                    // Types 100 and 110 show only the free code input. This if stands apart from
                    // the chain that starts at the next if, so for 100 the later else-if
                    // comparisons against the enum IDs are still evaluated.
                    if (_selectedQSTSteuersatzBestimmungAbgerechnet.ID == 100
                        || _selectedQSTSteuersatzBestimmungAbgerechnet.ID == 110)
                    {
                        VisibilityQSTCodeAbgerechnet = Visibility.Visible;
                        VisibilityQSTCodeVordefiniertAbgerechnet = Visibility.Collapsed;
                        VisibilityQSTOffeneKategorieAbgerechnet = Visibility.Collapsed;
                    }
                    #endregion //Sonderfall
                    #region Spezifischer Code
                    // Type 110 repeats the code-only layout and additionally lets the user type
                    // the rate, but only when the correction type is Manuell; with no correction
                    // type selected the rate stays disabled.
                    if (_selectedQSTSteuersatzBestimmungAbgerechnet.ID == 110)
                    {
                        VisibilityQSTCodeAbgerechnet = Visibility.Visible;
                        VisibilityQSTCodeVordefiniertAbgerechnet = Visibility.Collapsed;
                        VisibilityQSTOffeneKategorieAbgerechnet = Visibility.Collapsed;

                        if (QSTKorrekturTypSelectedItem != null)
                            if (QSTKorrekturTypSelectedItem.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturTyp.Manuell)
                                IsEnabledQSTSteuersatzAbgerechnet = true;
                    }
                    #endregion //Spezifischer Code
                    #region CodeVordefiniert
                    else if (_selectedQSTSteuersatzBestimmungAbgerechnet.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.QSTVordefSonderveinbarung
                        || _selectedQSTSteuersatzBestimmungAbgerechnet.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.QSTVordefVRHonorar
                        || _selectedQSTSteuersatzBestimmungAbgerechnet.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.QSTVordefGeldwertLeistungWohnsitzAusland)
                    {
                        // For each of the three predefined types only the predefined-code field is
                        // shown, and a fixed code string is written into it. That setter neither
                        // marks the entry dirty nor recalculates the rate.
                        VisibilityQSTCodeAbgerechnet = Visibility.Collapsed;
                        VisibilityQSTCodeVordefiniertAbgerechnet = Visibility.Visible;
                        VisibilityQSTOffeneKategorieAbgerechnet = Visibility.Collapsed;

                        if (_selectedQSTSteuersatzBestimmungAbgerechnet.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.QSTVordefSonderveinbarung)
                            QSTCodeVordefiniertAbgerechnet = "---";
                        else if (_selectedQSTSteuersatzBestimmungAbgerechnet.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.QSTVordefVRHonorar)
                            QSTCodeVordefiniertAbgerechnet = "HEx";
                        else if (_selectedQSTSteuersatzBestimmungAbgerechnet.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.QSTVordefGeldwertLeistungWohnsitzAusland)
                            QSTCodeVordefiniertAbgerechnet = "MEx";
                    }
                    #endregion //CodeVordefiniert
                    #region OffeneKategorie
                    else if (_selectedQSTSteuersatzBestimmungAbgerechnet.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.QSTOffeneKategorie)
                    {
                        // Open category: only the category input is visible. As with type 110, the
                        // rate becomes editable only for a Manuell correction.
                        VisibilityQSTCodeAbgerechnet = Visibility.Collapsed;
                        VisibilityQSTCodeVordefiniertAbgerechnet = Visibility.Collapsed;
                        VisibilityQSTOffeneKategorieAbgerechnet = Visibility.Visible;

                        if (QSTKorrekturTypSelectedItem != null)
                            if (QSTKorrekturTypSelectedItem.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturTyp.Manuell)
                                IsEnabledQSTSteuersatzAbgerechnet = true;

                    }
                    #endregion //OffeneKategorie
                    #region SteuersatzLohnAbhängig
                    else if (_selectedQSTSteuersatzBestimmungAbgerechnet.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTSteuersatzBestimmungTypKorrektur.OhneQSTAbzug)
                    {
                        // No deduction: all eight detail fields are collapsed, including the
                        // rate-determining wage and the rate, which the baseline above never
                        // collapses.
                        VisibilityQSTKantonAbgerechnet = Visibility.Collapsed;
                        VisibilityQSTCodeAbgerechnet = Visibility.Collapsed;
                        VisibilityQSTCodeVordefiniertAbgerechnet = Visibility.Collapsed;
                        VisibilityQSTOffeneKategorieAbgerechnet = Visibility.Collapsed;
                        VisibilityQSTLohnAbgerechnet = Visibility.Collapsed;
                        VisibilityQSTSatzbestimmenderLohnAbgerechnet = Visibility.Collapsed;
                        VisibilityQSTSteuersatzAbgerechnet = Visibility.Collapsed;
                        VisibilityQSTBetragAbgerechnet = Visibility.Collapsed;

                        // Alle evtl. vorhandenen Einträge löschen
                        QSTKantonCDAbgerechnet = null;
                        // Each reset goes through its property setter, so side effects run.
                        // Clearing the code skips the rate recalculation because its setter only
                        // reacts to non-empty codes.
                        QSTCodeAbgerechnet = null;
                        QSTCodeVordefiniertAbgerechnet = null;
                        // The category is reset to an empty string, and its setter calls
                        // SetQSTSteuersatzAbgerechnet regardless of the value.
                        QSTOffeneKategorieAbgerechnet = string.Empty;
                        // Setting the wage to null also copies null into the rate-determining
                        // wage, unless the Manuell/type-100/flag-false exception applies, and it
                        // recomputes the wage difference from QSTLohnNeu alone.
                        QSTLohnAbgerechnet = null;
                        QSTSatzbestimmenderLohnAbgerechnet = null;
                        QSTSteuersatzAbgerechnet = null;
                        QSTBetragAbgerechnet = null;
                    }
                    #endregion //SteuersatzLohnAbhängig

                    // After the type-specific layout is set, the "wage equals rate-determining
                    // wage" toggle gets its visibility from the helper. The Manuell handling below
                    // depends on this result, so the order matters.
                    VisibilityQSTLohnAbgerechnetGleichSatzbestimmend = SetVisibilityQSTLohnAbgerechnetGleichSatzbestimmend();

                    // Only for a Manuell correction: the toggle is editable when it is visible.
                    // When it is hidden, the flag is forced to true and the rate-determining wage
                    // is copied from the wage.
                    if (QSTKorrekturTypSelectedItem != null)
                    {
                        if (QSTKorrekturTypSelectedItem.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturTyp.Manuell)
                        {
                            IsEnabledQSTLohnAbgerechnetGleichSatzbestimmend = false;

                            if (VisibilityQSTLohnAbgerechnetGleichSatzbestimmend == Visibility.Visible)
                                IsEnabledQSTLohnAbgerechnetGleichSatzbestimmend = true;
                            else
                            {
                                QSTLohnAbgerechnetIstGleichSatzbestimmend = true;
                                // Repeating the copy is needed when the flag was already true,
                                // because then the flag setter returns early and does not copy the
                                // wage itself.
                                QSTSatzbestimmenderLohnAbgerechnet = QSTLohnAbgerechnet;
                            }
                        }
                    }

                    // The rate-determining wage field visibility is refreshed after the flag may
                    // have changed, and only then is the rate recalculated from the final inputs.
                    SetVisibilitySatzbestimmenderLohn();

                    SetQSTSteuersatzAbgerechnet();

                    // These notifications are raised even for values that did not change, so
                    // bindings re-read canton, code, category, wages, rate and amount after a type
                    // switch. They also cover the ID of the "Neu" rate-determination type.
                    OnPropertyChanged(QSTSteuersatzBestimmungNeuIDPropertyName);
                    OnPropertyChanged(QSTKantonCDAbgerechnetPropertyName);
                    OnPropertyChanged(QSTCodeAbgerechnetPropertyName);
                    OnPropertyChanged(QSTOffeneKategorieAbgerechnetPropertyName);
                    OnPropertyChanged(QSTLohnAbgerechnetPropertyName);
                    OnPropertyChanged(QSTSatzbestimmenderLohnAbgerechnetPropertyName);
                    OnPropertyChanged(QSTSteuersatzAbgerechnetPropertyName);
                    OnPropertyChanged(QSTBetragAbgerechnetPropertyName);
                }
            }
        }
        #endregion //SelectedQSTSteuersatzBestimmungAbgerechnet

        #region QSTSteuersatzBestimmungAbgerechnetID

        /// <summary>
        /// QSTSteuersatzBestimmungAbgerechnetID
        /// </summary>
        public int? QSTSteuersatzBestimmungAbgerechnetID
        {
            get
            {
                return _qstSteuersatzBestimmungAbgerechnetID;
            }
            set
            {
                // The ID is kept separately from SelectedQSTSteuersatzBestimmungAbgerechnet;
                // setting it neither changes the selection nor marks the entry dirty.
                if (_qstSteuersatzBestimmungAbgerechnetID == value)
                {
                    return;
                }

                _qstSteuersatzBestimmungAbgerechnetID = value;

                OnPropertyChanged(QSTSteuersatzBestimmungAbgerechnetIDPropertyName);
            }
        }
        #endregion //QSTSteuersatzBestimmungAbgerechnetID

        #region QSTCodeAbgerechnet

        /// <summary>
        /// QSTCodeAbgerechnet
        /// </summary>
        public string QSTCodeAbgerechnet
        {
            get
            {
                return _qstCodeAbgerechnet;
            }
            set
            {
                if (_qstCodeAbgerechnet == value)
                {
                    return;
                }

                _qstCodeAbgerechnet = value;
                OnPropertyChanged(QSTCodeAbgerechnetPropertyName);
                MDataChanged = true;

                // The rate is recalculated only for a non-empty code; clearing the code leaves the
                // current rate as it is.
                if (!string.IsNullOrEmpty(_qstCodeAbgerechnet))
                {
                    SetQSTSteuersatzAbgerechnet();
                }
            }
        }
        #endregion //QSTCodeAbgerechnet

        #region QSTCodeVordefiniertAbgerechnet

        /// <summary>
        /// QSTCodeVordefiniertAbgerechnet
        /// </summary>
        public string QSTCodeVordefiniertAbgerechnet
        {
            get
            {
                return _qstCodeVordefiniertAbgerechnet;
            }
            set
            {
                if (_qstCodeVordefiniertAbgerechnet == value)
                {
                    return;
                }

                // The predefined code is written by the rate-determination setter and has no side
                // effects of its own.
                _qstCodeVordefiniertAbgerechnet = value;
                OnPropertyChanged(QSTCodeVordefiniertAbgerechnetPropertyName);
            }
        }
        #endregion //QSTCodeVordefiniertAbgerechnet

        #region QSTOffeneKategorieAbgerechnet

        /// <summary>
        /// QSTOffeneKategorieAbgerechnet
        /// </summary>
        public string QSTOffeneKategorieAbgerechnet
        {
            get
            {
                return _qstOffeneKategorieAbgerechnet;
            }
            set
            {
                if (_qstOffeneKategorieAbgerechnet == value)
                {
                    return;
                }

                _qstOffeneKategorieAbgerechnet = value;
                OnPropertyChanged(QSTOffeneKategorieAbgerechnetPropertyName);
                MDataChanged = true;

                // Unlike the code setter, the category setter recalculates the rate
                // unconditionally, so an empty category triggers a recalculation as well.
                SetQSTSteuersatzAbgerechnet();
            }
        }
        #endregion //QSTOffeneKategorieAbgerechnet

        #region QSTKantonCDAbgerechnet

        /// <summary>
        /// QSTKantonCDAbgerechnet;
        /// </summary>
        public string QSTKantonCDAbgerechnet
        {
            get
            {
                return _qstKantonCDAbgerechnet;
            }
            set
            {
                if (_qstKantonCDAbgerechnet == value)
                {
                    return;
                }

                _qstKantonCDAbgerechnet = value;
                OnPropertyChanged(QSTKantonCDAbgerechnetPropertyName);
                // A new canton code marks the entry dirty but does not recalculate the rate; only
                // SelectedQSTKantonAbgerechnet does that.
                MDataChanged = true;

                // The code is re-notified even though its value did not change, so its binding
                // re-reads the code after the canton changes.
                OnPropertyChanged(QSTCodeAbgerechnetPropertyName);
            }
        }
        #endregion //QSTKantonCDAbgerechnet

        #region SelectedQSTKantonAbgerechnet;

        /// <summary>
        /// SelectedQSTKantonAbgerechnet;
        /// </summary>
        public ASYMOKantone SelectedQSTKantonAbgerechnet
        {
            get
            {
                return _selectedQSTKantonAbgerechnet;
            }
            set
            {
                if (_selectedQSTKantonAbgerechnet == value)
                {
                    return;
                }

                _selectedQSTKantonAbgerechnet = value;
                // Selecting a canton notifies and recalculates but does not set MDataChanged; only
                // the canton code setter marks the entry dirty.
                OnPropertyChanged(SelectedQSTKantonAbgerechnetPropertyName);

                // Clearing the canton selection leaves the current rate untouched.
                if (_selectedQSTKantonAbgerechnet != null)
                    SetQSTSteuersatzAbgerechnet();
            }
        }
        #endregion //SelectedQSTKantonAbgerechnet;

        #region QSTLohnAbgerechnet

        /// <summary>
        /// QSTLohnAbgerechnet
        /// </summary>
        public decimal? QSTLohnAbgerechnet
        {
            get
            {
                return _qstLohnAbgerechnet;
            }
            set
            {
                if (_qstLohnAbgerechnet == value)
                {
                    return;
                }

                _qstLohnAbgerechnet = value;
                OnPropertyChanged(QSTLohnAbgerechnetPropertyName);
                // A new wage drives three things in order: the rate-determining wage, the rate,
                // and then the amount and the wage difference.
                MDataChanged = true;

                // Im Spezialfall 'Nachweis' und 'Lohn' : Wenn gewünscht Sätzebestimmender Lohn gleich wie Lohn,
                // dann die neue Population vornehmen
                if (QSTKorrekturTypSelectedItem != null &&
                    QSTKorrekturTypSelectedItem.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturTyp.Manuell &&
                    SelectedQSTSteuersatzBestimmungAbgerechnet != null &&
                    SelectedQSTSteuersatzBestimmungAbgerechnet.ID == 100
                    && QSTLohnAbgerechnetIstGleichSatzbestimmend == false)
                {
                }
                else
                {
                    // The copy is skipped only for a Manuell correction with type 100 and the flag
                    // explicitly false; a null flag still copies. Assigning here runs that setter,
                    // which already recalculates the rate and the rate-determining wage
                    // difference.
                    QSTSatzbestimmenderLohnAbgerechnet = QSTLohnAbgerechnet;
                }

                // The rate is recalculated again from the new wage, also in the case where the
                // rate-determining wage was left untouched above.
                SetQSTSteuersatzAbgerechnet();

                // The amount is derived from wage and rate only for a Manuell Korrekturmeldung; in
                // every other combination QSTBetragAbgerechnet keeps its value.
                if (QSTKorrekturTypSelectedItem != null &&
                    QSTKorrekturTypSelectedItem.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturTyp.Manuell &&
                    QSTKorrekturMeldungsTypSelectedItem != null &&
                    QSTKorrekturMeldungsTypSelectedItem.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturMeldungsTyp.Korrekturmeldung)
                {
                    // Wenn Lohn oder Steuersatz vorhanden, QST berechnen
                    if (QSTLohnAbgerechnet.HasValue ||
                        QSTSteuersatzAbgerechnet.HasValue)
                    {
                        // Amount = wage / 100 × rate, passed to AOUTools.Rundung. For example,
                        // wage 5000 and rate 4.5 give 50 × 4.5 = 225 before rounding. A missing
                        // wage or rate counts as 0, so an amount of 0 results when only one of
                        // them is set.
                        QSTBetragAbgerechnet = AOUTools.Rundung((QSTLohnAbgerechnet.GetValueOrDefault() / 100) * Convert.ToDecimal(QSTSteuersatzAbgerechnet.GetValueOrDefault()));
                    }
                    else
                    { 
                        // With neither wage nor rate present, the amount becomes null, and its
                        // setter then recomputes the amount difference.
                        QSTBetragAbgerechnet = null;
                    }
                }


                // QSTLohnDifferenz
                if (QSTLohnAbgerechnet == null && QSTLohnNeu == null)
                {
                    // The wage difference is null only when both wages are missing; otherwise a
                    // missing wage counts as 0.
                    QSTLohnDifferenz = null;
                }
                else
                {
                    // The sign convention is new minus settled, so a positive result means the new
                    // wage is higher. For example, Neu 5200 and Abgerechnet 5000 give 200, shown
                    // with two decimals and the current culture's separators.
                    var _betragBerechnet = QSTLohnNeu.GetValueOrDefault() - QSTLohnAbgerechnet.GetValueOrDefault();
                    QSTLohnDifferenz = _betragBerechnet.ToString("#,###,###,###,###,##0.00;");
                }
            }
        }
        #endregion //QSTLohnAbgerechnet

        #region QSTLohnAbgerechnetIstGleichSatzbestimmend

        /// <summary>
        /// The flag starts as true, so by default the rate-determining wage follows the wage until
        /// the user turns the toggle off.
        /// </summary>
        private bool? _qstLohnAbgerechnetIstGleichSatzbestimmend = true;
        /// <summary>
        /// QSTLohnAbgerechnetIstGleichSatzbestimmend
        /// </summary>
        public bool? QSTLohnAbgerechnetIstGleichSatzbestimmend
        {
            get
            {
                return _qstLohnAbgerechnetIstGleichSatzbestimmend;
            }
            set
            {
                if (_qstLohnAbgerechnetIstGleichSatzbestimmend == value)
                {
                    return;
                }

                _qstLohnAbgerechnetIstGleichSatzbestimmend = value;
                OnPropertyChanged(QSTLohnAbgerechnetIstGleichSatzbestimmendPropertyName);
                MDataChanged = true;

                // true copies the wage, false clears the rate-determining wage, and null leaves it
                // untouched.
                if (_qstLohnAbgerechnetIstGleichSatzbestimmend != null)
                {
                    if (_qstLohnAbgerechnetIstGleichSatzbestimmend == true)
                        QSTSatzbestimmenderLohnAbgerechnet = QSTLohnAbgerechnet;
                    else
                        QSTSatzbestimmenderLohnAbgerechnet = null;
                }

                // Visibility is refreshed and the rate-determining wage is re-notified in every
                // case, because the assignment above may have returned early without raising its
                // own notification.
                SetVisibilitySatzbestimmenderLohn();
                OnPropertyChanged(QSTSatzbestimmenderLohnAbgerechnetPropertyName);
            }
        }
        #endregion //QSTLohnAbgerechnetIstGleichSatzbestimmend

        #region QSTSatzbestimmenderLohnAbgerechnet

        /// <summary>
        /// QSTSatzbestimmenderLohnAbgerechnet
        /// </summary>
        public decimal? QSTSatzbestimmenderLohnAbgerechnet
        {
            get
            {
                return _qstSatzbestimmenderLohnAbgerechnet;
            }
            set
            {
                if (_qstSatzbestimmenderLohnAbgerechnet == value)
                {
                    return;
                }

                _qstSatzbestimmenderLohnAbgerechnet = value;
                OnPropertyChanged(QSTSatzbestimmenderLohnAbgerechnetPropertyName);
                MDataChanged = true;

                // A changed rate-determining wage recalculates the rate first and only then its
                // difference to the new side.
                SetQSTSteuersatzAbgerechnet();

                SatzbestimmenderLohnDifferenzBerechnen();
            }
        }
        #endregion //QSTSatzbestimmenderLohnAbgerechnet

        #region QSTSteuersatzAbgerechnetNullText

        /// <summary>
        /// QSTSteuersatzAbgerechnetNullText
        /// </summary>
        public string QSTSteuersatzAbgerechnetNullText
        {
            get
            {
                return _qstSteuersatzAbgerechnetNullText;
            }
            set
            {
                if (_qstSteuersatzAbgerechnetNullText == value)
                {
                    return;
                }

                _qstSteuersatzAbgerechnetNullText = value;
                // This text property only notifies and has no side effects on the rate or the
                // amount.
                OnPropertyChanged(QSTSteuersatzAbgerechnetNullTextPropertyName);
            }
        }

        /// <summary>
        /// QSTSteuersatzAbgerechnet
        /// </summary>
        public double? QSTSteuersatzAbgerechnet
        {
            get
            {
                return _qstSteuersatzAbgerechnet;
            }
            set
            {
                if (_qstSteuersatzAbgerechnet == value)
                {
                    return;
                }

                _qstSteuersatzAbgerechnet = value;
                OnPropertyChanged(QSTSteuersatzAbgerechnetPropertyName);
                // Because the rate-calculation helper may assign this property, a change of wage
                // or canton can reach the amount calculation below through this setter.
                MDataChanged = true;

                // Im Falle Korrekturtyp 'Nachweis' und Meldungstyp 'QSR' die
                // neue QSTBetragAbgerechnet berechnen
                if (QSTKorrekturTypSelectedItem != null &&
                       QSTKorrekturTypSelectedItem.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturTyp.Manuell &&
                       QSTKorrekturMeldungsTypSelectedItem != null &&
                       QSTKorrekturMeldungsTypSelectedItem.ID == (int)AMAMOLOQSTKorrektur.AMAMOEnumQSTKorrekturMeldungsTyp.Korrekturmeldung)
                {
                    // Betrag = (QSTLohnAbgerechnet.GetValueOrDefault / 100) x QSTSteuersatz.GetValueOrDefault;
                    if (QSTLohnAbgerechnet.HasValue ||
                        QSTSteuersatzAbgerechnet.HasValue)
                    {
                        // Same formula as in the wage setter, wage / 100 × rate, rounded by
                        // AOUTools.Rundung. It reads the rate that was just stored, so both
                        // setters produce the same amount for the same inputs.
                        QSTBetragAbgerechnet = AOUTools.Rundung((QSTLohnAbgerechnet.GetValueOrDefault() / 100) * Convert.ToDecimal(QSTSteuersatzAbgerechnet.GetValueOrDefault()));
                    }
                    else
                    {
                        QSTBetragAbgerechnet = null;
                    }
                }
            }
        }
        #endregion //QSTSteuersatzAbgerechnetNullText
        #region QSTBetragAbgerechnet
        /// <summary>
        /// QSTBetragAbgerechnet
        /// </summary>
        public decimal? QSTBetragAbgerechnet
        {
            get
            {
                return _qstBetragAbgerechnet;
            }
            set
            {
                if (_qstBetragAbgerechnet == value)
                {
                    return;
                }

                _qstBetragAbgerechnet = value;
                OnPropertyChanged(QSTBetragAbgerechnetPropertyName);
                // The amount difference is refreshed on every change, including amounts written by
                // the wage and rate setters.
                MDataChanged = true;


                // QSTBetragDifferenz
                if (QSTBetragAbgerechnet == null && QSTBetragNeu == null)
                {
                    // Both amounts missing gives no difference text; if only one is missing, the
                    // other is compared against 0.
                    QSTBetragDifferenz = null;
                }
                else
                {
                    // Unlike the wage difference, this value is absolute, and the direction is
                    // carried by a text prefix instead of the sign.
                    var _betragBerechnet = Math.Abs((QSTBetragAbgerechnet.GetValueOrDefault() - QSTBetragNeu.GetValueOrDefault()));
                    QSTBetragDifferenz = _betragBerechnet.ToString("#,###,###,###,###,##0.00");

                    var _text = string.Empty;
                    // Abzug verkleinert sich
                    if (QSTBetragAbgerechnet.GetValueOrDefault() > QSTBetragNeu.GetValueOrDefault())
                    {
                        _text = AOResource.TXT_QSTAbzug_reduziert_sich;
                        QSTBetragDifferenz = _text + " " + QSTBetragDifferenz;
                    }
                    // Abzug erhoeht sich
                    else if (QSTBetragAbgerechnet.GetValueOrDefault() < QSTBetragNeu.GetValueOrDefault())
                    {
                        _text = AOResource.TXT_QSTAbzug_erhoeht_sich;
                        QSTBetragDifferenz = _text + " " + QSTBetragDifferenz;
                    }
                }
            }
        }
        #endregion //QSTBetragAbgerechnet

        #region QSTAnzahlEffArbeitstageNeu

        /// <summary>
        /// QSTAnzahlEffArbeitstageNeu
        /// </summary>
        public int? QSTAnzahlEffArbeitstageNeu
        {
            get
            {
                return _qstAnzahlEffArbeitstageNeu;
            }
            set
            {
                if (_qstAnzahlEffArbeitstageNeu == value)
                {
                    return;
                }

                // The new working-day count only notifies; it neither marks the entry dirty nor
                // affects the settled values.
                _qstAnzahlEffArbeitstageNeu = value;
                OnPropertyChanged(QSTAnzahlEffArbeitstageNeuPropertyName);
            }
        }
        #endregion //QSTAnzahlEffArbeitstageNeu

        #region ListQSTSteuersatzBestimmungNeu

        /// <summary>
        /// ListQSTSteuersatzBestimmungNeu
        /// </summary>
        public List<AOLOQSTSteuersatzBestimmungTyp> ListQSTSteuersatzBestimmungNeu
        {
            get
            {
                return _listQSTSteuersatzBestimmungNeu;
            }
            set
            {
                if (_listQSTSteuersatzBestimmungNeu == value)
                {
                    return;
                }

                // Like the settled list, this list is compared by reference, so only assigning a
                // different instance refreshes the binding.
                _listQSTSteuersatzBestimmungNeu = value;
                OnPropertyChanged(ListQSTSteuersatzBestimmungNeuPropertyName);
            }
        }
        #endregion //ListQSTSteuersatzBestimmungNeu
        #endregion //BindingFieldProperties
    }
}

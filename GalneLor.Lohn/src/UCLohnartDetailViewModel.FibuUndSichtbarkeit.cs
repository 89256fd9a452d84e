/*
 * Holds the bindable state of the wage type detail form: the individual calculation basis, the
 * withholding tax type pickers, the financial accounting links, the pro rata method and the
 * enabled and visible flags of the detail groups. Every setter follows one pattern. It compares
 * the new value with the backing field and returns early when they are equal, so no notification
 * fires; otherwise it stores the value and raises OnPropertyChanged with the matching name
 * constant. Only the setters for edited values also set MDataChanged, so assigning lists, IDs or
 * visibility flags does not mark the record as modified. The one setter with real logic is the
 * individual quantity basis selection, which shows or hides the global wage basis field and fills
 * or clears LohnLANr.
 */
#region

using GalneLor.Global;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows;
using GalneLor.Utilities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

#endregion

namespace GalneLor.Lohn;

public partial class UCLohnartDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    #region LOHN

    //Behandlung PropertyChanged für die temporäre Liste im Table.BerechnungTyp
    public AOLOBerechIndivMengeBasisTyp? BerechIndivMengeBasisTypSelectedItem
    {
        // The selected basis type controls the global wage basis field. ID 1 or no selection hides
        // the field and clears LohnLANr. ID 2 fills the wage type list and then shows the field.
        // Any other ID leaves both the visibility and LohnLANr as they were.
        get => _berechIndivMengeBasisTypSelectedItem;
        set
        {
            // Picking the same item again returns here, so neither the list refill nor the final
            // LohnLANr notification runs.
            if (_berechIndivMengeBasisTypSelectedItem == value) return;
            // This setter does not set MDataChanged itself, unlike the QST and FIBU selections
            // further down.
            _berechIndivMengeBasisTypSelectedItem = value;
            OnPropertyChanged(BerechIndivMengeBasisTypSelectedItemPropertyName);

            if (_berechIndivMengeBasisTypSelectedItem != null)
            {
                // For example, switching from the item with ID 2 to the item with ID 1 hides the
                // field and sets LohnLANr to null, so the wage type chosen under ID 2 is dropped.
                if (_berechIndivMengeBasisTypSelectedItem.ID == 1)
                {
                    // Hidden, not Collapsed, so WPF keeps the field's layout space and the
                    // surrounding controls do not shift when it toggles.
                    VisibilityBerechIndivGlobaleLohnbasis = Visibility.Hidden;
                    LohnLANr = null;
                }
                else if (_berechIndivMengeBasisTypSelectedItem.ID == 2)
                {
                    // The list is filled before the visibility changes, so the field becomes
                    // visible only after its choices are loaded.
                    LohnBasenLohnartenFuellen();
                    VisibilityBerechIndivGlobaleLohnbasis = Visibility.Visible;
                }
            }
            else
            {
                // A cleared selection is handled like ID 1: the basis field is hidden and its wage
                // type number is dropped.
                VisibilityBerechIndivGlobaleLohnbasis = Visibility.Hidden;
                LohnLANr = null;
            }


            // This notification runs after every real change of the selection, whichever branch
            // ran. Bindings on LohnLANr therefore re-read it even when the ID 2 branch or an
            // unknown ID left the value unchanged.
            OnPropertyChanged(LohnLANrPropertyName);
        }
    }

    //ListQSTSatzbestimmungTyp

    public List<AOLOLohnartQSTSatzbestimmungsTyp> ListQSTSatzbestimmungTyp
    {
        // The withholding tax rate determination types offered to the user. A List has no value
        // equality, so assigning a new list with the same contents still raises a notification.
        get => _listQSTSatzbestimmungTyp;
        set
        {
            if (_listQSTSatzbestimmungTyp == value) return;
            _listQSTSatzbestimmungTyp = value;
            OnPropertyChanged(ListQSTSatzbestimmungTypPropertyName);
        }
    }

    public int? QSTSatzbestimmungTypID
    {
        // The ID is stored separately from QSTSatzbestimmungTypSelectedItem. Setting it does not
        // select a matching item and does not set MDataChanged.
        get => _qstSatzbestimmungTypID;
        set
        {
            // With a nullable int, null equals null, so clearing an ID that is already empty
            // raises nothing.
            if (_qstSatzbestimmungTypID == value) return;
            _qstSatzbestimmungTypID = value;
            OnPropertyChanged(QSTSatzbestimmungTypIDPropertyName);
        }
    }

    public AOLOLohnartQSTSatzbestimmungsTyp? QSTSatzbestimmungTypSelectedItem
    {
        get => _qstSatzbestimmungTypSelectedItem;
        set
        {
            // The check is a reference comparison on the item, so a different instance describing
            // the same type still counts as a change.
            if (_qstSatzbestimmungTypSelectedItem == value) return;
            _qstSatzbestimmungTypSelectedItem = value;
            OnPropertyChanged(QSTSatzbestimmungTypSelectedItemPropertyName);
            // Only a change of the selected item flags the record as edited; setting the list or
            // the ID does not.
            MDataChanged = true;
        }
    }

    //ListQSTAusscheidungAuslandtageTyp

    public List<AOLOLohnartQSTAusscheidungAuslandtageTyp> ListQSTAusscheidungAuslandtageTyp
    {
        // The list of foreign-day deduction types. It follows the same pattern as the rate
        // determination list above and does not mark a change.
        get => _listQSTAusscheidungAuslandtageTyp;
        set
        {
            if (_listQSTAusscheidungAuslandtageTyp == value) return;
            _listQSTAusscheidungAuslandtageTyp = value;
            OnPropertyChanged(ListQSTAusscheidungAuslandtageTypPropertyName);
        }
    }

    public int? QSTAusscheidungAuslandtageTypID
    {
        // This ID is also kept apart from its selected item, and setting it does not flag an edit.
        get => _qstAusscheidungAuslandtageTypID;
        set
        {
            if (_qstAusscheidungAuslandtageTypID == value) return;
            _qstAusscheidungAuslandtageTypID = value;
            OnPropertyChanged(QSTAusscheidungAuslandtageTypIDPropertyName);
        }
    }

    public AOLOLohnartQSTAusscheidungAuslandtageTyp? QSTAusscheidungAuslandtageTypSelectedItem
    {
        get => _qstAusscheidungAuslandtageTypSelectedItem;
        set
        {
            if (_qstAusscheidungAuslandtageTypSelectedItem == value) return;
            _qstAusscheidungAuslandtageTypSelectedItem = value;
            OnPropertyChanged(QSTAusscheidungAuslandtageTypSelectedItemPropertyName);
            // Changing the foreign-day deduction selection sets MDataChanged, in the same way as
            // the rate determination selection.
            MDataChanged = true;
        }
    }

    //Detailfelder der Berechnungsgrundlagen

    public Visibility VisibilityBerechnungsIndividuellDetail
    {
        // These detail flags use the WPF Visibility type directly, unlike the bool flags in the
        // later regions. Toggling them never sets MDataChanged.
        get => _visibilityBerechnungsIndividuellDetail;
        set
        {
            if (_visibilityBerechnungsIndividuellDetail == value) return;
            _visibilityBerechnungsIndividuellDetail = value;
            OnPropertyChanged(VisibilityBerechnungsIndividuellDetailPropertyName);
        }
    }

    public Visibility VisibilityBerechnungsIndividuellSubTypMengeAnsatz
    {
        // The quantity-times-rate subtype and the percent subtype below each have their own flag,
        // so showing one does not hide the other.
        get => _visibilityBerechnungsIndividuellSubTypMengeAnsatz;
        set
        {
            if (_visibilityBerechnungsIndividuellSubTypMengeAnsatz == value) return;
            _visibilityBerechnungsIndividuellSubTypMengeAnsatz = value;
            OnPropertyChanged(VisibilityBerechnungsIndividuellSubTypMengeAnsatzPropertyName);
        }
    }

    public Visibility VisibilityBerechnungsIndividuellSubTypInProzent
    {
        get => _visibilityBerechnungsIndividuellSubTypInProzent;
        set
        {
            if (_visibilityBerechnungsIndividuellSubTypInProzent == value) return;
            _visibilityBerechnungsIndividuellSubTypInProzent = value;
            OnPropertyChanged(VisibilityBerechnungsIndividuellSubTypInProzentPropertyName);
        }
    }

    /// <summary>
    /// The fixed percent value field has a separate flag from the percent subtype, so each one must
    /// be set for its own part of the form.
    /// </summary>
    public Visibility VisibilityBerechnungsIndividuellFixerProzentWert
    {
        get => _visibilityBerechnungsIndividuellFixerProzentWert;
        set
        {
            if (_visibilityBerechnungsIndividuellFixerProzentWert == value) return;
            _visibilityBerechnungsIndividuellFixerProzentWert = value;
            OnPropertyChanged(VisibilityBerechnungsIndividuellFixerProzentWertPropertyName);
        }
    }

    public Visibility VisibilityBerechIndivMengeBasisTypInProzent
    {
        get => _visibilityBerechIndivMengeBasisTypInProzent;
        set
        {
            if (_visibilityBerechIndivMengeBasisTypInProzent == value) return;
            _visibilityBerechIndivMengeBasisTypInProzent = value;
            OnPropertyChanged(VisibilityBerechIndivMengeBasisTypInProzentPropertyName);
        }
    }

    public Visibility VisibilityBerechIndivVordefinierteProgrammVariable
    {
        // The predefined program variable field is controlled separately from the global wage
        // basis flag that follows.
        get => _visibilityBerechIndivVordefinierteProgrammVariable;
        set
        {
            if (_visibilityBerechIndivVordefinierteProgrammVariable == value) return;
            _visibilityBerechIndivVordefinierteProgrammVariable = value;
            OnPropertyChanged(VisibilityBerechIndivVordefinierteProgrammVariablePropertyName);
        }
    }
    public Visibility VisibilityBerechIndivGlobaleLohnbasis
    {
        // The basis type selection setter also writes this flag, and it assigns only Hidden or
        // Visible to it.
        get => _visibilityBerechIndivGlobaleLohnbasis;
        set
        {
            // The equality check lets the selection setter assign Hidden again and again without
            // raising extra notifications.
            if (_visibilityBerechIndivGlobaleLohnbasis == value) return;
            _visibilityBerechIndivGlobaleLohnbasis = value;
            OnPropertyChanged(VisibilityBerechIndivGlobaleLohnbasisPropertyName);
        }
    }
    #endregion

    #region FIBU

    //FIBU Verknuepfung

    public bool? FibuVerknuepfungError
    {
        // A nullable bool gives the error flag three states: null, true and false. Each move
        // between two of these states raises one notification.
        get => _fibuVerknuepfungError;
        set
        {
            if (_fibuVerknuepfungError == value) return;
            _fibuVerknuepfungError = value;
            OnPropertyChanged(FibuVerknuepfungErrorPropertyName);
        }
    }

    public int FibuVerknuepfung
    {
        // An int, so its default is 0, and unlike the QST ID properties it cannot be cleared to
        // null.
        get => _fibuVerknuepfung;
        set
        {
            if (_fibuVerknuepfung == value) return;
            _fibuVerknuepfung = value;
            OnPropertyChanged(FibuVerknuepfungPropertyName);

        }
    }

    public bool? FibuKeineAuswirkungAktiv
    {
        get => _fibuKeineAuswirkungAktiv;
        set
        {
            // For the nullable bool, true, false and null are three distinct values, so any move
            // between them counts as a change.
            if (_fibuKeineAuswirkungAktiv == value) return;
            _fibuKeineAuswirkungAktiv = value;
            OnPropertyChanged(FibuKeineAuswirkungAktivPropertyName);
            // Setting the no-effect flag marks the record as edited.
            MDataChanged = true;
        }
    }


    public ObservableCollection<AALStrukFibuKonto> ListFibuKonten
    {
        // The account list used by both account pickers. Replacing the collection raises a
        // notification here. Adding or removing items raises ObservableCollection's own change
        // events instead and does not run this setter.
        get => _listFibuKonten;
        set
        {
            if (_listFibuKonten == value) return;
            _listFibuKonten = value;
            OnPropertyChanged(ListFibuKontenPropertyName);
        }
    }

    public AALStrukFibuKonto FibuKontoSelectedItem
    {
        // Selecting an account does not copy it into FibuKonto and does not set MDataChanged; only
        // assigning the FibuKonto string does.
        get => _fibuKontoSelectedItem;
        set
        {
            if (_fibuKontoSelectedItem == value) return;
            _fibuKontoSelectedItem = value;
            OnPropertyChanged(FibuKontoSelectedItemPropertyName);
        }
    }

    public string? FibuKonto
    {
        get => _fibuKonto;
        set
        {
            // Strings compare by value, so assigning an equal account string again leaves
            // MDataChanged untouched.
            if (_fibuKonto == value) return;
            _fibuKonto = value;
            OnPropertyChanged(FibuKontoPropertyName);
            // A real change to the employee account string marks the record as edited.
            MDataChanged = true;
        }
    }

    public AALStrukFibuKonto FibuKontoAGSelectedItem
    {
        // The employer-side picker works like FibuKontoSelectedItem: the selection alone does not
        // set FibuKontoAG and does not mark a change.
        get => _fibuKontoAGSelectedItem;
        set
        {
            if (_fibuKontoAGSelectedItem == value) return;
            _fibuKontoAGSelectedItem = value;
            OnPropertyChanged(FibuKontoAGSelectedItemPropertyName);
        }
    }

    public string? FibuKontoAG
    {
        get => _fibuKontoAG;
        set
        {
            if (_fibuKontoAG == value) return;
            _fibuKontoAG = value;
            OnPropertyChanged(FibuKontoAGPropertyName);
            // A real change to the employer account string marks the record as edited, like
            // FibuKonto.
            MDataChanged = true;
        }
    }

    public string? FibuBuchungstext
    {
        get => _fibuBuchungstext;
        set
        {
            if (_fibuBuchungstext == value) return;
            _fibuBuchungstext = value;
            OnPropertyChanged(FibuBuchungstextPropertyName);
            // Every real change to the posting text marks the record as edited.
            MDataChanged = true;
        }
    }

    public Visibility VisibilityFibuTabArbeitgeber
    {
        // A Visibility-typed flag for the employer accounting tab. Toggling it does not mark a
        // change.
        get => _visibilityFibuTabArbeitgeber;
        set
        {
            if (_visibilityFibuTabArbeitgeber == value) return;
            _visibilityFibuTabArbeitgeber = value;
            OnPropertyChanged(VisibilityFibuTabArbeitgeberPropertyName);
        }
    }
    #endregion

    #region ProRateMethode
    public Visibility VisibilityLAProRataMethode
    {
        // Shows or hides the pro rata method picker; this setter does not touch the selected
        // method or the ID.
        get => _visibilityLAProRataMethode;
        set
        {
            if (_visibilityLAProRataMethode == value) return;
            _visibilityLAProRataMethode = value;
            OnPropertyChanged(VisibilityLAProRataMethodePropertyName);
        }
    }

    public List<AOLOLohnartProRataMethode> ListLAProRataMethode
    {
        // A List with reference equality, so assigning a fresh list with the same methods still
        // notifies the picker.
        get => _listLAProRataMethode;
        set
        {
            if (_listLAProRataMethode == value) return;
            _listLAProRataMethode = value;
            OnPropertyChanged(ListLAProRataMethodePropertyName);
        }
    }

    public AOLOLohnartProRataMethode SelectedLAProRataMethode
    {
        get => _selectedLAProRataMethodeProperty;
        set
        {
            // The field is named with a Property suffix, but it is an ordinary backing field that
            // works like the others.
            if (_selectedLAProRataMethodeProperty == value) return;
            _selectedLAProRataMethodeProperty = value;
            OnPropertyChanged(SelectedLAProRataMethodePropertyName);
            // Choosing a pro rata method marks the record as edited.
            MDataChanged = true;
        }
    }

    public int? LAProRataMethodeID
    {
        // The method ID is kept apart from SelectedLAProRataMethode; setting it does not change
        // the selection and does not flag an edit.
        get => _laProRataMethodeID;
        set
        {
            if (_laProRataMethodeID == value) return;
            _laProRataMethodeID = value;
            OnPropertyChanged(LAProRataMethodeIDPropertyName);
        }
    }
    #endregion

    #region Validations-Gruppen (Enabled/Visible):

    //Validations-Gruppen

    //ENABLED
    //Detailgruppen in Lohnartauswahl

    public bool EnabledGroupLohnartTyp
    {
        // The enabled flags for the detail groups are plain bools. They use the same early-return
        // setter and never set MDataChanged, so recomputing them only raises notifications for the
        // values that actually changed.
        get => _enabledGroupLohnartTyp;
        set { if (_enabledGroupLohnartTyp == value) return; _enabledGroupLohnartTyp = value; OnPropertyChanged(EnabledGroupLohnartTypPropertyName); }
    }

    public bool EnabledGroupBerechnungsTyp
    {
        get => _enabledGroupBerechnungsTyp;
        // Enables or disables the calculation type group as a whole. Its inner detail fields keep
        // their own visibility flags.
        set { if (_enabledGroupBerechnungsTyp == value) return; _enabledGroupBerechnungsTyp = value; OnPropertyChanged(EnabledGroupBerechnungsTypPropertyName); }
    }

    public bool EnabledGroupPlusMinus
    {
        get => _enabledGroupPlusMinus;
        set { if (_enabledGroupPlusMinus == value) return; _enabledGroupPlusMinus = value; OnPropertyChanged(EnabledGroupPlusMinusPropertyName); }
    }

    public bool EnabledGroupAuswirkungLohnbasen
    {
        get => _enabledGroupAuswirkungLohnbasen;
        set { if (_enabledGroupAuswirkungLohnbasen == value) return; _enabledGroupAuswirkungLohnbasen = value; OnPropertyChanged(EnabledGroupAuswirkungLohnbasenPropertyName); }
    }

    /// <summary>
    /// Unlike its neighbours, this flag covers the single 13th-month-salary liability setting
    /// rather than a whole group.
    /// </summary>
    public bool EnabledMonatslohn13Pflichtig
    {
        get => _enabledMonatslohn13Pflichtig;
        set { if (_enabledMonatslohn13Pflichtig == value) return; _enabledMonatslohn13Pflichtig = value; OnPropertyChanged(EnabledMonatslohn13PflichtigPropertyName); }
    }

    public bool EnabledGroupBruttoNetto
    {
        get => _enabledGroupBruttoNetto;
        set { if (_enabledGroupBruttoNetto == value) return; _enabledGroupBruttoNetto = value; OnPropertyChanged(EnabledGroupBruttoNettoPropertyName); }
    }

    public bool EnabledGroupAuszahlungsRelevant
    {
        get => _enabledGroupAuszahlungsRelevant;
        // The group enabled flag for payout relevance. It is separate from the
        // VisibilityAuszahlungsrelevantLA flag at the end of the class.
        set { if (_enabledGroupAuszahlungsRelevant == value) return; _enabledGroupAuszahlungsRelevant = value; OnPropertyChanged(EnabledGroupAuszahlungsRelevantPropertyName); }
    }

    public bool EnabledGroupPeriodizitaet
    {
        get => _enabledGroupPeriodizitaet;
        set { if (_enabledGroupPeriodizitaet == value) return; _enabledGroupPeriodizitaet = value; OnPropertyChanged(EnabledGroupPeriodizitaetPropertyName); }
    }

    public bool EnabledGroupStatistik
    {
        get => _enabledGroupStatistik;
        set { if (_enabledGroupStatistik == value) return; _enabledGroupStatistik = value; OnPropertyChanged(EnabledGroupStatistikPropertyName); }
    }

    public bool EnabledGroupLohnausweisZiffer
    {
        get => _enabledGroupLohnausweisZiffer;
        // Enables the wage statement number group. Its visibility is set through
        // VisibilityGroupLohnausweisZiffer.
        set { if (_enabledGroupLohnausweisZiffer == value) return; _enabledGroupLohnausweisZiffer = value; OnPropertyChanged(EnabledGroupLohnausweisZifferPropertyName); }
    }
    #endregion

    #region VISIBLE

    //VISIBLE
    //Detailgruppen in Lohnartauswahl

    public bool VisibilityGroupFibuKonto
    {
        // Despite the Visibility prefix, these group flags are bools. A binding that targets a WPF
        // Visibility needs a conversion from true and false.
        get => _visibilityGroupFibuKonto;
        set { if (_visibilityGroupFibuKonto == value) return; _visibilityGroupFibuKonto = value; OnPropertyChanged(VisibilityGroupFibuKontoPropertyName); }
    }

    public bool VisibilityGroupPlusMinus
    {
        get => _visibilityGroupPlusMinus;
        // The enabled and visible flags of a group are separate fields, so a group can be shown
        // but disabled or hidden but enabled.
        set { if (_visibilityGroupPlusMinus == value) return; _visibilityGroupPlusMinus = value; OnPropertyChanged(VisibilityGroupPlusMinusPropertyName); }
    }

    public bool VisibilityGroupAuswirkungLohnbasen
    {
        get => _visibilityGroupAuswirkungLohnbasen;
        set { if (_visibilityGroupAuswirkungLohnbasen == value) return; _visibilityGroupAuswirkungLohnbasen = value; OnPropertyChanged(VisibilityGroupAuswirkungLohnbasenPropertyName); }
    }

    public bool VisibilityGroupBruttoNetto
    {
        get => _visibilityGroupBruttoNetto;
        set { if (_visibilityGroupBruttoNetto == value) return; _visibilityGroupBruttoNetto = value; OnPropertyChanged(VisibilityGroupBruttoNettoPropertyName); }
    }

    public bool VisibilityGroupAuszahlungsrelevant
    {
        get => _visibilityGroupAuszahlungsrelevant;
        set { if (_visibilityGroupAuszahlungsrelevant == value) return; _visibilityGroupAuszahlungsrelevant = value; OnPropertyChanged(VisibilityGroupAuszahlungsrelevantPropertyName); }
    }

    public bool VisibilityGroupPeriodizitaet
    {
        get => _visibilityGroupPeriodizitaet;
        set { if (_visibilityGroupPeriodizitaet == value) return; _visibilityGroupPeriodizitaet = value; OnPropertyChanged(VisibilityGroupPeriodizitaetPropertyName); }
    }

    public bool VisibilityGroupQSTLohnbasis
    {
        get => _visibilityGroupQSTLohnbasis;
        // The QST wage basis group has a visible flag but no matching enabled flag in this class.
        set { if (_visibilityGroupQSTLohnbasis == value) return; _visibilityGroupQSTLohnbasis = value; OnPropertyChanged(VisibilityGroupQSTLohnbasisPropertyName); }
    }

    public bool VisibilityGroupStatistik
    {
        get => _visibilityGroupStatistik;
        set { if (_visibilityGroupStatistik == value) return; _visibilityGroupStatistik = value; OnPropertyChanged(VisibilityGroupStatistikPropertyName); }
    }

    public bool VisibilityStatistikArbeitszeit
    {
        get => _visibilityStatistikArbeitszeit;
        // The working time statistic flag is separate from VisibilityGroupStatistik, so it has to
        // be set in addition to the group flag.
        set { if (_visibilityStatistikArbeitszeit == value) return; _visibilityStatistikArbeitszeit = value; OnPropertyChanged(VisibilityStatistikArbeitszeitPropertyName); }
    }

    public bool VisibilityGroupLohnausweisZiffer
    {
        get => _visibilityGroupLohnausweisZiffer;
        set { if (_visibilityGroupLohnausweisZiffer == value) return; _visibilityGroupLohnausweisZiffer = value; OnPropertyChanged(VisibilityGroupLohnausweisZifferPropertyName); }
    }

    //Vorerfassungslohnarten nicht in Bruttolohn enthalten

    public bool VisibilityNichtInBruttolohn
    {
        get => _visibilityNichtInBruttolohn;
        // The pre-entry flags follow: not included in gross pay, pre-entry in general, and the
        // family allowance pre-entry.
        set { if (_visibilityNichtInBruttolohn == value) return; _visibilityNichtInBruttolohn = value; OnPropertyChanged(VisibilityNichtInBruttolohnPropertyName); }
    }

    public bool VisibilityVorerfassung
    {
        get => _visibilityVorerfassung;
        set { if (_visibilityVorerfassung == value) return; _visibilityVorerfassung = value; OnPropertyChanged(VisibilityVorerfassungPropertyName); }
    }

    public Visibility VisibilityFAKZulageVorerfassung
    {
        get => _visibilityFAKZulageVorerfassung;
        // This one holds a Visibility value, unlike the bool flags around it.
        set { if (_visibilityFAKZulageVorerfassung == value) return; _visibilityFAKZulageVorerfassung = value; OnPropertyChanged(VisibilityFAKZulageVorerfassungPropertyName); }
    }

    //Sichtbarkeit der Berechnungsbasis anhand des Types

    public bool VisibilityBerechnungsMengeAnsatzSubTyp
    {
        get => _visibilityBerechnungsMengeAnsatzSubTyp;
        // These flags show the calculation basis field that matches each type. Each one is set on
        // its own, so showing one subtype does not hide the others.
        set { if (_visibilityBerechnungsMengeAnsatzSubTyp == value) return; _visibilityBerechnungsMengeAnsatzSubTyp = value; OnPropertyChanged(VisibilityBerechnungsMengeAnsatzSubTypPropertyName); }
    }

    public bool VisibilityBerechnungsProzentSubTypBorder
    {
        // The border has its own flag, apart from the percent subtype content below, so both must
        // be set to show or hide the whole section.
        get => _visibilityBerechnungsProzentSubTypBorder;
        set { if (_visibilityBerechnungsProzentSubTypBorder == value) return; _visibilityBerechnungsProzentSubTypBorder = value; OnPropertyChanged(VisibilityBerechnungsProzentSubTypBorderPropertyName); }
    }
    public bool VisibilityBerechnungsProzentSubTyp
    {
        get => _visibilityBerechnungsProzentSubTyp;
        set { if (_visibilityBerechnungsProzentSubTyp == value) return; _visibilityBerechnungsProzentSubTyp = value; OnPropertyChanged(VisibilityBerechnungsProzentSubTypPropertyName); }
    }

    public bool VisibilityBerechnungTypMengeAnsatz
    {
        get => _visibilityBerechnungTypMengeAnsatz;
        // This flag belongs to the calculation type itself, while the quantity-times-rate subtype
        // flag above belongs to its subtype panel.
        set { if (_visibilityBerechnungTypMengeAnsatz == value) return; _visibilityBerechnungTypMengeAnsatz = value; OnPropertyChanged(VisibilityBerechnungTypMengeAnsatzPropertyName); }
    }

    public bool VisibilityBerechnungsAnsatzMengeSubTypLA
    {
        get => _visibilityBerechnungsAnsatzMengeSubTypLA;
        set { if (_visibilityBerechnungsAnsatzMengeSubTypLA == value) return; _visibilityBerechnungsAnsatzMengeSubTypLA = value; OnPropertyChanged(VisibilityBerechnungsAnsatzMengeSubTypLAPropertyName); }
    }

    public bool VisibilityBerechnungsProzentWert
    {
        get => _visibilityBerechnungsProzentWert;
        // The percent value and the fixed percent value each have a flag, so a form can show
        // either one or both.
        set { if (_visibilityBerechnungsProzentWert == value) return; _visibilityBerechnungsProzentWert = value; OnPropertyChanged(VisibilityBerechnungsProzentWertPropertyName); }
    }

    public bool VisibilityBerechnungsProzentFixerWert
    {
        get => _visibilityBerechnungsProzentFixerWert;
        set { if (_visibilityBerechnungsProzentFixerWert == value) return; _visibilityBerechnungsProzentFixerWert = value; OnPropertyChanged(VisibilityBerechnungsProzentFixerWertPropertyName); }
    }

    public bool VisibilityAutoGenQST
    {
        get => _visibilityAutoGenQST;
        // Shows the automatically generated QST section; it is controlled apart from the QST
        // liability detail flag further down.
        set { if (_visibilityAutoGenQST == value) return; _visibilityAutoGenQST = value; OnPropertyChanged(VisibilityAutoGenQSTPropertyName); }
    }

    public bool VisibilityBVGPflichtigTyp
    {
        get => _visibilityBVGPflichtigTyp;
        // The BVG liability type and the BVG factor have separate flags, so the factor can be
        // hidden while the type stays visible.
        set { if (_visibilityBVGPflichtigTyp == value) return; _visibilityBVGPflichtigTyp = value; OnPropertyChanged(VisibilityBVGPflichtigTypPropertyName); }
    }

    public bool VisibilityBVGPflichtigFaktor
    {
        get => _visibilityBVGPflichtigFaktor;
        set { if (_visibilityBVGPflichtigFaktor == value) return; _visibilityBVGPflichtigFaktor = value; OnPropertyChanged(VisibilityBVGPflichtigFaktorPropertyName); }
    }

    public bool VisibilityQSTPflichtigDetail
    {
        get => _visibilityQSTPflichtigDetail;
        set { if (_visibilityQSTPflichtigDetail == value) return; _visibilityQSTPflichtigDetail = value; OnPropertyChanged(VisibilityQSTPflichtigDetailPropertyName); }
    }
    public bool VisibilityBerechnungsAutoGenSubTyp
    {
        get => _visibilityBerechnungsAutoGenSubTyp;
        set { if (_visibilityBerechnungsAutoGenSubTyp == value) return; _visibilityBerechnungsAutoGenSubTyp = value; OnPropertyChanged(VisibilityBerechnungsAutoGenSubTypPropertyName); }
    }
    public bool VisibilityBerechnungsAutoGenSubTypBasenLA
    {
        get => _visibilityBerechnungsAutoGenSubTypBasenLA;
        set { if (_visibilityBerechnungsAutoGenSubTypBasenLA == value) return; _visibilityBerechnungsAutoGenSubTypBasenLA = value; OnPropertyChanged(VisibilityBerechnungsAutoGenSubTypBasenLAPropertyName); }
    }

    public bool VisibilityListLohnartBasis
    {
        get => _visibilityListLohnartBasis;
        // These list flags each control one wage type list: basis, wage, non-liable, and the QST
        // rate-determining incomes.
        set { if (_visibilityListLohnartBasis == value) return; _visibilityListLohnartBasis = value; OnPropertyChanged(VisibilityListLohnartBasisPropertyName); }
    }

    public bool VisibilityListLohnartLohn
    {
        get => _visibilityListLohnartLohn;
        set { if (_visibilityListLohnartLohn == value) return; _visibilityListLohnartLohn = value; OnPropertyChanged(VisibilityListLohnartLohnPropertyName); }
    }

    public bool VisibilityListLohnartNichtPflichtig
    {
        get => _visibilityListLohnartNichtPflichtig;
        set { if (_visibilityListLohnartNichtPflichtig == value) return; _visibilityListLohnartNichtPflichtig = value; OnPropertyChanged(VisibilityListLohnartNichtPflichtigPropertyName); }
    }

    public bool VisibilityListLohnartQSTSatzbestimmendesEinkommen
    {
        get => _visibilityListLohnartQSTSatzbestimmendesEinkommen;
        set { if (_visibilityListLohnartQSTSatzbestimmendesEinkommen == value) return; _visibilityListLohnartQSTSatzbestimmendesEinkommen = value; OnPropertyChanged(VisibilityListLohnartQSTSatzbestimmendesEinkommenPropertyName); }
    }

    public bool VisibilityListLohnartQSTSBLohnPerodisch
    {
        get => _visibilityListLohnartQSTSBLohnPerodisch;
        // The QST periodic and aperiodic lists are controlled separately, so either one can appear
        // without the other.
        set { if (_visibilityListLohnartQSTSBLohnPerodisch == value) return; _visibilityListLohnartQSTSBLohnPerodisch = value; OnPropertyChanged(VisibilityListLohnartQSTSBLohnPerodischPropertyName); }
    }

    public bool VisibilityListLohnartQSTSBLohnAperodisch
    {
        get => _visibilityListLohnartQSTSBLohnAperodisch;
        set { if (_visibilityListLohnartQSTSBLohnAperodisch == value) return; _visibilityListLohnartQSTSBLohnAperodisch = value; OnPropertyChanged(VisibilityListLohnartQSTSBLohnAperodischPropertyName); }
    }

    public bool VisibilityBerechnungsFAKZulageSubTyp
    {
        get => _visibilityBerechnungsFAKZulageSubTyp;
        // The family allowance subtype flag is a bool and is separate from the Visibility-typed
        // VisibilityFAKZulageVorerfassung.
        set { if (_visibilityBerechnungsFAKZulageSubTyp == value) return; _visibilityBerechnungsFAKZulageSubTyp = value; OnPropertyChanged(VisibilityBerechnungsFAKZulageSubTypPropertyName); }
    }

    public bool VisibilityBerechnungsAutomatischSubTyp
    {
        get => _visibilityBerechnungsAutomatischSubTyp;
        set { if (_visibilityBerechnungsAutomatischSubTyp == value) return; _visibilityBerechnungsAutomatischSubTyp = value; OnPropertyChanged(VisibilityBerechnungsAutomatischSubTypPropertyName); }
    }

    public bool VisibilityBerechnungsAutomatischStundenlohn
    {
        get => _visibilityBerechnungsAutomatischStundenlohn;
        // The hourly wage field under the automatic subtype has its own flag, so it can stay
        // hidden while the subtype is shown.
        set { if (_visibilityBerechnungsAutomatischStundenlohn == value) return; _visibilityBerechnungsAutomatischStundenlohn = value; OnPropertyChanged(VisibilityBerechnungsAutomatischStundenlohnPropertyName); }
    }

    public bool VisibilityBerechnungsBasenSubTyp
    {
        get => _visibilityBerechnungsBasenSubTyp;
        set { if (_visibilityBerechnungsBasenSubTyp == value) return; _visibilityBerechnungsBasenSubTyp = value; OnPropertyChanged(VisibilityBerechnungsBasenSubTypPropertyName); }
    }

    public bool VisibilityBerechnungsTotaleSubTyp
    {
        get => _visibilityBerechnungsTotaleSubTyp;
        // The bases and totals subtypes each have a flag, so the form can show at most the ones
        // that are set to true.
        set { if (_visibilityBerechnungsTotaleSubTyp == value) return; _visibilityBerechnungsTotaleSubTyp = value; OnPropertyChanged(VisibilityBerechnungsTotaleSubTypPropertyName); }
    }

    public bool VisibilityBruttoNettoLohnkomponenteLA
    {
        get => _visibilityBruttoNettoLohnkomponenteLA;
        // The brutto/netto component field has a flag apart from VisibilityGroupBruttoNetto, so
        // the field can be hidden inside a visible group.
        set { if (_visibilityBruttoNettoLohnkomponenteLA == value) return; _visibilityBruttoNettoLohnkomponenteLA = value; OnPropertyChanged(VisibilityBruttoNettoLohnkomponenteLAPropertyName); }
    }

    public bool VisibilityAuszahlungsrelevantLA
    {
        get => _visibilityAuszahlungsrelevantLA;
        // The payout relevance field has a flag apart from VisibilityGroupAuszahlungsrelevant and
        // from the enabled flag of that group.
        set { if (_visibilityAuszahlungsrelevantLA == value) return; _visibilityAuszahlungsrelevantLA = value; OnPropertyChanged(VisibilityAuszahlungsrelevantLAPropertyName); }
    }
    #endregion
}

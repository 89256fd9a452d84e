/*
 * Holds the bindable state of a wage-type detail editor: referenced wage-type numbers with their
 * option lists and selections, calculation sub-types, percentage settings, and the nullable yes/no
 * flags for the various contribution duties. Every setter returns early when the new value equals
 * the stored one, so notifications and side effects run only on a real change. Setters of values
 * belonging to the record also set MDataChanged, while option-list setters and several selection
 * setters only raise OnPropertyChanged. Kinderspezifisch, BVGPflichtig,
 * BVGPflichtigTypSelectedItem, QSTPflichtig and BruttoNettoLohnkomponenteSelectedItem cascade:
 * they toggle visibility flags and reset dependent values through those values' own setters, so
 * one assignment can notify and change several further properties.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Lohn;

public partial class UCLohnartDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    /// <summary>
    /// Wage-type number referenced by the QSTSBLohnAperiodisch setting; unlike the matching list
    /// and selection below, changing it sets MDataChanged.
    /// </summary>
    public int? QSTSBLohnAperiodischLANr
    {
        get => _qstSBLohnAperiodischLANr;
        set
        {
            // The equality guard means reassigning the current value raises no notification and
            // leaves MDataChanged untouched, so a binding that writes back an unchanged value does
            // not mark the record as edited.
            if (_qstSBLohnAperiodischLANr == value) return;
            _qstSBLohnAperiodischLANr = value;
            OnPropertyChanged(QSTSBLohnAperiodischLANrPropertyName);
            MDataChanged = true;
        }
    }

    /// <summary>
    /// Option list for the selector; replacing it only notifies and never sets MDataChanged, so
    /// reloading choices leaves the record clean. The comparison is by reference, so a new
    /// collection with the same items still counts as a change.
    /// </summary>
    public ObservableCollection<AMAMOLOLohnart>? ListQSTSBLohnAperiodischLohnart
    {
        get => _listQSTSBLohnAperiodischLohnart;
        set
        {
            if (_listQSTSBLohnAperiodischLohnart == value) return;
            _listQSTSBLohnAperiodischLohnart = value;
            OnPropertyChanged(ListQSTSBLohnAperiodischLohnartPropertyName);
        }
    }

    /// <summary>
    /// Nothing in this setter copies the selection's number into QSTSBLohnAperiodischLANr, and
    /// selecting does not set MDataChanged.
    /// </summary>
    public AMAMOLOLohnart? QSTSBLohnAperiodischLohnartSelectedItem
    {
        get => _qstSBLohnAperiodischLohnartSelectedItem;
        set
        {
            if (_qstSBLohnAperiodischLohnartSelectedItem == value) return;
            _qstSBLohnAperiodischLohnartSelectedItem = value;
            OnPropertyChanged(QSTSBLohnAperiodischLohnartSelectedItemPropertyName);
        }
    }

    /// <summary>
    /// Same pattern as the QSTSBLohnAperiodisch group: the number sets MDataChanged, the list and
    /// selection below only notify.
    /// </summary>
    public int? QSTSatzbestimmendesEinkommenLANr
    {
        get => _qstSatzbestimmendesEinkommenLANr;
        set
        {
            if (_qstSatzbestimmendesEinkommenLANr == value) return;
            _qstSatzbestimmendesEinkommenLANr = value;
            OnPropertyChanged(QSTSatzbestimmendesEinkommenLANrPropertyName);
            MDataChanged = true;
        }
    }

    /// <summary>
    /// Replacing the list only notifies; it is compared by reference, not by content.
    /// </summary>
    public ObservableCollection<AMAMOLOLohnart>? ListQSTSatzbestimmendesEinkommenLohnart
    {
        get => _listQSTSatzbestimmendesEinkommenLohnart;
        set
        {
            if (_listQSTSatzbestimmendesEinkommenLohnart == value) return;
            _listQSTSatzbestimmendesEinkommenLohnart = value;
            OnPropertyChanged(ListQSTSatzbestimmendesEinkommenLohnartPropertyName);
        }
    }

    /// <summary>
    /// Selection only; it does not write QSTSatzbestimmendesEinkommenLANr and does not set
    /// MDataChanged.
    /// </summary>
    public AMAMOLOLohnart? QSTSatzbestimmendesEinkommenLohnartSelectedItem
    {
        get => _qstSatzbestimmendesEinkommenLohnartSelectedItem;
        set
        {
            if (_qstSatzbestimmendesEinkommenLohnartSelectedItem == value) return;
            _qstSatzbestimmendesEinkommenLohnartSelectedItem = value;
            OnPropertyChanged(QSTSatzbestimmendesEinkommenLohnartSelectedItemPropertyName);
        }
    }

    /// <summary>
    /// Number, list and selection for FerienentschaedigungLohnart follow the same split: only the
    /// number marks the record edited.
    /// </summary>
    public int? FerienentschaedigungLANr
    {
        get => _ferienentschaedigungLANr;
        set
        {
            if (_ferienentschaedigungLANr == value) return;
            _ferienentschaedigungLANr = value;
            OnPropertyChanged(FerienentschaedigungLANrPropertyName);
            MDataChanged = true;
        }
    }

    /// <summary>
    /// Replacing the list only notifies.
    /// </summary>
    public ObservableCollection<AMAMOLOLohnart>? ListFerienentschaedigungLohnart
    {
        get => _listFerienentschaedigungLohnart;
        set
        {
            if (_listFerienentschaedigungLohnart == value) return;
            _listFerienentschaedigungLohnart = value;
            OnPropertyChanged(ListFerienentschaedigungLohnartPropertyName);
        }
    }

    public AMAMOLOLohnart? FerienentschaedigungLohnartSelectedItem
    {
        get => _ferienentschaedigungLohnartSelectedItem;
        set
        {
            if (_ferienentschaedigungLohnartSelectedItem == value) return;
            _ferienentschaedigungLohnartSelectedItem = value;
            OnPropertyChanged(FerienentschaedigungLohnartSelectedItemPropertyName);
        }
    }

    /// <summary>
    /// Same number/list/selection split as the groups above; only this number sets MDataChanged.
    /// </summary>
    public int? FeiertagsentschaedigungLANr
    {
        get => _feiertagsentschaedigungLANr;
        set
        {
            if (_feiertagsentschaedigungLANr == value) return;
            _feiertagsentschaedigungLANr = value;
            OnPropertyChanged(FeiertagsentschaedigungLANrPropertyName);
            MDataChanged = true;
        }
    }

    public ObservableCollection<AMAMOLOLohnart>? ListFeiertagsentschaedigungLohnart
    {
        get => _listFeiertagsentschaedigungLohnart;
        set
        {
            if (_listFeiertagsentschaedigungLohnart == value) return;
            _listFeiertagsentschaedigungLohnart = value;
            OnPropertyChanged(ListFeiertagsentschaedigungLohnartPropertyName);
        }
    }
    /// <summary>
    /// Selecting only notifies; FeiertagsentschaedigungLANr is the value that marks the record
    /// edited.
    /// </summary>
    public AMAMOLOLohnart? FeiertagsentschaedigungLohnartSelectedItem
    {
        get => _feiertagsentschaedigungLohnartSelectedItem;
        set
        {
            if (_feiertagsentschaedigungLohnartSelectedItem == value) return;
            _feiertagsentschaedigungLohnartSelectedItem = value;
            OnPropertyChanged(FeiertagsentschaedigungLohnartSelectedItemPropertyName);
        }
    }

    /// <summary>
    /// Same split again: the number sets MDataChanged, the list and selection that follow do not.
    /// </summary>
    public int? Anteil13MonatslohnLANr
    {
        get => _anteil13MonatslohnLANr;
        set
        {
            if (_anteil13MonatslohnLANr == value) return;
            _anteil13MonatslohnLANr = value;
            OnPropertyChanged(Anteil13MonatslohnLANrPropertyName);
            MDataChanged = true;
        }
    }

    public ObservableCollection<AMAMOLOLohnart>? ListAnteil13MonatslohnLohnart
    {
        get => _listAnteil13MonatslohnLohnart;
        set
        {
            if (_listAnteil13MonatslohnLohnart == value) return;
            _listAnteil13MonatslohnLohnart = value;
            OnPropertyChanged(ListAnteil13MonatslohnLohnartPropertyName);
        }
    }

    public AMAMOLOLohnart? Anteil13MonatslohnLohnartSelectedItem
    {
        get => _anteil13MonatslohnLohnartSelectedItem;
        set
        {
            if (_anteil13MonatslohnLohnartSelectedItem == value) return;
            _anteil13MonatslohnLohnartSelectedItem = value;
            OnPropertyChanged(Anteil13MonatslohnLohnartSelectedItemPropertyName);
        }
    }

    /// <summary>
    /// A List rather than an ObservableCollection, so adding items to the same instance raises no
    /// change for bound views; only assigning a different list notifies.
    /// </summary>
    public List<AOLOLohnartBerechnungsFAKZulageSubTyp>? ListBerechnungsFAKZulageSubTyp
    {
        get => _listBerechnungsFAKZulageSubTyp;
        set
        {
            if (_listBerechnungsFAKZulageSubTyp == value) return;
            _listBerechnungsFAKZulageSubTyp = value;
            OnPropertyChanged(ListBerechnungsFAKZulageSubTypPropertyName);
        }
    }

    public AOLOLohnartBerechnungsFAKZulageSubTyp? BerechnungsFAKZulageSubTypSelectedItem
    {
        get => _berechnungsFAKZulageSubTypSelectedItem;
        set
        {
            if (_berechnungsFAKZulageSubTypSelectedItem == value) return;
            _berechnungsFAKZulageSubTypSelectedItem = value;
            OnPropertyChanged(BerechnungsFAKZulageSubTypSelectedItemPropertyName);
            
            // Unlike the wage-type selections above, choosing a FAK allowance sub-type counts as
            // an edit and sets MDataChanged.
            MDataChanged = true;
        }
    }
    
    /// <summary>
    /// Plain List as well; only a new instance notifies.
    /// </summary>
    public List<AOLOLohnartBerechnungsTotaleSubTyp>? ListBerechnungsTotaleSubTyp
    {
        get => _listBerechnungsTotaleSubTyp;
        set
        {
            if (_listBerechnungsTotaleSubTyp == value) return;
            _listBerechnungsTotaleSubTyp = value;
            OnPropertyChanged(ListBerechnungsTotaleSubTypPropertyName);
        }
    }

    /// <summary>
    /// Selecting a totals sub-type only notifies; it does not set MDataChanged, unlike the FAK and
    /// Basen sub-type selections on either side of it.
    /// </summary>
    public AOLOLohnartBerechnungsTotaleSubTyp? BerechnungsTotaleSubTypSelectedItem
    {
        get => _berechnungsTotaleSubTypSelectedItem;
        set
        {
            if (_berechnungsTotaleSubTypSelectedItem == value) return;
            _berechnungsTotaleSubTypSelectedItem = value;
            OnPropertyChanged(BerechnungsTotaleSubTypSelectedItemPropertyName);
        }
    }

    public List<AOLOLohnartBerechnungsBasenSubTyp>? ListBerechnungsBasenSubTyp
    {
        get => _listBerechnungsBasenSubTyp;
        set
        {
            if (_listBerechnungsBasenSubTyp == value) return;
            _listBerechnungsBasenSubTyp = value;
            OnPropertyChanged(ListBerechnungsBasenSubTypPropertyName);
        }
    }

    public AOLOLohnartBerechnungsBasenSubTyp? BerechnungsBasenSubTypSelectedItem
    {
        get => _berechnungsBasenSubTypSelectedItem;
        set
        {
            if (_berechnungsBasenSubTypSelectedItem == value) return;
            _berechnungsBasenSubTypSelectedItem = value;
            OnPropertyChanged(BerechnungsBasenSubTypSelectedItemPropertyName);
            
            // Choosing a Basen sub-type counts as an edit.
            MDataChanged = true;
        }
    }

    /// <summary>
    /// Non-nullable, unlike the other flags here, so it has no unset state.
    /// </summary>
    public bool Status
    {
        get => _status;
        set
        {
            if (_status == value) return;
            _status = value;
            OnPropertyChanged(StatusPropertyName);
            MDataChanged = true;
        }
    }

    /// <summary>
    /// Tri-state: null means unset and differs from false; going from null to false passes the
    /// guard and sets MDataChanged.
    /// </summary>
    public bool? NichtInBruttolohn
    {
        get => _nichtInBruttolohn;
        set
        {
            if (_nichtInBruttolohn == value) return;
            _nichtInBruttolohn = value;
            OnPropertyChanged(NichtInBruttolohnPropertyName);
            MDataChanged = true;
        }
    }

    public bool? Vorerfassung
    {
        get => _vorerfassung;
        set
        {
            if (_vorerfassung == value) return;
            _vorerfassung = value;
            OnPropertyChanged(VorerfassungPropertyName);
            MDataChanged = true;
        }
    }

    /// <summary>
    /// Drives whether the Vorerfassung option is offered and what value it holds.
    /// </summary>
    public bool? Kinderspezifisch
    {
        get => _kinderspezifisch;
        set
        {
            if (_kinderspezifisch == value) return;
            _kinderspezifisch = value;
            OnPropertyChanged(KinderspezifischPropertyName);
            // Collapsed first so every path starts hidden; only false reopens it. With null the
            // option stays collapsed and Vorerfassung is left as it is.
            VisibilityFAKZulageVorerfassung = Visibility.Collapsed;
            if (_kinderspezifisch != null)
                if (_kinderspezifisch == false)
                {
                    // false: the option is shown and an unset Vorerfassung defaults to false,
                    // while an existing true or false is kept.
                    VisibilityFAKZulageVorerfassung = Visibility.Visible;
                    if (Vorerfassung == null)
                        Vorerfassung = false;
                }
                else
                {
                    // true: the option stays hidden and Vorerfassung is forced to false; for
                    // example a previous true becomes false through its setter, which also
                    // notifies and sets MDataChanged.
                    Vorerfassung = false;
                }

            // Set after the cascade; the Vorerfassung setter may already have set it.
            MDataChanged = true;
        }
    }
    /// <summary>
    /// String equality is by value, so entering the same text again counts as no change.
    /// </summary>
    public string Mengeneinheit
    {
        get => _mengeneinheit;
        set
        {
            if (_mengeneinheit == value) return;
            _mengeneinheit = value;
            OnPropertyChanged(MengeneinheitPropertyName);
            MDataChanged = true;
        }
    }
    /// <summary>
    /// Stored as a number; the selection setter below does not write into it.
    /// </summary>
    public int? BerechnungsProzentReferenz
    {
        get => _berechnungsProzentReferenz;
        set
        {
            if (_berechnungsProzentReferenz == value) return;
            _berechnungsProzentReferenz = value;
            OnPropertyChanged(BerechnungsProzentReferenzPropertyName);
            MDataChanged = true;
        }
    }

    /// <summary>
    /// Choices for the percentage reference; replacing the list only notifies.
    /// </summary>
    public List<AOLOLohnartProzentGeschaeftsfall>? ListBerechnungsProzentReferenz
    {
        get => _listBerechnungsProzentReferenz;
        set
        {
            if (_listBerechnungsProzentReferenz == value) return;
            _listBerechnungsProzentReferenz = value;
            OnPropertyChanged(ListBerechnungsProzentReferenzPropertyName);
        }
    }

    /// <summary>
    /// Selecting only notifies and does not set MDataChanged.
    /// </summary>
    public AOLOLohnartProzentGeschaeftsfall? BerechnungsProzentReferenzSelectedItem
    {
        get => _berechnungsProzentReferenzSelectedItem;
        set
        {
            if (_berechnungsProzentReferenzSelectedItem == value) return;
            _berechnungsProzentReferenzSelectedItem = value;
            OnPropertyChanged(BerechnungsProzentReferenzSelectedItemPropertyName);
        }
    }

    /// <summary>
    /// Nullable number; null equals only null, so clearing a set value notifies once and marks the
    /// record edited.
    /// </summary>
    public double? BerechnungsProzentWert
    {
        get => _berechnungsProzentWert;
        set
        {
            if (_berechnungsProzentWert == value) return;
            _berechnungsProzentWert = value;
            OnPropertyChanged(BerechnungsProzentWertPropertyName);
            MDataChanged = true;
        }
    }

    /// <summary>
    /// Wage-type number the percentage refers to; this, not the selection below, sets MDataChanged.
    /// </summary>
    public int? BerechnungsProzentLANr
    {
        get => _berechnungsProzentLANr;
        set
        {
            if (_berechnungsProzentLANr == value) return;
            _berechnungsProzentLANr = value;
            OnPropertyChanged(BerechnungsProzentLANrPropertyName);
            MDataChanged = true;
        }
    }

    /// <summary>
    /// Replacing the list only notifies.
    /// </summary>
    public ObservableCollection<AMAMOLOLohnart>? ListBerechnungsProzentLohnart
    {
        get => _listBerechnungsProzentLohnart;
        set
        {
            if (_listBerechnungsProzentLohnart == value) return;
            _listBerechnungsProzentLohnart = value;
            OnPropertyChanged(ListBerechnungsProzentLohnartPropertyName);
        }
    }

    /// <summary>
    /// Selecting a percentage wage type only notifies; it does not write BerechnungsProzentLANr.
    /// </summary>
    public AMAMOLOLohnart? SelectedBerechnungsProzentLohnart
    {
        get => _selectedBerechnungsProzentLohnart;
        set
        {
            if (_selectedBerechnungsProzentLohnart == value) return;
            _selectedBerechnungsProzentLohnart = value;
            OnPropertyChanged(SelectedBerechnungsProzentLohnartPropertyName);
        }
    }

    /// <summary>
    /// Plain List; only assigning a new instance notifies.
    /// </summary>
    public List<AOLOLohnartPlusMinusTyp>? ListPlusMinusTyp
    {
        get => _listPlusMinusTyp;
        set
        {
            if (_listPlusMinusTyp == value) return;
            _listPlusMinusTyp = value;
            OnPropertyChanged(ListPlusMinusTypPropertyName);
        }
    }

    public AOLOLohnartPlusMinusTyp? PlusMinusTypSelectedItem
    {
        get => _plusMinusTypSelectedItem;
        set
        {
            if (_plusMinusTypSelectedItem == value) return;
            _plusMinusTypSelectedItem = value;
            OnPropertyChanged(PlusMinusTypSelectedItemPropertyName);
            
            // The plus/minus selection counts as an edit and sets MDataChanged.
            MDataChanged = true;
        }
    }

    /// <summary>
    /// AHVALV, UVG, UVGZ and KTG duty flags follow the plain pattern; of the duty flags only BVG
    /// and QST further down cascade.
    /// </summary>
    public bool? AHVALVPflichtig
    {
        get => _aHVALVPflichtig;
        set
        {
            if (_aHVALVPflichtig == value) return;
            _aHVALVPflichtig = value;
            OnPropertyChanged(AHVALVPflichtigPropertyName);
            MDataChanged = true;
        }
    }

    public bool? UVGPflichtig
    {
        get => _uVGPflichtig;
        set
        {
            if (_uVGPflichtig == value) return;
            _uVGPflichtig = value;
            OnPropertyChanged(UVGPflichtigPropertyName);
            MDataChanged = true;
        }
    }

    public bool? UVGZPflichtig
    {
        get => _uVGZPflichtig;
        set
        {
            if (_uVGZPflichtig == value) return;
            _uVGZPflichtig = value;
            OnPropertyChanged(UVGZPflichtigPropertyName);
            MDataChanged = true;
        }
    }

    public bool? KTGPflichtig
    {
        get => _kTGPflichtig;
        set
        {
            if (_kTGPflichtig == value) return;
            _kTGPflichtig = value;
            OnPropertyChanged(KTGPflichtigPropertyName);
            MDataChanged = true;
        }
    }

    /// <summary>
    /// Controls whether the BVG type and factor fields are shown and what they hold.
    /// </summary>
    public bool? BVGPflichtig
    {
        get => _bVGPflichtig;
        set
        {
            if (_bVGPflichtig == value) return;
            _bVGPflichtig = value;
            OnPropertyChanged(BVGPflichtigPropertyName);
            // Set before the cascade; the nested setters below may set it again.
            MDataChanged = true;
            if (_bVGPflichtig == true)
            {
                // true: show the BVG type choice and preselect the entry with ID 1 when the list
                // is loaded; with no list the selection stays as it was. Find returns null when no
                // entry has ID 1, and that null goes through BVGPflichtigTypSelectedItem, which
                // hides the factor and clears BVGFaktor.
                VisibilityBVGPflichtigTyp = true;
                if (ListBVGPflichtigTyp != null) BVGPflichtigTypSelectedItem = ListBVGPflichtigTyp.Find(f => f.ID == 1);
            }
            else
            {
                // false or null: hide type and factor. The selection becomes a new placeholder
                // with ID 0 and empty Bezeichnung instead of null; because its ID is not 2, its
                // setter already hides the factor and nulls BVGFaktor, so the explicit reset on
                // the last line finds null and stops at its guard.
                VisibilityBVGPflichtigTyp = false;
                VisibilityBVGPflichtigFaktor = false;
                BVGPflichtigTypSelectedItem = new AOLOLohnartBVGPflichtigTyp { ID = 0, Bezeichnung = "" };
                BVGFaktor = null;
            }
        }
    }

    /// <summary>
    /// Plain List; BVGPflichtig searches it with Find for the entry with ID 1.
    /// </summary>
    public List<AOLOLohnartBVGPflichtigTyp>? ListBVGPflichtigTyp
    {
        get => _listBVGPflichtigTyp;
        set
        {
            if (_listBVGPflichtigTyp == value) return;
            _listBVGPflichtigTyp = value;
            OnPropertyChanged(ListBVGPflichtigTypPropertyName);
        }
    }

    /// <summary>
    /// ID 2 is the only type that shows the factor field; any other ID, including the placeholder 0
    /// set by BVGPflichtig, or null hides it and clears BVGFaktor.
    /// </summary>
    public AOLOLohnartBVGPflichtigTyp? BVGPflichtigTypSelectedItem
    {
        get => _bVGPflichtigTypSelectedItem;
        set
        {
            if (_bVGPflichtigTypSelectedItem == value) return;
            _bVGPflichtigTypSelectedItem = value;
            OnPropertyChanged(BVGPflichtigTypSelectedItemPropertyName);
            
            MDataChanged = true;
            // BVGFaktor is announced even when it keeps its value, so bound views re-read it after
            // the type changes; if it is then cleared from a non-null value, its own setter
            // notifies again.
            OnPropertyChanged(BVGFaktorPropertyName);
            if (_bVGPflichtigTypSelectedItem != null)
                if (_bVGPflichtigTypSelectedItem.ID == 2)
                {
                    VisibilityBVGPflichtigFaktor = true;
                }
                else
                {
                    VisibilityBVGPflichtigFaktor = false;
                    BVGFaktor = null;
                }
            else
            {
                VisibilityBVGPflichtigFaktor = false;
                BVGFaktor = null;
            }
        }
    }

    /// <summary>
    /// Only shown while the selected BVG type has ID 2; other selections and a BVG duty of false or
    /// null reset it to null.
    /// </summary>
    public int? BVGFaktor
    {
        get => _bVGFaktor;
        set
        {
            if (_bVGFaktor == value) return;
            _bVGFaktor = value;
            OnPropertyChanged(BVGFaktorPropertyName);
            MDataChanged = true;
        }
    }

    /// <summary>
    /// Controls the QST detail panels and resets dependent QST values according to the selected
    /// wage-type kind and calendar year.
    /// </summary>
    public bool? QSTPflichtig
    {
        get => _qSTPflichtig;
        set
        {
            if (_qSTPflichtig == value) return;
            _qSTPflichtig = value;
            OnPropertyChanged(QSTPflichtigPropertyName);
            MDataChanged = true;

            // These four are announced on every change, so views re-read them even on paths that
            // leave them untouched.
            OnPropertyChanged(QSTDetailPropertyName);
            OnPropertyChanged(QSTDetailSonstigeAbzuegePropertyName);
            OnPropertyChanged(QSTSatzbestimmungTypIDPropertyName);
            OnPropertyChanged(QSTAusscheidungAuslandtageTypIDPropertyName);
            

            // null: only the two flags that the pre-2021 branch defaults are cleared; visibility
            // flags and the other QST values keep their state.
            if (_qSTPflichtig == null)
            {
                QSTNichtInLohnbasis = null;
                QSTNichtStetigerLohnbestanteil = null;
            }
            else
            {
                // The rest depends on LohnartTypSelectedItem: IDs 10 and 30 are handled, while any
                // other ID or no selection leaves visibility and values as they are.
                if (LohnartTypSelectedItem != null && LohnartTypSelectedItem.ID == 10)
                {
                    if (_qSTPflichtig == true)
                    {
                        VisibilityQSTPflichtigDetail = true;
                        // AALGlobal.GLLOKalenderJahr picks the panel: 2021 and later shows the
                        // harmonisation panel, earlier years the other. Example: year 2020 with
                        // both flags null switches panels and defaults QSTNichtInLohnbasis and
                        // QSTNichtStetigerLohnbestanteil to false; values already set are kept.
                        if (AALGlobal.GLLOKalenderJahr >= 2021)
                        {
                            VisibilityQSTHarmonisierung = Visibility.Visible;
                            VisibilityQSTVorHarmonisierung = Visibility.Collapsed;
                        }
                        else
                        {
                            VisibilityQSTHarmonisierung = Visibility.Collapsed;
                            VisibilityQSTVorHarmonisierung = Visibility.Visible;
                            if (QSTNichtInLohnbasis == null)
                                QSTNichtInLohnbasis = false;
                            if (QSTNichtStetigerLohnbestanteil == null)
                                QSTNichtStetigerLohnbestanteil = false;
                        }
                    }
                    else
                    {
                        // Kind 10 and not liable: hide all QST detail and clear all six dependent
                        // values, each through its own setter.
                        VisibilityQSTPflichtigDetail = false;
                        VisibilityQSTHarmonisierung = Visibility.Collapsed;
                        VisibilityQSTVorHarmonisierung = Visibility.Collapsed;
                        QSTDetail = null;
                        QSTDetailSonstigeAbzuege = null;
                        QSTNichtInLohnbasis = null;
                        QSTNichtStetigerLohnbestanteil = null;
                        QSTSatzbestimmungTypID = null;
                        QSTAusscheidungAuslandtageTypID = null;
                    }
                }
                else if (LohnartTypSelectedItem != null && LohnartTypSelectedItem.ID == 30)
                {
                    // Kind 30 keeps the detail section visible whatever the flag is; only the
                    // panels and values below depend on it.
                    VisibilityQSTPflichtigDetail = true;
                    if (_qSTPflichtig == true)
                    {
                        if (AALGlobal.GLLOKalenderJahr >= 2021)
                        {
                            VisibilityQSTHarmonisierung = Visibility.Visible;
                            VisibilityQSTVorHarmonisierung = Visibility.Collapsed;
                        }
                        else
                        {
                            VisibilityQSTHarmonisierung = Visibility.Collapsed;
                            VisibilityQSTVorHarmonisierung = Visibility.Visible;
                            if (QSTNichtInLohnbasis == null)
                                QSTNichtInLohnbasis = false;
                            if (QSTNichtStetigerLohnbestanteil == null)
                                QSTNichtStetigerLohnbestanteil = false;
                        }
                    }
                    else
                    {
                        // Kind 30 and not liable: both panels hide and four values clear, but
                        // QSTDetail and QSTDetailSonstigeAbzuege are kept, unlike the kind 10
                        // branch.
                        VisibilityQSTHarmonisierung = Visibility.Collapsed;
                        VisibilityQSTVorHarmonisierung = Visibility.Collapsed;
                        QSTNichtInLohnbasis = null;
                        QSTNichtStetigerLohnbestanteil = null;
                        QSTSatzbestimmungTypID = null;
                        QSTAusscheidungAuslandtageTypID = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only notifies; it does not set MDataChanged. When QSTPflichtig clears it, that setter has
    /// already set the flag.
    /// </summary>
    public string? QSTDetail
    {
        get => _qSTDetail;
        set
        {
            if (_qSTDetail == value) return;
            _qSTDetail = value;
            OnPropertyChanged(QSTDetailPropertyName);
        }
    }

    public List<AOLOQSTDetailCode>? ListQStDetail
    {
        get => _listQSTDetail;
        set
        {
            if (_listQSTDetail == value) return;
            _listQSTDetail = value;
            OnPropertyChanged(ListQStDetailPropertyName);
        }
    }

    /// <summary>
    /// Selecting a detail code sets MDataChanged, whereas assigning QSTDetail does not.
    /// </summary>
    public AOLOQSTDetailCode? QSTDetailSelectedItem
    {
        get => _qSTDetailSelectedItem;
        set
        {
            if (_qSTDetailSelectedItem == value) return;
            _qSTDetailSelectedItem = value;
            OnPropertyChanged(QSTDetailSelectedItemPropertyName);
            MDataChanged = true;
        }
    }
    /// <summary>
    /// Plain duty flag; null, true and false are distinct values.
    /// </summary>
    public bool? Monatslohn13Pflichtig
    {
        get => _monatslohn13Pflichtig;
        set
        {
            if (_monatslohn13Pflichtig == value) return;
            _monatslohn13Pflichtig = value;
            OnPropertyChanged(Monatslohn13PflichtigPropertyName);
            MDataChanged = true;
        }
    }

    /// <summary>
    /// Defaulted to false by QSTPflichtig before 2021 when unset, and reset to null when
    /// QSTPflichtig becomes null, or false for kinds 10 and 30.
    /// </summary>
    public bool? QSTNichtInLohnbasis
    {
        get => _qstNichtInLohnbasis;
        set
        {
            if (_qstNichtInLohnbasis == value) return;
            _qstNichtInLohnbasis = value;
            OnPropertyChanged(QSTNichtInLohnbasisPropertyName);
            MDataChanged = true;
        }
    }

    /// <summary>
    /// Handled by QSTPflichtig exactly like QSTNichtInLohnbasis.
    /// </summary>
    public bool? QSTNichtStetigerLohnbestanteil
    {
        get => _qstNichtStetigerLohnbestanteil;
        set
        {
            if (_qstNichtStetigerLohnbestanteil == value) return;
            _qstNichtStetigerLohnbestanteil = value;
            OnPropertyChanged(QSTNichtStetigerLohnbestanteilPropertyName);
            MDataChanged = true;
        }
    }
    /// <summary>
    /// Plain List; only assigning a new instance notifies.
    /// </summary>
    public List<AOLOLohnartBruttoNettoLohnkomponente>? ListBruttoNettoLohnkomponente
    {
        get => _listBruttoNettoLohnkomponente;
        set
        {
            if (_listBruttoNettoLohnkomponente == value) return;
            _listBruttoNettoLohnkomponente = value;
            OnPropertyChanged(ListBruttoNettoLohnkomponentePropertyName);
        }
    }

    /// <summary>
    /// ID 2 shows the wage-type number field for this component; any other ID or null hides it and
    /// clears BruttoNettoLohnkomponenteLANr through its setter.
    /// </summary>
    public AOLOLohnartBruttoNettoLohnkomponente? BruttoNettoLohnkomponenteSelectedItem
    {
        get => _bruttoNettoLohnkomponenteSelectedItem;
        set
        {
            if (_bruttoNettoLohnkomponenteSelectedItem == value) return;
            _bruttoNettoLohnkomponenteSelectedItem = value;
            OnPropertyChanged(BruttoNettoLohnkomponenteSelectedItemPropertyName);
            MDataChanged = true;

            // Announced before the branch, so views re-read the number even when it is kept.
            OnPropertyChanged(BruttoNettoLohnkomponenteLANrPropertyName);
            if (_bruttoNettoLohnkomponenteSelectedItem != null)
                if (_bruttoNettoLohnkomponenteSelectedItem.ID == 2)
                {
                    VisibilityBruttoNettoLohnkomponenteLA = true;
                }
                else
                {
                    VisibilityBruttoNettoLohnkomponenteLA = false;
                    BruttoNettoLohnkomponenteLANr = null;
                }
            else
            {
                VisibilityBruttoNettoLohnkomponenteLA = false;
                BruttoNettoLohnkomponenteLANr = null;
            }
        }
    }

}

/*
 * Holds the bindable state behind the salary-certificate and supplementary-data part of the
 * employee detail view model. Every property follows the same setter pattern: return early when
 * the new value equals the stored one, store it, then raise a change notification using a name
 * constant. Setters for values that belong to the employee record also set MDataChanged. List,
 * visibility, company-side, canton, date and help properties leave MDataChanged alone, so changing
 * them never marks the record as modified. A few setters drive others: parent checkboxes show or
 * hide their detail area and reset the child values when unchecked, and the expense-rules choices
 * call ShowSpesenreglementHelpButton again.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using Environment = System.Environment;

namespace GalneLor.Lohn;

public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    #region Public Properties

    /// <summary>
    /// Visibility of the help button next to the AHV allowance waiver. It is normally driven by
    /// IsEnabledAHVFreibetragVerzicht rather than set directly, and it never sets MDataChanged
    /// because it is pure UI state.
    /// </summary>
    public Visibility VisiblityAHVVerzichtFreibetragHelpKnopf
    {
        get => _visiblityAHVVerzichtFreibetragHelpKnopf;
        set
        {
            if (_visiblityAHVVerzichtFreibetragHelpKnopf == value)
            {
                return;
            }

            _visiblityAHVVerzichtFreibetragHelpKnopf = value;

            OnPropertyChanged(VisiblityAHVVerzichtFreibetragHelpKnopfPropertyName);
        }
    }

    /// <summary>
    /// Whether the AHV allowance waiver can be edited. Its setter also keeps the help button
    /// visibility in step, showing the button exactly when the waiver is disabled.
    /// </summary>
    public bool IsEnabledAHVFreibetragVerzicht
    {
        get => _isEnabledAHVFreibetragVerzicht;
        set
        {
            if (_isEnabledAHVFreibetragVerzicht == value)
            {
                return;
            }

            _isEnabledAHVFreibetragVerzicht = value;

            OnPropertyChanged(IsEnabledAHVFreibetragVerzichtPropertyName);

            // This runs only after a real change, because of the early return above. An assignment
            // that repeats the stored value therefore leaves
            // VisiblityAHVVerzichtFreibetragHelpKnopf as it is, so the two fields agree only if
            // they started out consistent.
            if (_isEnabledAHVFreibetragVerzicht)
            {
                VisiblityAHVVerzichtFreibetragHelpKnopf = Visibility.Collapsed;
            }
            else
            {
                VisiblityAHVVerzichtFreibetragHelpKnopf = Visibility.Visible;
            }
        }
    }

    /// <summary>
    /// Visibility of the AHV allowance waiver area as a whole. It is UI state only and does not
    /// mark the record as modified.
    /// </summary>
    public Visibility VisibilityAHVFreibetragVerzicht
    {
        get => _visibilityAHVFreibetragVerzicht;
        set
        {
            if (_visibilityAHVFreibetragVerzicht == value)
            {
                return;
            }

            _visibilityAHVFreibetragVerzicht = value;

            OnPropertyChanged(VisibilityAHVFreibetragVerzichtPropertyName);
        }
    }

    /// <summary>
    /// String key of the workplace detail combobox selection. Because string == compares contents,
    /// assigning an equal string held in a different instance is still a no-op and leaves
    /// MDataChanged unchanged.
    /// </summary>
    public string ArbeitsstaetteDetailKeyCombobox
    {
        get => _arbeitsstaetteDetailKeyCombobox;
        set
        {
            if (_arbeitsstaetteDetailKeyCombobox == value)
            {
                return;
            }

            _arbeitsstaetteDetailKeyCombobox = value;

            OnPropertyChanged(ArbeitsstaetteDetailKeyComboboxPropertyName);

            // Marking the record dirty comes after the notification. This flag is what
            // distinguishes stored employee data from pure display state throughout this class.
            MDataChanged = true;
        }
    }

    /// <summary>
    /// Nullable workplace id. A change from null to a value, or from a value to null, counts as a
    /// change and sets MDataChanged, while null to null returns early.
    /// </summary>
    public int? ArbeitsstaetteID
    {
        get => _arbeitsstaetteID;
        set
        {
            //wenn gleicher Wert wird nichts gemacht
            if (_arbeitsstaetteID == value)
            {
                return;
            }

            _arbeitsstaetteID = value;

            OnPropertyChanged(ArbeitsstaetteIDPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Nullable workplace detail id, handled the same way as ArbeitsstaetteID: a null value is
    /// allowed, and only a real change marks the record dirty.
    /// </summary>
    public int? ArbeitsstaetteDetailID
    {
        get => _arbeitsstaetteDetailID;
        set
        {
            //wenn gleicher Wert wird nichts gemacht
            if (_arbeitsstaetteDetailID == value)
            {
                return;
            }

            _arbeitsstaetteDetailID = value;

            OnPropertyChanged(ArbeitsstaetteDetailIDPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Choice list for the employment contract combobox. List&lt;T&gt; does not overload ==, so the
    /// guard compares references: a new list with the same items still raises the notification,
    /// while changing the contents of the same instance raises nothing.
    /// </summary>
    public List<AOLOArbeitsvertrag> ListArbeitsvertrag
    {
        get => _listArbeitsvertrag;
        set
        {
            if (_listArbeitsvertrag == value)
            {
                return;
            }

            _listArbeitsvertrag = value;

            OnPropertyChanged(ListArbeitsvertragPropertyName);
        }
    }

    /// <summary>
    /// Selected employment contract. Unlike the list it comes from, changing the selection is a
    /// record edit and sets MDataChanged; assigning null is allowed and counts as a change when
    /// something was selected.
    /// </summary>
    public AOLOArbeitsvertrag ArbeitsvertragSelectedItem
    {
        get => _arbeitsvertragSelectedItem;
        set
        {
            if (_arbeitsvertragSelectedItem == value)
            {
                return;
            }

            _arbeitsvertragSelectedItem = value;

            OnPropertyChanged(ArbeitsvertragSelectedItemPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Choice list for professional position. Replacing it only notifies the view; the guard
    /// compares references, so edits made inside the existing list stay invisible to bindings.
    /// </summary>
    public List<AOLOBeruflicheStellung> ListBeruflicheStellung
    {
        get => _listBeruflicheStellung;
        set
        {
            if (_listBeruflicheStellung == value)
            {
                return;
            }

            _listBeruflicheStellung = value;

            OnPropertyChanged(ListBeruflicheStellungPropertyName);
        }
    }

    /// <summary>
    /// Selected professional position; a change sets MDataChanged, just as the other selected items
    /// in this class do.
    /// </summary>
    public AOLOBeruflicheStellung BeruflicheStellungSelectedItem
    {
        get => _beruflicheStellungSelectedItem;
        set
        {
            if (_beruflicheStellungSelectedItem == value)
            {
                return;
            }

            _beruflicheStellungSelectedItem = value;

            OnPropertyChanged(BeruflicheStellungSelectedItemPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Choice list for education level, replaced as a whole instance and never counted as a record
    /// change.
    /// </summary>
    public List<AOLOAusbildung> ListAusbildung
    {
        get => _listAusbildung;
        set
        {
            if (_listAusbildung == value)
            {
                return;
            }

            _listAusbildung = value;

            OnPropertyChanged(ListAusbildungPropertyName);
        }
    }

    /// <summary>
    /// Selected education level; a change marks the record dirty.
    /// </summary>
    public AOLOAusbildung AusbildungSelectedItem
    {
        get => _ausbildungSelectedItem;
        set
        {
            if (_ausbildungSelectedItem == value)
            {
                return;
            }

            _ausbildungSelectedItem = value;

            OnPropertyChanged(AusbildungSelectedItemPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Free-text occupation that is stored with the employee. Any text change, including to or from
    /// null, sets MDataChanged.
    /// </summary>
    public string AusgefuehrterBeruf
    {
        get => _ausgefuehrterBeruf;
        set
        {
            if (_ausgefuehrterBeruf == value)
            {
                return;
            }

            _ausgefuehrterBeruf = value;

            OnPropertyChanged(AusgefuehrterBerufPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Suggestion list of occupations. As an ObservableCollection the view also sees items added or
    /// removed in place, while this setter only reacts when the whole collection is replaced.
    /// </summary>
    public ObservableCollection<string> ListAusgefuehrteBerufe
    {
        get => _listAusgefuehrteBerufe;
        set
        {
            if (_listAusgefuehrteBerufe == value)
            {
                return;
            }

            _listAusgefuehrteBerufe = value;

            OnPropertyChanged(ListAusgefuehrteBerufePropertyName);
        }
    }

    /// <summary>
    /// Current selection in the occupation suggestions. Unlike AusgefuehrterBeruf it does not set
    /// MDataChanged, so picking a suggestion alone does not mark the record as modified.
    /// </summary>
    public string SelectedAusgefuehrterBeruf
    {
        get => _selectedAusgefuehrterBeruf;
        set
        {
            if (_selectedAusgefuehrterBeruf == value)
            {
                return;
            }

            _selectedAusgefuehrterBeruf = value;

            OnPropertyChanged(SelectedAusgefuehrterBerufPropertyName);
        }
    }

    /// <summary>
    /// Choice list for salary-certificate pensions. The backing field is named without the leading
    /// underscore used elsewhere, so look for listLohnausweisRenten when tracing it.
    /// </summary>
    public List<AOLOLohnausweisRenten> ListLohnausweisRenten
    {
        get => listLohnausweisRenten;
        set
        {
            if (listLohnausweisRenten == value)
            {
                return;
            }

            listLohnausweisRenten = value;

            OnPropertyChanged(ListLohnausweisRentenPropertyName);
        }
    }

    /// <summary>
    /// Selected salary-certificate pension entry; a change sets MDataChanged.
    /// </summary>
    public AOLOLohnausweisRenten LohnausweisRentenSelectedItem
    {
        get => _lohnausweisRentenSelectedItem;
        set
        {
            if (_lohnausweisRentenSelectedItem == value)
            {
                return;
            }

            _lohnausweisRentenSelectedItem = value;

            OnPropertyChanged(LohnausweisRentenSelectedItemPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Checkbox value stored with the employee; a change sets MDataChanged and has no side effects
    /// on other properties.
    /// </summary>
    public bool UnentgeldlicheBefoerderung
    {
        get => _unentgeldlicheBefoerderung;
        set
        {
            if (_unentgeldlicheBefoerderung == value)
            {
                return;
            }

            _unentgeldlicheBefoerderung = value;

            OnPropertyChanged(UnentgeldlicheBefoerderungPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Checkbox value stored with the employee, handled the same way as UnentgeldlicheBefoerderung.
    /// </summary>
    public bool Kantinenverpflegung
    {
        get => _kantinenverpflegung;
        set
        {
            if (_kantinenverpflegung == value)
            {
                return;
            }

            _kantinenverpflegung = value;

            OnPropertyChanged(KantinenverpflegungPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Choice list for the expense setting, from which DefinitionEinstellungSelectedItem is picked.
    /// </summary>
    public List<AOLODefinitionEinstellung> ListDefinitionEinstellung
    {
        get => _listDefinitionEinstellung;
        set
        {
            if (_listDefinitionEinstellung == value)
            {
                return;
            }

            _listDefinitionEinstellung = value;

            OnPropertyChanged(ListDefinitionEinstellungPropertyName);
        }
    }

    /// <summary>
    /// Selected expense setting. Besides marking the record dirty, it decides whether the Rz52
    /// conditions are shown, and it re-runs ShowSpesenreglementHelpButton on every real change.
    /// </summary>
    public AOLODefinitionEinstellung DefinitionEinstellungSelectedItem
    {
        get => _definitionEinstellungSelectedItem;
        set
        {
            if (_definitionEinstellungSelectedItem == value)
            {
                return;
            }

            _definitionEinstellungSelectedItem = value;

            OnPropertyChanged(DefinitionEinstellungSelectedItemPropertyName);

            MDataChanged = true;

            // Null is handled like any id other than 2: the Rz52 area is hidden and its selection
            // is cleared, so a stale Rz52 answer cannot remain once the setting no longer shows
            // it.
            if (_definitionEinstellungSelectedItem is not null)
            {
                // Only the entry with ID 2 shows the Rz52 conditions. For example, switching from
                // ID 2 to ID 1 hides the area and clears Rz52EingehaltenSelectedItem, while
                // switching back to ID 2 shows the area again but leaves the selection empty.
                if (_definitionEinstellungSelectedItem.ID == 2)
                {
                    VisibilityBedingungenRz52 = true;

                    // Raising the notification for the Rz52 selection again, with no value change,
                    // makes any binding on it read the current value after the area becomes
                    // visible.
                    OnPropertyChanged(Rz52EingehaltenSelectedItemPropertyName);
                }
                else
                {
                    // Hide first, then clear. The clear goes through the
                    // Rz52EingehaltenSelectedItem setter, so when a value was set it also sets
                    // MDataChanged and calls ShowSpesenreglementHelpButton once more, before this
                    // setter makes its own call at the end.
                    VisibilityBedingungenRz52 = false;

                    // If the selection is already null, the Rz52 setter returns early and none of
                    // its side effects run.
                    Rz52EingehaltenSelectedItem = null;
                }
            }
            else
            {
                // Same reset as for an id other than 2, applied when the selection has been
                // cleared.
                VisibilityBedingungenRz52 = false;

                Rz52EingehaltenSelectedItem = null;
            }

            //Spesenreglement Help Button
            ShowSpesenreglementHelpButton(MAktuelleUnternehmensdaten);
        }
    }

    /// <summary>
    /// Choice list of answers for whether the Rz52 conditions are met.
    /// </summary>
    public List<AOLORz52Eingehalten> ListRz52Eingehalten
    {
        get => _listRz52Eingehalten;
        set
        {
            if (_listRz52Eingehalten == value)
            {
                return;
            }

            _listRz52Eingehalten = value;

            OnPropertyChanged(ListRz52EingehaltenPropertyName);
        }
    }

    /// <summary>
    /// Selected Rz52 answer. It is also cleared by DefinitionEinstellungSelectedItem whenever that
    /// setting is not ID 2.
    /// </summary>
    public AOLORz52Eingehalten Rz52EingehaltenSelectedItem
    {
        get => _rz52EingehaltenSelectedItem;
        set
        {
            if (_rz52EingehaltenSelectedItem == value)
            {
                return;
            }

            _rz52EingehaltenSelectedItem = value;

            OnPropertyChanged(Rz52EingehaltenSelectedItemPropertyName);

            // Because the clear in DefinitionEinstellungSelectedItem goes through here, a single
            // change of the expense setting can call ShowSpesenreglementHelpButton twice: once
            // from this setter and once from the outer one.
            MDataChanged = true;

            //Spesenreglement Help Button
            ShowSpesenreglementHelpButton(MAktuelleUnternehmensdaten);
        }
    }

    /// <summary>
    /// Whether the Rz52 conditions area is shown. It is driven by DefinitionEinstellungSelectedItem
    /// and never marks the record dirty.
    /// </summary>
    public bool VisibilityBedingungenRz52
    {
        get => _visibilityBedingungenRz52;
        set
        {
            if (_visibilityBedingungenRz52 == value)
            {
                return;
            }

            _visibilityBedingungenRz52 = value;

            OnPropertyChanged(VisibilityBedingungenRz52PropertyName);
        }
    }

    /// <summary>
    /// Display text for the company's Rz52 setting; a UI value only, so it leaves MDataChanged
    /// unchanged.
    /// </summary>
    public string TextEinstellungRz52Unternehmen
    {
        get => _textEinstellungRz52Unternehmen;
        set
        {
            if (_textEinstellungRz52Unternehmen == value)
            {
                return;
            }

            _textEinstellungRz52Unternehmen = value;

            OnPropertyChanged(TextEinstellungRz52UnternehmenPropertyName);
        }
    }

    /// <summary>
    /// Checkbox value stored with the employee; a change sets MDataChanged.
    /// </summary>
    public bool EffektiveSpesenExpatriate
    {
        get => _effektiveSpesenExpatriate;
        set
        {
            if (_effektiveSpesenExpatriate == value)
            {
                return;
            }

            _effektiveSpesenExpatriate = value;

            OnPropertyChanged(EffektiveSpesenExpatriatePropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// First free-text line for further salary benefits; any text change marks the record dirty.
    /// </summary>
    public string WeitereGehaltsnebenleistung1
    {
        get => _weitereGehaltsnebenleistung1;
        set
        {
            if (_weitereGehaltsnebenleistung1 == value)
            {
                return;
            }

            _weitereGehaltsnebenleistung1 = value;

            OnPropertyChanged(WeitereGehaltsnebenleistung1PropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Second free-text line for further salary benefits, handled like the first.
    /// </summary>
    public string WeitereGehaltsnebenleistung2
    {
        get => _weitereGehaltsnebenleistung2;
        set
        {
            if (_weitereGehaltsnebenleistung2 == value)
            {
                return;
            }

            _weitereGehaltsnebenleistung2 = value;

            OnPropertyChanged(WeitereGehaltsnebenleistung2PropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// First salary-certificate remark line; a text change sets MDataChanged.
    /// </summary>
    public string LohnausweisBemerkung1
    {
        get => _lohnausweisBemerkung1;
        set
        {
            if (_lohnausweisBemerkung1 == value)
            {
                return;
            }

            _lohnausweisBemerkung1 = value;

            OnPropertyChanged(LohnausweisBemerkung1PropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Second salary-certificate remark line, handled like the first.
    /// </summary>
    public string LohnausweisBemerkung2
    {
        get => _lohnausweisBemerkung2;
        set
        {
            if (_lohnausweisBemerkung2 == value)
            {
                return;
            }

            _lohnausweisBemerkung2 = value;

            OnPropertyChanged(LohnausweisBemerkung2PropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Employee-level expense rules flag. A change marks the record dirty and then re-evaluates the
    /// help button through ShowSpesenreglementHelpButton with MAktuelleUnternehmensdaten, the same
    /// call made by the expense setting and Rz52 setters.
    /// </summary>
    public bool Spesenreglement
    {
        get => _spesenreglement;
        set
        {
            if (_spesenreglement == value)
            {
                return;
            }

            _spesenreglement = value;

            OnPropertyChanged(SpesenreglementPropertyName);

            MDataChanged = true;

            // The call comes after MDataChanged, so it runs with the new flag value already
            // stored.
            ShowSpesenreglementHelpButton(MAktuelleUnternehmensdaten);
        }
    }

    /// <summary>
    /// Company-side counterpart of Spesenreglement. It is display state here and does not set
    /// MDataChanged.
    /// </summary>
    public bool SpesenreglementUnternehmen
    {
        get => _spesenreglementUnternehmen;
        set
        {
            if (_spesenreglementUnternehmen == value)
            {
                return;
            }

            _spesenreglementUnternehmen = value;

            OnPropertyChanged(SpesenreglementUnternehmenPropertyName);
        }
    }

    /// <summary>
    /// Canton text shown with the expense rules, kept as a plain string and never counted as a
    /// record edit.
    /// </summary>
    public string SpesenreglementKanton
    {
        get => _spesenreglementKanton;
        set
        {
            if (_spesenreglementKanton == value)
            {
                return;
            }

            _spesenreglementKanton = value;

            OnPropertyChanged(SpesenreglementKantonPropertyName);
        }
    }

    /// <summary>
    /// Date of the expense rules held as a string, not a DateTime, so no parsing or date validation
    /// happens here.
    /// </summary>
    public string SpesenreglementDatum
    {
        get => _spesenreglementDatum;
        set
        {
            if (_spesenreglementDatum == value)
            {
                return;
            }

            _spesenreglementDatum = value;

            OnPropertyChanged(SpesenreglementDatumPropertyName);
        }
    }

    /// <summary>
    /// Whether the expense rules area is shown; UI state only.
    /// </summary>
    public bool VisibilitySpesenreglement
    {
        get => _visibilitySpesenreglement;
        set
        {
            if (_visibilitySpesenreglement == value)
            {
                return;
            }

            _visibilitySpesenreglement = value;

            OnPropertyChanged(VisibilitySpesenreglementPropertyName);
        }
    }

    /// <summary>
    /// Visibility of one of two expense-rules help buttons; the other is
    /// VisibilitySpesenreglementHelpButton1. Both are plain visibility values with no side effects.
    /// </summary>
    public Visibility VisibilitySpesenreglementHelpButton
    {
        get => _visibilitySpesenreglementHelpButton;
        set
        {
            if (_visibilitySpesenreglementHelpButton == value)
            {
                return;
            }

            _visibilitySpesenreglementHelpButton = value;

            OnPropertyChanged(VisibilitySpesenreglementHelpButtonPropertyName);
        }
    }

    public Visibility VisibilitySpesenreglementHelpButton1
    {
        get => _visibilitySpesenreglementHelpButton1;
        set
        {
            if (_visibilitySpesenreglementHelpButton1 == value)
            {
                return;
            }

            _visibilitySpesenreglementHelpButton1 = value;

            OnPropertyChanged(VisibilitySpesenreglementHelpButton1PropertyName);
        }
    }

    /// <summary>
    /// Whether the expense rules detail area is shown; UI state only.
    /// </summary>
    public bool VisibilitySpesenreglementDetail
    {
        get => _visibilitySpesenreglementDetail;
        set
        {
            if (_visibilitySpesenreglementDetail == value)
            {
                return;
            }

            _visibilitySpesenreglementDetail = value;

            OnPropertyChanged(VisibilitySpesenreglementDetailPropertyName);
        }
    }

    /// <summary>
    /// Employee-level flag for private use of the company car; a change sets MDataChanged. It
    /// follows the same employee, company, canton, date and visibility grouping as the expense
    /// rules.
    /// </summary>
    public bool PrivatGeschaeftswagen
    {
        get => _privatGeschaeftswagen;
        set
        {
            if (_privatGeschaeftswagen == value)
            {
                return;
            }

            _privatGeschaeftswagen = value;

            OnPropertyChanged(PrivatGeschaeftswagenPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Company-side counterpart of PrivatGeschaeftswagen; display state that does not mark the
    /// record dirty.
    /// </summary>
    public bool PrivatGeschaeftswagenUnternehmen
    {
        get => _privatGeschaeftswagenUnternehmen;
        set
        {
            if (_privatGeschaeftswagenUnternehmen == value)
            {
                return;
            }

            _privatGeschaeftswagenUnternehmen = value;

            OnPropertyChanged(PrivatGeschaeftswagenUnternehmenPropertyName);
        }
    }

    /// <summary>
    /// Canton text for the company car rule, held as a plain string.
    /// </summary>
    public string PrivatGeschaeftswagenKanton
    {
        get => _privatGeschaeftswagenKanton;
        set
        {
            if (_privatGeschaeftswagenKanton == value)
            {
                return;
            }

            _privatGeschaeftswagenKanton = value;

            OnPropertyChanged(PrivatGeschaeftswagenKantonPropertyName);
        }
    }

    /// <summary>
    /// Date for the company car rule held as a string; it is only stored and notified, never
    /// parsed.
    /// </summary>
    public string PrivatGeschaeftswagenDatum
    {
        get => _privatGeschaeftswagenDatum;
        set
        {
            if (_privatGeschaeftswagenDatum == value)
            {
                return;
            }

            _privatGeschaeftswagenDatum = value;

            OnPropertyChanged(PrivatGeschaeftswagenDatumPropertyName);
        }
    }

    /// <summary>
    /// Whether the company car area is shown; UI state only.
    /// </summary>
    public bool VisibilityPrivatGeschaeftswagen
    {
        get => _visibilityPrivatGeschaeftswagen;
        set
        {
            if (_visibilityPrivatGeschaeftswagen == value)
            {
                return;
            }

            _visibilityPrivatGeschaeftswagen = value;

            OnPropertyChanged(VisibilityPrivatGeschaeftswagenPropertyName);
        }
    }

    /// <summary>
    /// Whether the company car detail area is shown; UI state only.
    /// </summary>
    public bool VisibilityPrivatGeschaeftswagenDetail
    {
        get => _visibilityPrivatGeschaeftswagenDetail;
        set
        {
            if (_visibilityPrivatGeschaeftswagenDetail == value)
            {
                return;
            }

            _visibilityPrivatGeschaeftswagenDetail = value;

            OnPropertyChanged(VisibilityPrivatGeschaeftswagenDetailPropertyName);
        }
    }

    /// <summary>
    /// Employee-level flag for employee participation; a change sets MDataChanged. It has the same
    /// company, canton, date and visibility companions as the two groups above.
    /// </summary>
    public bool Mitarbeiterbeteiligung
    {
        get => _mitarbeiterbeteiligung;
        set
        {
            if (_mitarbeiterbeteiligung == value)
            {
                return;
            }

            _mitarbeiterbeteiligung = value;

            OnPropertyChanged(MitarbeiterbeteiligungPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Company-side counterpart of Mitarbeiterbeteiligung; it does not mark the record dirty.
    /// </summary>
    public bool MitarbeiterbeteiligungUnternehmen
    {
        get => _mitarbeiterbeteiligungUnternehmen;
        set
        {
            if (_mitarbeiterbeteiligungUnternehmen == value)
            {
                return;
            }

            _mitarbeiterbeteiligungUnternehmen = value;

            OnPropertyChanged(MitarbeiterbeteiligungUnternehmenPropertyName);
        }
    }

    /// <summary>
    /// Canton text for the employee participation rule.
    /// </summary>
    public string MitarbeiterbeteiligungKanton
    {
        get => _mitarbeiterbeteiligungKanton;
        set
        {
            if (_mitarbeiterbeteiligungKanton == value)
            {
                return;
            }

            _mitarbeiterbeteiligungKanton = value;

            OnPropertyChanged(MitarbeiterbeteiligungKantonPropertyName);
        }
    }

    /// <summary>
    /// Date of the employee participation rule held as a string.
    /// </summary>
    public string MitarbeiterbeteiligungDatum
    {
        get => _mitarbeiterbeteiligungDatum;
        set
        {
            if (_mitarbeiterbeteiligungDatum == value)
            {
                return;
            }

            _mitarbeiterbeteiligungDatum = value;

            OnPropertyChanged(MitarbeiterbeteiligungDatumPropertyName);
        }
    }

    /// <summary>
    /// Whether the employee participation area is shown; UI state only.
    /// </summary>
    public bool VisibilityMitarbeiterbeteiligung
    {
        get => _visibilityMitarbeiterbeteiligung;
        set
        {
            if (_visibilityMitarbeiterbeteiligung == value)
            {
                return;
            }

            _visibilityMitarbeiterbeteiligung = value;

            OnPropertyChanged(VisibilityMitarbeiterbeteiligungPropertyName);
        }
    }

    /// <summary>
    /// Whether the employee participation detail area is shown; UI state only.
    /// </summary>
    public bool VisibilityMitarbeiterbeteiligungDetail
    {
        get => _visibilityMitarbeiterbeteiligungDetail;
        set
        {
            if (_visibilityMitarbeiterbeteiligungDetail == value)
            {
                return;
            }

            _visibilityMitarbeiterbeteiligungDetail = value;

            OnPropertyChanged(VisibilityMitarbeiterbeteiligungDetailPropertyName);
        }
    }

    /// <summary>
    /// Checkbox value stored with the employee; a change sets MDataChanged.
    /// </summary>
    public bool PrivatanteilGeschaeftswagen
    {
        get => _privatanteilGeschaeftswagen;
        set
        {
            if (_privatanteilGeschaeftswagen == value)
            {
                return;
            }

            _privatanteilGeschaeftswagen = value;

            OnPropertyChanged(PrivatanteilGeschaeftswagenPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Checkbox value stored with the employee, handled the same way as
    /// PrivatanteilGeschaeftswagen.
    /// </summary>
    public bool BezahltPrivatanteilGeschaeftswagen
    {
        get => _bezahltPrivatanteilGeschaeftswagen;
        set
        {
            if (_bezahltPrivatanteilGeschaeftswagen == value)
            {
                return;
            }

            _bezahltPrivatanteilGeschaeftswagen = value;

            OnPropertyChanged(BezahltPrivatanteilGeschaeftswagenPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Whether the four sub-options under OhneSteuerbaresEinkommen are shown. It is driven by that
    /// setter.
    /// </summary>
    public bool VisibilityOhneSteuerbaresEinkommen
    {
        get => _visibilityOhneSteuerbaresEinkommen;
        set
        {
            if (_visibilityOhneSteuerbaresEinkommen == value)
            {
                return;
            }

            _visibilityOhneSteuerbaresEinkommen = value;

            OnPropertyChanged(VisibilityOhneSteuerbaresEinkommenPropertyName);
        }
    }

    /// <summary>
    /// Parent checkbox for four sub-options. Checking it only shows them; unchecking hides them and
    /// resets all four to false, so no hidden sub-option stays set.
    /// </summary>
    public bool OhneSteuerbaresEinkommen
    {
        get => _ohneSteuerbaresEinkommen;
        set
        {
            if (_ohneSteuerbaresEinkommen == value)
            {
                return;
            }

            _ohneSteuerbaresEinkommen = value;

            OnPropertyChanged(OhneSteuerbaresEinkommenPropertyName);

            MDataChanged = true;

            if (OhneSteuerbaresEinkommen)
            {
                VisibilityOhneSteuerbaresEinkommen = true;
            }
            else
            {
                // Hiding happens before the resets. Each reset that actually changes a value
                // raises OhneSteuerbaresEinkommenPropertyName again, so unchecking with three
                // sub-options set produces three extra notifications for this property.
                VisibilityOhneSteuerbaresEinkommen = false;

                AnwartschaftlicheRechte = false;
                Veraeusserungssperre = false;
                NichtBewertbareOptionen = false;
                GesperrteOptionen = false;
            }
        }
    }

    /// <summary>
    /// First sub-option of OhneSteuerbaresEinkommen. Like the other three, it marks the record
    /// dirty and also notifies the parent property.
    /// </summary>
    public bool AnwartschaftlicheRechte
    {
        get => _anwartschaftlicheRechte;
        set
        {
            if (_anwartschaftlicheRechte == value)
            {
                return;
            }

            _anwartschaftlicheRechte = value;

            OnPropertyChanged(AnwartschaftlicheRechtePropertyName);

            // Raising the parent's notification makes any binding on OhneSteuerbaresEinkommen read
            // it again when a child changes, even though the parent value itself has not changed.
            OnPropertyChanged(OhneSteuerbaresEinkommenPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Second sub-option of OhneSteuerbaresEinkommen; it also re-notifies the parent.
    /// </summary>
    public bool Veraeusserungssperre
    {
        get => _veraeusserungssperre;
        set
        {
            if (_veraeusserungssperre == value)
            {
                return;
            }

            _veraeusserungssperre = value;

            OnPropertyChanged(VeraeusserungssperrePropertyName);

            OnPropertyChanged(OhneSteuerbaresEinkommenPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Third sub-option of OhneSteuerbaresEinkommen; it also re-notifies the parent.
    /// </summary>
    public bool NichtBewertbareOptionen
    {
        get => _nichtBewertbareOptionen;
        set
        {
            if (_nichtBewertbareOptionen == value)
            {
                return;
            }

            _nichtBewertbareOptionen = value;

            OnPropertyChanged(NichtBewertbareOptionenPropertyName);

            OnPropertyChanged(OhneSteuerbaresEinkommenPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Fourth sub-option of OhneSteuerbaresEinkommen; it also re-notifies the parent.
    /// </summary>
    public bool GesperrteOptionen
    {
        get => _gesperrteOptionen;
        set
        {
            if (_gesperrteOptionen == value)
            {
                return;
            }

            _gesperrteOptionen = value;

            OnPropertyChanged(GesperrteOptionenPropertyName);

            OnPropertyChanged(OhneSteuerbaresEinkommenPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Whether the third-party company name field is shown; driven by BeteiligungDrittgesellschaft.
    /// </summary>
    public bool VisibilityBeteiligungDrittgesellschaft
    {
        get => _visibilityBeteiligungDrittgesellschaft;
        set
        {
            if (_visibilityBeteiligungDrittgesellschaft == value)
            {
                return;
            }

            _visibilityBeteiligungDrittgesellschaft = value;

            OnPropertyChanged(VisibilityBeteiligungDrittgesellschaftPropertyName);
        }
    }

    /// <summary>
    /// Flag for participation in a third-party company. Unchecking it clears the company name and
    /// hides the field, so a name cannot stay set behind a hidden field.
    /// </summary>
    public bool BeteiligungDrittgesellschaft
    {
        get => _beteiligungDrittgesellschaft;
        set
        {
            if (_beteiligungDrittgesellschaft == value)
            {
                return;
            }

            _beteiligungDrittgesellschaft = value;

            OnPropertyChanged(BeteiligungDrittgesellschaftPropertyName);

            MDataChanged = true;

            if (BeteiligungDrittgesellschaft)
            {
                VisibilityBeteiligungDrittgesellschaft = true;
            }
            else
            {
                // The name is cleared through its setter, so it raises its own notification only
                // when it was not already empty. A null name counts as a change here because null
                // and string.Empty are not equal.
                NameDrittgesellschaft = string.Empty;

                VisibilityBeteiligungDrittgesellschaft = false;
            }
        }
    }

    /// <summary>
    /// Name of the third-party company; any change, including the reset to string.Empty, marks the
    /// record dirty.
    /// </summary>
    public string NameDrittgesellschaft
    {
        get => _nameDrittgesellschaft;
        set
        {
            if (_nameDrittgesellschaft == value)
            {
                return;
            }

            _nameDrittgesellschaft = value;

            OnPropertyChanged(NameDrittgesellschaftPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Whether the child allowance amount field is shown; driven by
    /// KinderzulagenDirektAusgleichskasse.
    /// </summary>
    public bool VisibilityKinderzulagenDirektAusgleichskasse
    {
        get => _visibilityKinderzulagenDirektAusgleichskasse;
        set
        {
            if (_visibilityKinderzulagenDirektAusgleichskasse == value)
            {
                return;
            }

            _visibilityKinderzulagenDirektAusgleichskasse = value;

            OnPropertyChanged(VisibilityKinderzulagenDirektAusgleichskassePropertyName);
        }
    }

    /// <summary>
    /// Flag for child allowances paid directly by the compensation fund. Unchecking it resets the
    /// amount to zero and hides the amount field.
    /// </summary>
    public bool KinderzulagenDirektAusgleichskasse
    {
        get => _kinderzulagenDirektAusgleichskasse;
        set
        {
            if (_kinderzulagenDirektAusgleichskasse == value)
            {
                return;
            }

            _kinderzulagenDirektAusgleichskasse = value;

            OnPropertyChanged(KinderzulagenDirektAusgleichskassePropertyName);

            MDataChanged = true;

            // The amount is notified before any reset, so bindings read it again even when it
            // stays the same, for example when the box is checked and the amount is already 0.
            OnPropertyChanged(KinderzulageBetragPropertyName);

            if (KinderzulagenDirektAusgleichskasse)
            {
                VisibilityKinderzulagenDirektAusgleichskasse = true;
            }
            else
            {
                // Example: with an amount of 250 stored, unchecking sets it to 0 through the
                // setter, which notifies again. With 0 already stored, the decimal comparison
                // returns early and nothing more happens.
                KinderzulageBetrag = 0;
                VisibilityKinderzulagenDirektAusgleichskasse = false;
            }
        }
    }

    /// <summary>
    /// Child allowance amount. The decimal == ignores scale, so assigning 0.00 over a stored 0 is a
    /// no-op.
    /// </summary>
    public decimal KinderzulageBetrag
    {
        get => _kinderzulageBetrag;
        set
        {
            if (_kinderzulageBetrag == value)
            {
                return;
            }

            _kinderzulageBetrag = value;

            OnPropertyChanged(KinderzulageBetragPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Whether the moving costs amount field is shown; driven by UmzugskostenDurchArbeitgeber.
    /// </summary>
    public bool VisibilityUmzugskostenDurchArbeitgeber
    {
        get => _visibilityUmzugskostenDurchArbeitgeber;
        set
        {
            if (_visibilityUmzugskostenDurchArbeitgeber == value)
            {
                return;
            }

            _visibilityUmzugskostenDurchArbeitgeber = value;

            OnPropertyChanged(VisibilityUmzugskostenDurchArbeitgeberPropertyName);
        }
    }

    /// <summary>
    /// Flag for moving costs paid by the employer. It works exactly like
    /// KinderzulagenDirektAusgleichskasse: notify the amount, then show the field or reset the
    /// amount to zero and hide it.
    /// </summary>
    public bool UmzugskostenDurchArbeitgeber
    {
        get => _umzugskostenDurchArbeitgeber;
        set
        {
            if (_umzugskostenDurchArbeitgeber == value)
            {
                return;
            }

            _umzugskostenDurchArbeitgeber = value;

            OnPropertyChanged(UmzugskostenDurchArbeitgeberPropertyName);

            MDataChanged = true;

            OnPropertyChanged(UmzugskostenBetragPropertyName);

            if (UmzugskostenDurchArbeitgeber)
            {
                VisibilityUmzugskostenDurchArbeitgeber = true;
            }
            else
            {
                // The reset comes before hiding and goes through UmzugskostenBetrag, so a nonzero
                // amount such as 1200 becomes 0 with its own notification.
                UmzugskostenBetrag = 0;
                VisibilityUmzugskostenDurchArbeitgeber = false;
            }
        }
    }

    /// <summary>
    /// Moving costs amount; a real change sets MDataChanged.
    /// </summary>
    public decimal UmzugskostenBetrag
    {
        get => _umzugskostenBetrag;
        set
        {
            if (_umzugskostenBetrag == value)
            {
                return;
            }

            _umzugskostenBetrag = value;

            OnPropertyChanged(UmzugskostenBetragPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Free-text remarks stored with the employee; any text change marks the record dirty.
    /// </summary>
    public string Bemerkungen
    {
        get => _bemerkungen;
        set
        {
            if (_bemerkungen == value)
            {
                return;
            }

            _bemerkungen = value;

            OnPropertyChanged(BemerkungenPropertyName);

            MDataChanged = true;
        }
    }

    /// <summary>
    /// Tasks of the employee. Items added or removed in place are reported by the
    /// ObservableCollection itself, while this setter only reacts to a new collection and never
    /// sets MDataChanged.
    /// </summary>
    public ObservableCollection<AMAMOLOAufgabe> ListMitarbeiterAufgaben
    {
        get => _listMitarbeiterAufgaben;
        set
        {
            if (_listMitarbeiterAufgaben == value)
            {
                return;
            }

            _listMitarbeiterAufgaben = value;

            OnPropertyChanged(ListMitarbeiterAufgabenPropertyName);
        }
    }

    /// <summary>
    /// Task currently selected in the list. It is not a record edit, so it does not set
    /// MDataChanged.
    /// </summary>
    public AMAMOLOAufgabe AktuelleAufgabe
    {
        get => _aktuelleAufgabe;
        set
        {
            if (_aktuelleAufgabe == value)
            {
                return;
            }

            _aktuelleAufgabe = value;

            OnPropertyChanged(AktuelleAufgabePropertyName);

            // The four task commands are asked to re-check whether they can run, so their buttons
            // enable or disable as soon as the selection changes, including when it becomes null.
            AufgabeDeleteCommand.NotifyCanExecuteChanged();
            AufgabeEditCommand.NotifyCanExecuteChanged();
            AufgabeKopierenCommand.NotifyCanExecuteChanged();
            AufgabeErledigtCommand.NotifyCanExecuteChanged();
        }
    }

    /// <summary>
    /// Element the help popup is placed against; a reference compare decides whether the view is
    /// notified.
    /// </summary>
    public UIElement HelpPlacementTarget
    {
        get => _helpPlacementTarget;
        set
        {
            if (_helpPlacementTarget == value)
            {
                return;
            }

            _helpPlacementTarget = value;

            OnPropertyChanged(HelpPlacementTargetPropertyName);
        }
    }

    /// <summary>
    /// Whether the help popup is open; UI state only.
    /// </summary>
    public bool HelpIsOpen
    {
        get => _helpIsOpen;
        set
        {
            if (_helpIsOpen == value)
            {
                return;
            }

            _helpIsOpen = value;

            OnPropertyChanged(HelpIsOpenPropertyName);
        }
    }

    /// <summary>
    /// Help popup content typed as object, so == compares references: assigning an equal but
    /// separately boxed value still raises the notification.
    /// </summary>
    public object HelpContent
    {
        get => _helpContent;
        set
        {
            if (_helpContent == value)
            {
                return;
            }

            _helpContent = value;

            OnPropertyChanged(HelpContentPropertyName);
        }
    }

    /// <summary>
    /// Style applied to the help popup.
    /// </summary>
    public Style HelpStyle
    {
        get => _helpStyle;
        set
        {
            if (_helpStyle == value)
            {
                return;
            }

            _helpStyle = value;

            OnPropertyChanged(HelpStylePropertyName);
        }
    }

    /// <summary>
    /// Help text shown in the popup.
    /// </summary>
    public string HelpText
    {
        get => _helpText;
        set
        {
            if (_helpText == value)
            {
                return;
            }

            _helpText = value;

            OnPropertyChanged(HelpTextPropertyName);
        }
    }

    /// <summary>
    /// Combined validity flag for this view model. It only stores and notifies; whatever computes
    /// it is not in this setter.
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
    /// Text bound as the null or empty entry of the view; a string compare decides whether it
    /// changed.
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

    /// <summary>
    /// Department list. As with the task list, in-place changes are reported by the collection
    /// itself, and replacing it never marks the record dirty.
    /// </summary>
    public ObservableCollection<AMAMOLOAbteilung> ListAbteilung
    {
        get => _listAbteilung;
        set
        {
            if (_listAbteilung == value)
            {
                return;
            }

            _listAbteilung = value;

            OnPropertyChanged(ListAbteilungPropertyName);
        }
    }

    #endregion
}

/*
 * Presents the UVG/ZKTG fixed wage sum of an employee's insurance record for a WPF view, exposing
 * it both as a yearly and as a monthly value backed by fields on
 * `VersicherungDetail.MitarbeiterVersicherung`. Editing either one stores it, notifies the view,
 * broadcasts `OnChangedLOMitarbeiterVersicherungUVGZKTGMessage` and recomputes the counterpart
 * through `AOUTools`, then raises the counterpart's change so both fields stay in step. Both
 * values are required: validation through `IDataErrorInfo` reports a missing yearly or monthly sum
 * and keeps `AllPropertiesValid` current.
 */
using System.Collections.Generic;
using System.ComponentModel;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;

namespace GalneLor.Lohn;

public class WIMitarbeiterDetailVersicherungUVGZKTGViewModel : ObservableRecipient, IDataErrorInfo
{
    /// <summary>
    /// Reentrancy guards: each setter raises its own flag while it runs and recomputes the
    /// counterpart only if the other flag is not raised, so a yearly-triggered update cannot
    /// recompute the yearly value back from the month.
    /// </summary>
    public bool MDataChangedJahresWert { get; set; }
    public bool MDataChangedMonatsWert { get; set; }

    #region CONSTRUCTOR

    /// <summary>
    /// Validation state starts empty and both guards start lowered, so the first edit of either
    /// value recomputes the other.
    /// </summary>
    public WIMitarbeiterDetailVersicherungUVGZKTGViewModel()
    { 
        ValidProperties = new Dictionary<string, bool>();
        InitValidateDictonary();
        MDataChangedJahresWert = false;
        MDataChangedMonatsWert = false;
    }

    #endregion // CONSTRUCTOR

    #region VIEWMODEL PROPERTIES

    public const string HeaderTextPropertyName = "HeaderText";

    private string _headerText = string.Empty;
    public string HeaderText
    {
        get { return _headerText; }
        set { if (_headerText == value) { return; } _headerText = value; OnPropertyChanged(HeaderTextPropertyName); }
    }

    public const string FixeLohnsummePJPropertyName = "FixeLohnsummePJ";
    /// <summary>
    /// Requires `VersicherungDetail` and its `MitarbeiterVersicherung` to be set; the
    /// null-forgiving accesses throw otherwise.
    /// </summary>
    public decimal? FixeLohnsummePJ
    {
        get { return VersicherungDetail!.MitarbeiterVersicherung!.AMAMVFixeLohnsummePJ; }
        set 
        {
            if (VersicherungDetail!.MitarbeiterVersicherung!.AMAMVFixeLohnsummePJ == value) { return; }
            VersicherungDetail!.MitarbeiterVersicherung!.AMAMVFixeLohnsummePJ = value; 
            OnPropertyChanged(FixeLohnsummePJPropertyName);
            WeakReferenceMessenger.Default.Send(new OnChangedLOMitarbeiterVersicherungUVGZKTGMessage());
            MDataChangedJahresWert = true;
            if (MDataChangedMonatsWert == false)
            {   // DATEN WURDEN VOM ANWENDER IN DER GUI GEÄNDERT !!!
                // The monthly field is written directly on the model, not through the
                // `FixeLohnsummePM` setter, so no second message or reverse recalculation is
                // triggered from here.
                VersicherungDetail!.MitarbeiterVersicherung!.FixeLohnsummePM = AOUTools.CalcMonatsBeitrag(VersicherungDetail!.MitarbeiterVersicherung!.AMAMVFixeLohnsummePJ, true);
            }
            // Lowered again before the counterpart notification, so the guard is raised only for
            // the duration of this setter.
            MDataChangedJahresWert = false;
            // Tells the view the monthly value changed, since it was updated behind its own
            // property.
            OnPropertyChanged(FixeLohnsummePMPropertyName);
        }
    }

    public const string FixeLohnsummePMPropertyName = "FixeLohnsummePM";
    public decimal? FixeLohnsummePM
    {
        get { return VersicherungDetail!.MitarbeiterVersicherung!.FixeLohnsummePM; }
        set 
        {
            if (VersicherungDetail!.MitarbeiterVersicherung!.FixeLohnsummePM == value) { return; }
            VersicherungDetail!.MitarbeiterVersicherung!.FixeLohnsummePM = value; 
            OnPropertyChanged(FixeLohnsummePMPropertyName);
            WeakReferenceMessenger.Default.Send(new OnChangedLOMitarbeiterVersicherungUVGZKTGMessage());
            MDataChangedMonatsWert = true;
            if (MDataChangedJahresWert == false)
            {   // DATEN WURDEN VOM ANWENDER IN DER GUI GEÄNDERT !!!
                // Reverse direction: the yearly sum is derived from the monthly one through
                // `AOUTools.CalcJahresBeitrag` and written directly to the model field.
                VersicherungDetail!.MitarbeiterVersicherung!.AMAMVFixeLohnsummePJ = AOUTools.CalcJahresBeitrag(VersicherungDetail!.MitarbeiterVersicherung!.FixeLohnsummePM);
            }
            MDataChangedMonatsWert = false;
            // Refreshes the yearly field and also makes a validating binding re-check it.
            OnPropertyChanged(FixeLohnsummePJPropertyName);
        }
    }

    public const string VersicherungDetailPropertyName = "VersicherungDetail";

    /// <summary>
    /// Setting this raises only its own notification; the wage-sum properties do not announce a
    /// change when the model is swapped.
    /// </summary>
    private AMAMOLOVersicherungDetail _versicherungDetail;
    public AMAMOLOVersicherungDetail VersicherungDetail
    {
        get => _versicherungDetail;
        set
        {
            if (_versicherungDetail == value) { return; }
            _versicherungDetail = value;
            OnPropertyChanged(VersicherungDetailPropertyName);
        }
    }

    public const string AllPropertiesValidPropertyName = "AllPropertiesValid";

    private bool _allPropertiesValid;
    public bool AllPropertiesValid
    {
        get { return _allPropertiesValid; }
        set { if (_allPropertiesValid == value) { return; } _allPropertiesValid = value; OnPropertyChanged(AllPropertiesValidPropertyName); }
    }

    public const string NullTextPropertyName = "NullText";

    private string _nullText = Resources.Resources.AOResource.TXT_Pflichtfeld;
    public string NullText
    {
        get { return _nullText; }
        set { if (_nullText == value) { return; } _nullText = value; OnPropertyChanged(NullTextPropertyName); }
    }

    #endregion // VIEWMODEL PROPERTIES

    #region VIEWMODEL VALIDATION

    /// <summary>
    /// Holds the last validation outcome per queried property name; `AllPropertiesValid` is true
    /// only while no entry is false, including when it is empty.
    /// </summary>
    Dictionary<string, bool> ValidProperties;

    private void InitValidateDictonary()
    {
        ValidProperties.Clear();
    }

    private void ValidateProperties()
    {
        foreach (var validValue in ValidProperties.Values)
        {
            if (validValue == false)
            {
                AllPropertiesValid = false;
                return;
            }
        }
        AllPropertiesValid = true;
    }

    /// <summary>
    /// Both sums are mandatory: a null value returns the required-value text. Any other value, or
    /// an unassigned model, passes.
    /// </summary>
    public string ValidationDetail(string name)
    {
        string retMessage = null;
        if (name == FixeLohnsummePJPropertyName) 
        {
            if (VersicherungDetail is not null
                && VersicherungDetail.MitarbeiterVersicherung is not null)
            {
                if (VersicherungDetail.MitarbeiterVersicherung.AMAMVFixeLohnsummePJ == null)
                {
                    return Resources.Resources.AOResource.VAL_Wert_Muss;
                };
            }
        }
        if (name == FixeLohnsummePMPropertyName)
        {
            if (VersicherungDetail is not null
                && VersicherungDetail.MitarbeiterVersicherung is not null)
            {
                if (VersicherungDetail.MitarbeiterVersicherung.FixeLohnsummePM == null)
                {
                    return Resources.Resources.AOResource.VAL_Wert_Muss;
                };
            }
        }
        return retMessage;
    }

    #endregion // VIEWMODEL VALIDATION

    #region IDataErrorInfo_MITGLIEDER
    public string Error => default!;

    /// <summary>
    /// Each binding query both returns the message and updates `ValidProperties` and
    /// `AllPropertiesValid`, so the aggregate reflects only the properties the view has validated
    /// so far.
    /// </summary>
    public string this[string name]
    {
        get
        {
            string returnResult = null;
            returnResult = ValidationDetail(name);
            ValidProperties[name] = string.IsNullOrEmpty(returnResult) ? true : false;
            ValidateProperties();
            return returnResult;
        }
    }

    #endregion // IDataErrorInfo_MITGLIEDER
}

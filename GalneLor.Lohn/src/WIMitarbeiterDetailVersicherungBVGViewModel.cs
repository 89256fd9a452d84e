/*
 * Presents an employee's BVG insurance settings for a WPF view and writes every edit straight into
 * the shared `VersicherungDetail.MitarbeiterVersicherung` model object. Each value setter updates
 * the model, raises its own change notification and broadcasts an
 * `OnChangedLOMitarbeiterVersicherungBVGMessage` through the default weak-reference messenger so
 * other recipients learn of the change. Validation runs through `IDataErrorInfo`: the binding
 * engine queries the indexer per property, which calls `ValidationDetail`, records the outcome in
 * `ValidProperties` and recomputes `AllPropertiesValid`. `VersicherungDetail` must be assigned
 * before any model-backed property is bound.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;

namespace GalneLor.Lohn;

public class WIMitarbeiterDetailVersicherungBVGViewModel : ObservableRecipient, IDataErrorInfo
{
    #region CONSTRUCTOR

    /// <summary>
    /// `ValidProperties` starts empty, so `AllPropertiesValid` keeps its default false until the
    /// view queries the first property through the indexer.
    /// </summary>
    public WIMitarbeiterDetailVersicherungBVGViewModel()
    { 
        ValidProperties = new Dictionary<string, bool>();
        InitValidateDictonary();
    }

    #endregion // CONSTRUCTOR

    #region VIEWMODEL PROPERTIES

    public const string VisibilityBereichFixerBetragPropertyName = "VisibilityBereichFixerBetrag";

    /// <summary>
    /// Starts Hidden; the view shows the fixed-amount area only after something sets this to
    /// Visible.
    /// </summary>
    private Visibility _visibilityBereichFixerBetrag = Visibility.Hidden;
    public Visibility VisibilityBereichFixerBetrag
    {
        get { return _visibilityBereichFixerBetrag; }
        set { if (_visibilityBereichFixerBetrag == value) { return; } _visibilityBereichFixerBetrag = value; OnPropertyChanged(VisibilityBereichFixerBetragPropertyName); }
    }

    public const string VisibilityBereichBerechneterBetragPropertyName = "VisibilityBereichBerechneterBetrag";

    private Visibility _visibilityBereichBerechneterBetrag = Visibility.Hidden;
    public Visibility VisibilityBereichBerechneterBetrag
    {
        get { return _visibilityBereichBerechneterBetrag; }
        set { if (_visibilityBereichBerechneterBetrag == value) { return; } _visibilityBereichBerechneterBetrag = value; OnPropertyChanged(VisibilityBereichBerechneterBetragPropertyName); }
    }

    public const string HeaderTextPropertyName = "HeaderText";

    private string _headerText = string.Empty;
    public string HeaderText
    {
        get { return _headerText; }
        set { if (_headerText == value) { return; } _headerText = value; OnPropertyChanged(HeaderTextPropertyName); }
    }

    public const string BVGFixerBeitragANPropertyName = "BVGFixerBeitragAN";
    /// <summary>
    /// Pass-through to the model with no backing field: the null-forgiving accesses throw if
    /// `VersicherungDetail` or its `MitarbeiterVersicherung` is still null, so the model must be
    /// set before the view binds.
    /// </summary>
    public decimal? BVGFixerBeitragAN
    {
        get { return VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGFixerBetragAN; }
        set 
        {
            // Returning on an equal value avoids a redundant notification and a redundant
            // messenger broadcast when the binding writes back an unchanged value.
            if (VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGFixerBetragAN == value) { return; }
            VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGFixerBetragAN = value; 
            OnPropertyChanged(BVGFixerBeitragANPropertyName);
            // Sent after the model field is updated, so a recipient that reads the model on
            // receipt already sees the new amount.
            WeakReferenceMessenger.Default.Send(new OnChangedLOMitarbeiterVersicherungBVGMessage());
        }
    }

    public const string BVGFixerBeitragAGPropertyName = "BVGFixerBeitragAG";
    public decimal? BVGFixerBeitragAG
    {
        get { return VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGFixerBetragAG; }
        set 
        {
            if (VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGFixerBetragAG == value) { return; }
            VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGFixerBetragAG = value; 
            OnPropertyChanged(BVGFixerBeitragAGPropertyName);
            WeakReferenceMessenger.Default.Send(new OnChangedLOMitarbeiterVersicherungBVGMessage());
        }
    }

    public const string BVGFixerBeitragDrittePropertyName = "BVGFixerBeitragDritte";
    public decimal? BVGFixerBeitragDritte
    {
        get { return VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGFixerBetragDritte; }
        set 
        {
            if (VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGFixerBetragDritte == value) { return; }
            VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGFixerBetragDritte = value; 
            OnPropertyChanged(BVGFixerBeitragDrittePropertyName);
            WeakReferenceMessenger.Default.Send(new OnChangedLOMitarbeiterVersicherungBVGMessage());
        }
    }

    public const string VisibilityFixerBeitragANPropertyName = "VisibilityFixerBeitragAN";

    private Visibility _visibilityFixerBeitragAN = Visibility.Hidden;
    public Visibility VisibilityFixerBeitragAN
    {
        get { return _visibilityFixerBeitragAN; }
        set { if (_visibilityFixerBeitragAN == value) { return; } _visibilityFixerBeitragAN = value; OnPropertyChanged(VisibilityFixerBeitragANPropertyName); }
    }

    public const string VisibilityFixerBeitragAGPropertyName = "VisibilityFixerBeitragAG";

    private Visibility _visibilityFixerBeitragAG = Visibility.Hidden;
    public Visibility VisibilityFixerBeitragAG
    {
        get { return _visibilityFixerBeitragAG; }
        set { if (_visibilityFixerBeitragAG == value) { return; } _visibilityFixerBeitragAG = value; OnPropertyChanged(VisibilityFixerBeitragAGPropertyName); }
    }

    public const string BVGAusnahmeGrenzwertePropertyName = "BVGAusnahmeGrenzwerte";
    /// <summary>
    /// Tri-state flag whose setter also drives `VisibilityBVGGrenzbetraege`, so the limit fields
    /// appear only while the exception is switched on.
    /// </summary>
    public bool? BVGAusnahmeGrenzwerte
    {
        get { return VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGAusnahmeGrenzwerte; }
        set 
        {
            if (VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGAusnahmeGrenzwerte == value) { return; }
            VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGAusnahmeGrenzwerte = value; 
            OnPropertyChanged(BVGAusnahmeGrenzwertePropertyName);
            WeakReferenceMessenger.Default.Send(new OnChangedLOMitarbeiterVersicherungBVGMessage());
            // Resetting to Hidden first means both false and null hide the limit fields; only an
            // explicit true makes them Visible.
            VisibilityBVGGrenzbetraege = Visibility.Hidden;
            if (VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGAusnahmeGrenzwerte == true)
            {
                VisibilityBVGGrenzbetraege = Visibility.Visible;
            }
        }
    }

    public const string VisibilityBVGGrenzbetraegePropertyName = "VisibilityBVGGrenzbetraege";

    private Visibility _visibilityBVGGrenzbetraege = Visibility.Hidden;
    public Visibility VisibilityBVGGrenzbetraege
    {
        get { return _visibilityBVGGrenzbetraege; }
        set { if (_visibilityBVGGrenzbetraege == value) { return; } _visibilityBVGGrenzbetraege = value; OnPropertyChanged(VisibilityBVGGrenzbetraegePropertyName); }
    }

    public const string BVGEintrittsschwellePJPropertyName = "BVGEintrittsschwellePJ";
    public decimal? BVGEintrittsschwellePJ
    {
        get { return VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGEintrittsschwellePJ; }
        set 
        {
            if (VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGEintrittsschwellePJ == value) { return; }
            VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGEintrittsschwellePJ = value; 
            OnPropertyChanged(BVGEintrittsschwellePJPropertyName);
            WeakReferenceMessenger.Default.Send(new OnChangedLOMitarbeiterVersicherungBVGMessage());
        }
    }

    public const string BVGKoordinationsabzugPJPropertyName = "BVGKoordinationsabzugPJ";
    public decimal? BVGKoordinationsabzugPJ
    {
        get { return VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGKoordinationsabzugPJ; }
        set 
        {
            if (VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGKoordinationsabzugPJ == value) { return; }
            VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGKoordinationsabzugPJ = value; 
            OnPropertyChanged(BVGKoordinationsabzugPJPropertyName);
            WeakReferenceMessenger.Default.Send(new OnChangedLOMitarbeiterVersicherungBVGMessage());
        }
    }

    public const string BVGMinVersicherterLohnPJPropertyName = "BVGMinVersicherterLohnPJ";
    /// <summary>
    /// Minimum and maximum are validated against each other, so a change to either one must also
    /// re-validate the other.
    /// </summary>
    public decimal? BVGMinVersicherterLohnPJ
    {
        get { return VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGMinVersicherterLohnPJ; }
        set 
        {
            if (VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGMinVersicherterLohnPJ == value) { return; }
            VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGMinVersicherterLohnPJ = value; 
            OnPropertyChanged(BVGMinVersicherterLohnPJPropertyName);
            // Raising the maximum's notification makes a `ValidatesOnDataErrors` binding re-query
            // the indexer for the maximum, so its cross-check error appears or clears without the
            // user touching that field.
            OnPropertyChanged(BVGMaxLohnPJPropertyName);
            WeakReferenceMessenger.Default.Send(new OnChangedLOMitarbeiterVersicherungBVGMessage());
        }
    }

    public const string BVGMaxLohnPJPropertyName = "BVGMaxLohnPJ";
    public decimal? BVGMaxLohnPJ
    {
        get { return VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGMaxLohnPJ; }
        set 
        {
            if (VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGMaxLohnPJ == value) { return; }
            VersicherungDetail!.MitarbeiterVersicherung!.AMAMVBVGMaxLohnPJ = value; 
            OnPropertyChanged(BVGMaxLohnPJPropertyName);
            // Mirrors the minimum's setter so the minimum's error state also refreshes when only
            // the maximum is edited.
            OnPropertyChanged(BVGMinVersicherterLohnPJPropertyName);
            WeakReferenceMessenger.Default.Send(new OnChangedLOMitarbeiterVersicherungBVGMessage());
        }
    }

    public const string VersicherungDetailPropertyName = "VersicherungDetail";

    /// <summary>
    /// Replacing the model raises only this property's notification; the pass-through properties
    /// such as `BVGMaxLohnPJ` do not announce a change on their own.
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

    /// <summary>
    /// Aggregate of every entry in `ValidProperties`, recomputed each time the indexer validates a
    /// property.
    /// </summary>
    private bool _allPropertiesValid;
    public bool AllPropertiesValid
    {
        get { return _allPropertiesValid; }
        set { if (_allPropertiesValid == value) { return; } _allPropertiesValid = value; OnPropertyChanged(AllPropertiesValidPropertyName); }
    }

    public const string NullTextPropertyName = "NullText";

    /// <summary>
    /// Initialised from the resource text for a required field.
    /// </summary>
    private string _nullText = Resources.Resources.AOResource.TXT_Pflichtfeld;
    public string NullText
    {
        get { return _nullText; }
        set { if (_nullText == value) { return; } _nullText = value; OnPropertyChanged(NullTextPropertyName); }
    }

    #endregion // VIEWMODEL PROPERTIES

    #region VIEWMODEL VALIDATION

    /// <summary>
    /// Maps a property name to the outcome of its last validation. An entry exists only once the
    /// view has queried that name, and a later query overwrites it.
    /// </summary>
    Dictionary<string, bool> ValidProperties;

    private void InitValidateDictonary()
    {
        ValidProperties.Clear();
    }

    /// <summary>
    /// Sets `AllPropertiesValid` to false on the first failed entry and to true otherwise, which
    /// includes an empty dictionary.
    /// </summary>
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
    /// Returns the first applicable error text for the named property, or null when it passes.
    /// Names without rules, and a missing model, always yield null.
    /// </summary>
    public string ValidationDetail(string name)
    {
        string retMessage = null;
        if (name == BVGMaxLohnPJPropertyName) 
        {
            if (VersicherungDetail is not null
                && VersicherungDetail.MitarbeiterVersicherung is not null)
            {
                // A maximum of exactly 0 fails with the "must be greater than zero" text before
                // the range check runs. A null maximum does not equal 0, so it is allowed.
                if (VersicherungDetail.MitarbeiterVersicherung.AMAMVBVGMaxLohnPJ == 0)
                {
                    return Resources.Resources.AOResource.VAL_Wenn_Wert_Dann_Groesser_Null;
                };
            }
        }
        // Both properties share the range rule, so an invalid pair marks both fields. Example: max
        // 50000 with min 60000 gives 50000 <= 60000, so each returns the max-greater-than-min
        // text.
        if (name == BVGMaxLohnPJPropertyName || name == BVGMinVersicherterLohnPJPropertyName)
        {
            if (VersicherungDetail is not null
                && VersicherungDetail.MitarbeiterVersicherung is not null)
            {
                // Lifted comparison on nullable decimals: if either value is null the result is
                // false, so a pair with a missing value passes this rule.
                if (VersicherungDetail.MitarbeiterVersicherung.AMAMVBVGMaxLohnPJ <= VersicherungDetail.MitarbeiterVersicherung.AMAMVBVGMinVersicherterLohnPJ)
                {
                    return Resources.Resources.AOResource.VAL_BVG_MaxLohn_Groesser_MinVersicherterLohn;
                };
            }
        }
        return retMessage;
    }

    #endregion // VIEWMODEL VALIDATION

    #region IDataErrorInfo_MITGLIEDER
    /// <summary>
    /// Always null, so this view model reports no object-level error, only per-property ones.
    /// </summary>
    public string Error => default!;

    /// <summary>
    /// Called by the binding engine for each validated property. Besides returning the message, it
    /// updates `ValidProperties` and the aggregate `AllPropertiesValid` as a side effect of the
    /// read.
    /// </summary>
    public string this[string name]
    {
        get
        {
            string returnResult = null;
            returnResult = ValidationDetail(name);
            // An empty or null message counts as valid, and this overwrites the previous result
            // for the same name.
            ValidProperties[name] = string.IsNullOrEmpty(returnResult) ? true : false;
            ValidateProperties();
            return returnResult;
        }
    }

    #endregion // IDataErrorInfo_MITGLIEDER
}

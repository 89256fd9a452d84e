/*
 * Top-level payout node that adds a payout date, an integer status and a child collection of
 * AuszahlungLevel2 nodes to the base's notifying properties.
 */
using System;
using System.Collections.ObjectModel;

namespace GalneLor.Lohn;

public class AuszahlungLevel1 : AuszahlungBase
{
    /// <summary>
    /// Property Auszahlungsdatum
    /// </summary>
    public const string AuszahlungsdatumPropertyName = "Auszahlungsdatum";
    /// <summary>
    /// Null means no date. The lifted == treats two nulls as equal and compares set dates by ticks
    /// alone, ignoring DateTime.Kind.
    /// </summary>
    private DateTime? _auszahlungsdatum;
    public DateTime? Auszahlungsdatum
    {
        get => _auszahlungsdatum;
        set
        {
            if (_auszahlungsdatum == value)
            {
                return;
            }

            _auszahlungsdatum = value;
            OnPropertyChanged(AuszahlungsdatumPropertyName);
        }
    }

    public const string StatusPropertyName = "Status";
    private int _status;
    public int Status
    {
        get => _status;
        set
        {
            if (_status == value)
            {
                return;
            }

            _status = value;
            OnPropertyChanged(StatusPropertyName);
        }
    }

    public const string ListLevel2PropertyName = "ListLevel2";
    /// <summary>
    /// Starts as an empty collection, so it is non-null until replaced.
    /// </summary>
    private ObservableCollection<AuszahlungLevel2> _listLevel2 = new ObservableCollection<AuszahlungLevel2>();

    public ObservableCollection<AuszahlungLevel2> ListLevel2
    {
        get { return _listLevel2; }
        set
        {
            // Compares references, so only assigning a different collection raises ListLevel2.
            // Adding or removing items raises the collection's own CollectionChanged instead.
            if (_listLevel2 == value)
            {
                return;
            }
            _listLevel2 = value;
            OnPropertyChanged(ListLevel2PropertyName);
        }
    }
}

/*
 * Adds four public boolean flags to the view model; each is an auto-property that starts false and
 * can be set by any caller.
 */
using System.Windows;
using GalneLor.Datenbank;
using GalneLor.Lohn.Daten;
using GalneLor.Report;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.DependencyInjection;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace GalneLor.Lohn;

public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, System.ComponentModel.IDataErrorInfo
{
    /// <summary>
    /// These setters raise no property-change notification, so bound views see no updates.
    /// </summary>
    public bool MDataChangedBeschaeftigungsgrad { get; set; } = false;
    public bool MDataChangedIndivArbeitsZeitProWoche { get; set; } = false;
    public bool MDataChangedIndivLektionenProWoche { get; set; } = false;
    public bool MDataEditModus { get; set; } = false;
}

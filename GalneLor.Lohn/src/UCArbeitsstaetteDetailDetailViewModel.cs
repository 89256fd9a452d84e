/*
 * Edits the weekly hours and weekly lessons of one working time of a place of work. The owner sets
 * StartArbeitsstaetteID and StartArbeitsstaetteDetail, and the save command becomes available once
 * either value is above zero. Saving writes the row to the database only when the place of work
 * already has an ID. In every case the row is then handed back through
 * SetOrAddInListUCArbeitsstaetteDetailDetailViewModelMessage and the window is closed.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using System;
using System.ComponentModel;
using System.Diagnostics;

namespace GalneLor.Lohn;

/// <summary>
/// Editor of one working time of a place of work (weekly hours and lessons,
/// AMAMOLOMandantArbeitsstaetteDetail; WIArbeitsstaetteDetailDetailView). StartArbeitsstaetteDetail
/// null means a new one. A row of a stored place of work (StartArbeitsstaetteID above 0) is written
/// here; either way the row goes back to the place of work through
/// SetOrAddInListUCArbeitsstaetteDetailDetailViewModelMessage and the dialog closes.
/// </summary>
public class UCArbeitsstaetteDetailDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    public UCArbeitsstaetteDetailDetailViewModel()
    {
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    public RelayCommand SpeichernCommand { get; }
    public RelayCommand AbbruchCommand { get; }

    public int StartArbeitsstaetteID { get; set; }

    private AMAMOLOMandantArbeitsstaetteDetail _startArbeitsstaetteDetail;
    public AMAMOLOMandantArbeitsstaetteDetail StartArbeitsstaetteDetail
    {
        get => _startArbeitsstaetteDetail;
        set
        {
            _startArbeitsstaetteDetail = value;
            // A null start leaves both fields empty; unlike the other editors, loading sets no
            // change flag.
            ArbeitsZeitProWoche = value?.AMAADArbeitsZeitProWoche;
            LektionenProWoche = value?.AMAADLektionenProWoche;
        }
    }

    private decimal? _arbeitsZeitProWoche;
    public decimal? ArbeitsZeitProWoche { get => _arbeitsZeitProWoche; set { if (SetProperty(ref _arbeitsZeitProWoche, value)) SpeichernCommand.NotifyCanExecuteChanged(); } }

    private decimal? _lektionenProWoche;
    public decimal? LektionenProWoche { get => _lektionenProWoche; set { if (SetProperty(ref _lektionenProWoche, value)) SpeichernCommand.NotifyCanExecuteChanged(); } }

    public bool SpeichernCanExecute()
    {
        // Only one key is checked here because the indexer treats both fields with the same rule.
        return string.IsNullOrEmpty(this[nameof(ArbeitsZeitProWoche)]);
    }

    public void SpeichernExecute()
    {
        if (!SpeichernCanExecute())
            return;
        try
        {
            bool lNeu = StartArbeitsstaetteDetail == null;
            // A new row takes the place's ID; when that ID is 0 (an unsaved place), the row stays
            // unstored with detail ID 0 until the place of work itself is saved.
            AMAMOLOMandantArbeitsstaetteDetail d = StartArbeitsstaetteDetail ?? new AMAMOLOMandantArbeitsstaetteDetail { AMAASArbeitsstaetteID = StartArbeitsstaetteID };
            d.AMAADArbeitsZeitProWoche = ArbeitsZeitProWoche;
            d.AMAADLektionenProWoche = LektionenProWoche;
            // When the place of work is not yet stored, the row is only sent back; the place's own
            // save inserts it later.
            if (d.AMAASArbeitsstaetteID > 0)
            {
                using AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString);
                AMADBLOMandantArbeitsstaetteDetail.InsertOderUpdate(context, d, lNeu);
                context.SaveChanges();
            }
            // Add appends the row to the owner's list and Update replaces the owner's current row.
            WeakReferenceMessenger.Default.Send(new SetOrAddInListUCArbeitsstaetteDetailDetailViewModelMessage(d, lNeu ? MessageEnumListAction.Add : MessageEnumListAction.Update, true));
            AbbruchExecute();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
    }

    private void AbbruchExecute()
    {
        WeakReferenceMessenger.Default.Send(new CloseWIArbeitsstaetteDetailDetailViewMessage(MessageEnumCloseAction.Close));
    }

    public string Error => null;

    /// <summary>
    /// A working time needs weekly hours or weekly lessons.
    /// </summary>
    public string this[string name]
    {
        get
        {
            // A null value compares as not above zero. For example, 40 hours with no lessons is
            // valid, and 0 hours with no lessons returns the message.
            if ((name == nameof(ArbeitsZeitProWoche) || name == nameof(LektionenProWoche)) && !(ArbeitsZeitProWoche > 0) && !(LektionenProWoche > 0))
                return AOResource.VAL_Arbeitszeit_Stunden_UndOder_Lektionen_Muss;
            return null;
        }
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        OnDeactivated();
    }
}

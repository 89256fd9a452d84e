/*
 * Edits a single advance record for the employee dialog. Setting StartMitarbeiterVorschuss loads
 * the four edit fields through SetMitarbeiterVorschuss, and every real change to a field raises
 * MDataChanged, which makes the save command re-check whether it can run. Saving also needs date
 * and amount to pass the IDataErrorInfo indexer. Saving copies the fields into the advance record
 * (or a fresh one) and writes it to the database unless the employee itself is new, then sends the
 * list message followed by a close request. Cancel sends only the close request.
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
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace GalneLor.Lohn;

/// <summary>
/// Editor of one advance or repayment of an employee (kind, date, amount, payout account). A new
/// advance starts as recorded and not yet paid out. The advance of an employee that is not saved
/// yet (StartMitarbeiterNeuModus) is only handed to the employee dialog, which saves it with the
/// employee; otherwise it is written here. The employee dialog is told through
/// SetOrAddInListVorschussWIMitarbeiterDetailViewModelMessage, then the dialog closes.
/// </summary>
public class UCMitarbeiterVorschussDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    public UCMitarbeiterVorschussDetailViewModel()
    {
        // Save is enabled only while SpeichernCanExecute holds; the command is re-queried each
        // time MDataChanged flips.
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    public RelayCommand SpeichernCommand { get; }
    public RelayCommand AbbruchCommand { get; }

    public AMAMOLOMitarbeiter StartMitarbeiter { get; set; }
    public List<AMAMOLOMitarbeiterAuszahlung> StartListMitarbeiterAuszahlung { get; set; }
    public List<AALStrukMitarbeiterVorschuss> StartListMitarbeiterVorschuss { get; set; }
    public bool StartMitarbeiterNeuModus { get; set; }
    public bool StartMitarbeiterVorschussNeuModus { get; set; }
    public bool StartKopierModus { get; set; }

    private AALStrukMitarbeiterVorschuss _startMitarbeiterVorschuss;
    /// <summary>
    /// Assigning this property, not the backing field, is what loads the editor; null loads an
    /// empty advance of type Vorschuss.
    /// </summary>
    public AALStrukMitarbeiterVorschuss StartMitarbeiterVorschuss
    {
        get => _startMitarbeiterVorschuss;
        set
        {
            _startMitarbeiterVorschuss = value;
            SetMitarbeiterVorschuss(value?.MitarbeiterVorschuss);
        }
    }

    /// <summary>
    /// A copied advance is saved as a new one.
    /// </summary>
    private bool MNeuModus => StartMitarbeiterVorschussNeuModus || StartKopierModus || StartMitarbeiterVorschuss?.MitarbeiterVorschuss == null;

    private bool _mDataChanged;
    public bool MDataChanged
    {
        get => _mDataChanged;
        set
        {
            // SetProperty returns false for an equal value, so assigning an unchanged field leaves
            // the flag and the save button as they were.
            if (SetProperty(ref _mDataChanged, value))
                SpeichernCommand.NotifyCanExecuteChanged();
        }
    }

    private int _vorschussTyp = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss;
    public int VorschussTyp { get => _vorschussTyp; set { if (SetProperty(ref _vorschussTyp, value)) MDataChanged = true; } }

    private DateTime? _datum;
    public DateTime? Datum { get => _datum; set { if (SetProperty(ref _datum, value)) MDataChanged = true; } }

    private decimal? _betrag;
    public decimal? Betrag { get => _betrag; set { if (SetProperty(ref _betrag, value)) MDataChanged = true; } }

    /// <summary>
    /// The payout (bank account) of the employee the advance is paid to.
    /// </summary>
    private int? _auszahlungsID;
    public int? AuszahlungsID { get => _auszahlungsID; set { if (SetProperty(ref _auszahlungsID, value)) MDataChanged = true; } }

    /// <summary>
    /// Fills the fields from the given advance (a new one when null). Loading does not count as a
    /// change.
    /// </summary>
    public void SetMitarbeiterVorschuss(AMAMOLOMitarbeiterVorschuss pVorschuss)
    {
        pVorschuss ??= new AMAMOLOMitarbeiterVorschuss();
        // A stored type of 0 counts as unset and is shown as Vorschuss.
        VorschussTyp = pVorschuss.AMAMVVorschussTyp == 0 ? (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss : pVorschuss.AMAMVVorschussTyp;
        Datum = pVorschuss.AMAMVAusRueckZahlungdatum;
        Betrag = pVorschuss.AMAMVBetrag;
        AuszahlungsID = pVorschuss.AMAMAAuszahlungsID;
        // Must come last: each assignment above sets MDataChanged to true when its value differs
        // from the previous one.
        MDataChanged = false;
    }

    public bool SpeichernCanExecute()
    {
        // The indexer returns null for a valid field; for example, Betrag 0 yields
        // VAL_Betrag_Groesser_Null and keeps Save disabled.
        return MDataChanged && string.IsNullOrEmpty(this[nameof(Datum)]) && string.IsNullOrEmpty(this[nameof(Betrag)]);
    }

    public void SpeichernExecute()
    {
        // The check is repeated here because the method is public and can be reached without going
        // through the command.
        if (!SpeichernCanExecute())
            return;
        try
        {
            AALGlobal.SetMouseCursorToWait();
            // Read once, so that insert versus update and the Add versus Update list action always
            // agree. In new mode the ID is reset to 0 and the status set to provisional, so a copy
            // does not keep its source's ID and status.
            bool neu = MNeuModus;
            AALStrukMitarbeiterVorschuss struk = StartMitarbeiterVorschuss ?? new AALStrukMitarbeiterVorschuss();
            AMAMOLOMitarbeiterVorschuss vorschuss = struk.MitarbeiterVorschuss ?? new AMAMOLOMitarbeiterVorschuss();
            if (neu)
            {
                vorschuss.AMAMVVorschussID = 0;
                vorschuss.AMAMVVorschussStatus = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Erfasst_Provisorisch;
            }
            // Without a start employee the record keeps whatever employee ID it already had.
            vorschuss.AMAMIMitarbeiterID = StartMitarbeiter?.AMAMIMitarbeiterID ?? vorschuss.AMAMIMitarbeiterID;
            vorschuss.AMAMVVorschussTyp = VorschussTyp;
            vorschuss.AMAMVAusRueckZahlungdatum = Datum;
            vorschuss.AMAMVBetrag = Betrag;
            vorschuss.AMAMAAuszahlungsID = AuszahlungsID;
            struk.MitarbeiterVorschuss = vorschuss;

            // For an employee that is not saved yet, nothing is written here; the record travels
            // only inside the message.
            if (!StartMitarbeiterNeuModus)
            {
                using AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString);
                // The navigation is cleared, so only the employee ID set above links the record
                // when it is inserted or updated.
                vorschuss.Mitarbeiter = null;
                AMADBLOMitarbeiterVorschuss.InsertOderUpdate(context, vorschuss, neu);
                context.SaveChanges();
            }

            // Reset before the messages go out, which turns Save off again for the edited state.
            MDataChanged = false;
            WeakReferenceMessenger.Default.Send(new SetOrAddInListVorschussWIMitarbeiterDetailViewModelMessage(struk,
                neu ? MessageEnumListAction.Add : MessageEnumListAction.Update, false));
            WeakReferenceMessenger.Default.Send(new CloseWIMitarbeiterVorschussDetailViewMessage(MessageEnumCloseAction.Close));
        }
        catch (Exception ex)
        {
            // On failure neither message is sent, so the dialog stays open with its edits; the
            // cursor is still restored in finally.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }

    private void AbbruchExecute()
    {
        WeakReferenceMessenger.Default.Send(new CloseWIMitarbeiterVorschussDetailViewMessage(MessageEnumCloseAction.Abbruch));
    }

    /// <summary>
    /// There is no object-level error; validation runs only per field through the indexer.
    /// </summary>
    public string Error => null;

    /// <summary>
    /// Date and amount are mandatory; the amount must be above zero.
    /// </summary>
    public string this[string name]
    {
        get
        {
            // Only date and amount are checked; type and payout account are never reported, and
            // the account may stay null.
            if (name == nameof(Datum) && Datum == null)
                return AOResource.VAL_AuszahlungsDatum_Muss;
            if (name == nameof(Betrag))
            {
                if (Betrag == null)
                    return AOResource.VAL_Betrag_Muss;
                if (Betrag <= 0)
                    return AOResource.VAL_Betrag_Groesser_Null;
            }
            return null;
        }
    }

    public void AOCleanup()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
        // Unregisters every message handler of this instance before deactivating the recipient.
        OnDeactivated();
    }
}

/*
 * Edits one canton's QST settings of the client in a dialog. Setting StartMandantQST fills every
 * field and clears the change flag. Each field setter then marks the record changed, which
 * re-queries the Save command. OnLoaded fills the canton and wage-type lists, applies the user's
 * permission and sets the focus. Because OnLoaded picks the focus field from the mode the start
 * record gives, it uses whatever record is set at that moment. Save checks the indexer rules,
 * writes the record in its own context, notifies the canton list and closes the dialog; Cancel
 * only sends the close message.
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
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn;

/// <summary>
/// Editor of the client's QST settings of one canton in the current calendar year (QST-ID, status,
/// booking circle, calculation model, collection commission, pro-rata method, the wage types of the
/// automatic, manual and correction deduction and the church tax). Saving writes AMAMOLOMandantQST,
/// tells the canton list through SetOrAddInListUCQuellensteuerKantoneViewModelMessage and closes
/// the dialog. The canton is chosen only for a new record (it is part of the key).
/// </summary>
public class UCQuellensteuerKantoneDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    public UCQuellensteuerKantoneDetailViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        // Save is enabled through SpeichernCanExecute, and MDataChanged re-queries it whenever the
        // flag actually flips.
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    public RelayCommand LoadedCommand { get; }
    public RelayCommand SpeichernCommand { get; }
    public RelayCommand AbbruchCommand { get; }

    public Window StartOwnerWindow { get; set; }

    private AMAMOLOMandantQST _startMandantQST;
    public AMAMOLOMandantQST StartMandantQST
    {
        get => _startMandantQST;
        set
        {
            // The field is stored before SetMandantQST runs, so MNeuModus and the KantonAenderbar
            // notification already see the new record while the fields are filled.
            _startMandantQST = value;
            SetMandantQST(value);
        }
    }

    /// <summary>
    /// New mode means no start record at all, or one whose canton code is empty; for example, a
    /// blank AMAMOLOMandantQST passed in counts as new, so Save inserts it under the current
    /// calendar year.
    /// </summary>
    private bool MNeuModus => StartMandantQST == null || string.IsNullOrEmpty(StartMandantQST.AMAMQQSTKantonCD);
    /// <summary>
    /// MNeuModus raises no change of its own, so this value is re-announced from NurAnzeigenInvers
    /// and from SetMandantQST.
    /// </summary>
    public bool KantonAenderbar => MNeuModus && NurAnzeigenInvers;

    private bool _mDataChanged;
    public bool MDataChanged
    {
        get => _mDataChanged;
        set
        {
            if (SetProperty(ref _mDataChanged, value))
                SpeichernCommand.NotifyCanExecuteChanged();
        }
    }

    private bool _nurAnzeigen;
    public bool NurAnzeigen { get => _nurAnzeigen; set => SetProperty(ref _nurAnzeigen, value); }

    /// <summary>
    /// Starts as true, so the editor is editable until OnLoaded has applied the permission.
    /// </summary>
    private bool _nurAnzeigenInvers = true;
    public bool NurAnzeigenInvers { get => _nurAnzeigenInvers; set { if (SetProperty(ref _nurAnzeigenInvers, value)) OnPropertyChanged(nameof(KantonAenderbar)); } }

    public ObservableCollection<ASYMOKantone> ListKantone { get; private set; } = new();
    public ObservableCollection<AMAMOLOLohnart> ListLohnarten { get; private set; } = new();
    public List<AOLOQSTBerechnugsmodellTyp> ListBerechnungsmodell { get; } = AOLOQSTBerechnugsmodellTyp.GetListQSTBerechnungsmodellTyp();
    public List<AOLOQSTBezugsprovisionTyp> ListBezugsprovision { get; } = AOLOQSTBezugsprovisionTyp.GetListQSTBezugsprovisionTyp();
    public List<AOLOQSTProRataMethodenTyp> ListProRataMethoden { get; } = AOLOQSTProRataMethodenTyp.GetListQSTProRataMethodenTyp();

    private string _kantonCD = string.Empty;
    /// <summary>
    /// This setter and all the ones below mark the record changed only when SetProperty reports a
    /// different value, so setting the same value again leaves Save disabled.
    /// </summary>
    public string KantonCD { get => _kantonCD; set { if (SetProperty(ref _kantonCD, value)) MDataChanged = true; } }

    private string _qstID = string.Empty;
    public string QSTID { get => _qstID; set { if (SetProperty(ref _qstID, value)) MDataChanged = true; } }

    private bool _statusAktiv = true;
    public bool StatusAktiv { get => _statusAktiv; set { if (SetProperty(ref _statusAktiv, value)) MDataChanged = true; } }

    private string _buchungskreis = string.Empty;
    public string Buchungskreis { get => _buchungskreis; set { if (SetProperty(ref _buchungskreis, value)) MDataChanged = true; } }

    private int? _berechnungsModellTyp;
    public int? BerechnungsModellTyp { get => _berechnungsModellTyp; set { if (SetProperty(ref _berechnungsModellTyp, value)) MDataChanged = true; } }

    private int? _bezugsprovisionTyp;
    public int? BezugsprovisionTyp { get => _bezugsprovisionTyp; set { if (SetProperty(ref _bezugsprovisionTyp, value)) MDataChanged = true; } }

    private int? _proRataMethodenTyp;
    public int? ProRataMethodenTyp { get => _proRataMethodenTyp; set { if (SetProperty(ref _proRataMethodenTyp, value)) MDataChanged = true; } }

    private int? _autoErmittlungLANr;
    public int? AutoErmittlungLANr { get => _autoErmittlungLANr; set { if (SetProperty(ref _autoErmittlungLANr, value)) MDataChanged = true; } }

    private int? _manuelleErfassungLANr;
    public int? ManuelleErfassungLANr { get => _manuelleErfassungLANr; set { if (SetProperty(ref _manuelleErfassungLANr, value)) MDataChanged = true; } }

    private int? _korrekturLANr;
    public int? KorrekturLANr { get => _korrekturLANr; set { if (SetProperty(ref _korrekturLANr, value)) MDataChanged = true; } }

    private bool _kirchensteuerAktiv;
    public bool KirchensteuerAktiv { get => _kirchensteuerAktiv; set { if (SetProperty(ref _kirchensteuerAktiv, value)) MDataChanged = true; } }

    private int? _kirchensteuerLANr;
    public int? KirchensteuerLANr { get => _kirchensteuerLANr; set { if (SetProperty(ref _kirchensteuerLANr, value)) MDataChanged = true; } }

    /// <summary>The church tax rate in percent that the payroll deducts.</summary>
    private double? _kirchensteuerSatz;
    public double? KirchensteuerSatz { get => _kirchensteuerSatz; set { if (SetProperty(ref _kirchensteuerSatz, value)) MDataChanged = true; } }

    private void OnLoaded()
    {
        try
        {
            AALGlobal.SetMouseCursorToWait();
            using (AOSystemContextCore lContextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
            {
                // Cantons come from the system database in the logged-in user's language.
                ListKantone = ASYDBKantone.SelectAllFromListOrDB(lContextSystem, AALGlobal.GLBenutzerKonfigurationen.Sprache, false);
            }
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Only the QST wage types of the current payroll calendar year are offered.
                ListLohnarten = AMADBLOLohnart.SelectAllQST(lContext, AALGlobal.GLLOKalenderJahr);
            }
            // Both lists are replaced as whole objects rather than filled, so the binding learns
            // of them only through these explicit notifications.
            OnPropertyChanged(nameof(ListKantone));
            OnPropertyChanged(nameof(ListLohnarten));

            // The editor is read-only only when the permission for this object equals the display
            // activity; any other activity code leaves editing open.
            NurAnzeigen = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601050) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen;
            NurAnzeigenInvers = !NurAnzeigen;
            // A new record starts at the canton lookup, because the canton is part of the key; an
            // existing record starts at the QST-ID.
            WeakReferenceMessenger.Default.Send(new SetFocusEelementUCQuellensteuerKantoneDetailViewMessage(MNeuModus ? "lookUpEditQSTKanton" : "textQSTID"));
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            // Runs in finally, so the wait cursor is also removed after a logged error.
            AALGlobal.SetMouseCursorToNull();
        }
    }

    /// <summary>
    /// Fills the fields from the given record (defaults of a new record when null). Loading does
    /// not count as a change.
    /// </summary>
    public void SetMandantQST(AMAMOLOMandantQST pMandantQST)
    {
        // A null record becomes an empty one, so the defaults below apply; for example, a missing
        // status becomes active and a missing church-tax flag becomes off.
        pMandantQST ??= new AMAMOLOMandantQST();
        KantonCD = pMandantQST.AMAMQQSTKantonCD ?? string.Empty;
        QSTID = pMandantQST.AMAMQQSTID ?? string.Empty;
        StatusAktiv = pMandantQST.AMAMQStatusAktiv ?? true;
        Buchungskreis = pMandantQST.AMAMQBuchungskreis ?? string.Empty;
        BerechnungsModellTyp = pMandantQST.AMAMQBerechnungsModellTyp;
        BezugsprovisionTyp = pMandantQST.AMAMQBezugsprovisionTyp;
        ProRataMethodenTyp = pMandantQST.AMAMQProRataMethodenTyp;
        AutoErmittlungLANr = pMandantQST.AMAMQAutoErmittlungLANr;
        ManuelleErfassungLANr = pMandantQST.AMAMQManuelleErfassungLANr;
        KorrekturLANr = pMandantQST.AMAMQKorrekturLANr;
        KirchensteuerAktiv = pMandantQST.AMAMQKirchensteuerAktiv ?? false;
        KirchensteuerLANr = pMandantQST.AMAMQKirchensteuerLANr;
        KirchensteuerSatz = pMandantQST.AMAMIQSTKirchensteuerSatz;
        // KantonAenderbar depends on StartMandantQST, which raises no notification itself, so it
        // is announced here.
        OnPropertyChanged(nameof(KantonAenderbar));
        // Every setter above has set the flag; clearing it last keeps the loaded values from
        // counting as a user change.
        MDataChanged = false;
    }

    public bool SpeichernCanExecute()
    {
        // Reuses the indexer: an empty or null message means that field is valid, so both the
        // canton and the QST-ID must pass.
        return !NurAnzeigen && MDataChanged && string.IsNullOrEmpty(this[nameof(KantonCD)]) && string.IsNullOrEmpty(this[nameof(QSTID)]);
    }

    public void SpeichernExecute()
    {
        // Repeats the check, so a call that bypasses the command still writes nothing invalid or
        // read-only.
        if (!SpeichernCanExecute())
            return;
        try
        {
            AALGlobal.SetMouseCursorToWait();
            // The mode is read before any field is written back; writing KantonCD into a start
            // record that had no canton would otherwise turn MNeuModus false and the insert would
            // run as an update.
            bool lNeu = MNeuModus;
            // Without a start record a fresh object is created; StartMandantQST itself stays null.
            AMAMOLOMandantQST lQST = StartMandantQST ?? new AMAMOLOMandantQST();
            // Only a new record takes the current calendar year; an existing one keeps the year it
            // was stored under.
            lQST.AMAKJJahr = lNeu ? AALGlobal.GLLOKalenderJahr : lQST.AMAKJJahr;
            lQST.AMAMQQSTKantonCD = KantonCD;
            lQST.AMAMQQSTID = QSTID;
            lQST.AMAMQStatusAktiv = StatusAktiv;
            lQST.AMAMQBuchungskreis = Buchungskreis;
            lQST.AMAMQBerechnungsModellTyp = BerechnungsModellTyp;
            lQST.AMAMQBezugsprovisionTyp = BezugsprovisionTyp;
            lQST.AMAMQProRataMethodenTyp = ProRataMethodenTyp;
            lQST.AMAMQAutoErmittlungLANr = AutoErmittlungLANr;
            lQST.AMAMQManuelleErfassungLANr = ManuelleErfassungLANr;
            lQST.AMAMQKorrekturLANr = KorrekturLANr;
            lQST.AMAMQKirchensteuerAktiv = KirchensteuerAktiv;
            lQST.AMAMQKirchensteuerLANr = KirchensteuerLANr;
            lQST.AMAMIQSTKirchensteuerSatz = KirchensteuerSatz;

            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                lQST.Kalenderjahr = null;
                // lNeu chooses insert or update; nothing reaches the database until SaveChanges on
                // the next line.
                AMADBLOMandantQST.InsertOderUpdate(lContext, lQST, lNeu);
                lContext.SaveChanges();
            }

            // Reached only after SaveChanges succeeded; on an exception the flag stays set and no
            // message is sent, so the dialog stays open with Save still available.
            MDataChanged = false;
            // A new record is added to the canton list and an existing one is replaced there.
            WeakReferenceMessenger.Default.Send(new SetOrAddInListUCQuellensteuerKantoneViewModelMessage(lQST,
                lNeu ? MessageEnumListAction.AddInList : MessageEnumListAction.SetInList, true));
            WeakReferenceMessenger.Default.Send(new CloseWIQuellensteuerKantoneDetailViewMessage(MessageEnumCloseAction.Close));
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }

    private void AbbruchExecute()
    {
        // Closes without writing; values edited in the dialog are dropped.
        WeakReferenceMessenger.Default.Send(new CloseWIQuellensteuerKantoneDetailViewMessage(MessageEnumCloseAction.Abbruch));
    }

    /// <summary>
    /// No object-level error is reported; validation is per property through the indexer.
    /// </summary>
    public string Error => null;

    /// <summary>
    /// The canton and the QST-ID are mandatory.
    /// </summary>
    public string this[string name]
    {
        get
        {
            switch (name)
            {
                case nameof(KantonCD):
                    // The canton only has to be non-empty.
                    return string.IsNullOrEmpty(KantonCD) ? AOResource.VAL_Kanton_Muss : null;
                case nameof(QSTID):
                    // Unlike the canton, a QST-ID made only of spaces is also rejected.
                    return string.IsNullOrWhiteSpace(QSTID) ? AOResource.VAL_QSTID_Muss : null;
            }
            return null;
        }
    }

    public void AOCleanup()
    {
        // Drops this object's registrations on the default messenger, then lets
        // ObservableRecipient deactivate its own messenger registrations.
        WeakReferenceMessenger.Default.UnregisterAll(this);
        OnDeactivated();
    }
}

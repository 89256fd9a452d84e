/*
 * Edits one place of work of the company and keeps the list of its working times. The owner sets
 * StartOwnerWindow and StartArbeitsstaette; the setter fills the fields and loads the stored rows.
 * Each row is edited in a modal UCArbeitsstaetteDetailDetailViewModel dialog, which answers
 * through a message that ArbeitsstaetteDetailInListe handles. Saving writes the place first, then
 * inserts rows that were never stored, sends SetOrAddInListUCArbeitsstaetteDetailViewModelMessage
 * and closes. Rows of an already stored place are written or deleted at once, without waiting for
 * Save.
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
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn;

/// <summary>
/// Editor of one place of work of the company (internal name, BUR number, address, canton) with its
/// working times (AMAMOLOMandantArbeitsstaetteDetail rows, edited in WIArbeitsstaetteDetailDetailView;
/// the employee dialog offers each row). StartArbeitsstaette null means a new one. Saving tells the
/// company data screen through SetOrAddInListUCArbeitsstaetteDetailViewModelMessage and closes the
/// dialog.
/// </summary>
public class UCArbeitsstaetteDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    public UCArbeitsstaetteDetailViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
        // New and delete are offered only when the user can edit, while change opens a row in
        // either mode.
        DetailNeuCommand = new RelayCommand(() => ArbeitsstaetteDetailDetail(null), () => !NurAnzeigen);
        DetailAendernCommand = new RelayCommand(() => { if (AktuellesArbeitsstaetteDetail != null) ArbeitsstaetteDetailDetail(AktuellesArbeitsstaetteDetail); });
        DetailLoeschenCommand = new RelayCommand(DetailLoeschenExecute, () => !NurAnzeigen);
        // The child editor answers through this registration; it stays active until AOCleanup.
        WeakReferenceMessenger.Default.Register<SetOrAddInListUCArbeitsstaetteDetailDetailViewModelMessage>(this, (r, m) => ArbeitsstaetteDetailInListe(m.ArbeitsstaetteDetail, m.ListAction));
    }

    private bool MNeuModus = true;

    public RelayCommand LoadedCommand { get; }
    public RelayCommand SpeichernCommand { get; }
    public RelayCommand AbbruchCommand { get; }
    public RelayCommand DetailNeuCommand { get; }
    public RelayCommand DetailAendernCommand { get; }
    public RelayCommand DetailLoeschenCommand { get; }

    /// <summary>The working times of this place of work.</summary>
    public ObservableCollection<AMAMOLOMandantArbeitsstaetteDetail> ListArbeitsstaetteDetail { get; } = new();

    private AMAMOLOMandantArbeitsstaetteDetail _aktuellesArbeitsstaetteDetail;
    public AMAMOLOMandantArbeitsstaetteDetail AktuellesArbeitsstaetteDetail { get => _aktuellesArbeitsstaetteDetail; set => SetProperty(ref _aktuellesArbeitsstaetteDetail, value); }

    public Window StartOwnerWindow { get; set; }

    private AMAMOLOMandantArbeitsstaette _startArbeitsstaette;
    public AMAMOLOMandantArbeitsstaette StartArbeitsstaette
    {
        get => _startArbeitsstaette;
        set
        {
            _startArbeitsstaette = value;
            MNeuModus = value == null;
            // A new place starts from an empty entity with country CH, so the fields get the
            // defaults of a new row.
            AMAMOLOMandantArbeitsstaette a = value ?? new AMAMOLOMandantArbeitsstaette { AMAASLandCD = "CH" };
            BURNummer = a.AMAASBURNummer;
            InterneNr = a.AMAASInterneNr;
            Zusatz = a.AMAASZusatz;
            Strasse = a.AMAASStrasse;
            Postfach = a.AMAASPostfach;
            Lokalitaet = a.AMAASLokalitaet;
            Plz = a.AMAASPlz;
            Ort = a.AMAASOrt;
            LandCD = a.AMAASLandCD;
            GemeindeNr = a.AMAASGemeindeNr;
            KantonCD = a.AMAASKantonCD;
            FerientagProJahr = a.AMAASFerientagProJahr;
            // The list is cleared first so that rows of a previously set place of work do not
            // remain.
            ListArbeitsstaetteDetail.Clear();
            // Rows are only read for a stored place, that is, one whose ID is above 0.
            if (a.AMAASArbeitsstaetteID > 0)
            {
                using AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString);
                foreach (AMAMOLOMandantArbeitsstaetteDetail d in AMADBLOMandantArbeitsstaetteDetail.SelectAll(context).Where(w => w.AMAASArbeitsstaetteID == a.AMAASArbeitsstaetteID))
                    ListArbeitsstaetteDetail.Add(d);
            }
            // Setting each field above marked the data as changed, so this reset has to come last.
            MDataChanged = false;
        }
    }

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

    private bool _nurAnzeigenInvers = true;
    public bool NurAnzeigenInvers { get => _nurAnzeigenInvers; set => SetProperty(ref _nurAnzeigenInvers, value); }

    private string _bURNummer;
    public string BURNummer { get => _bURNummer; set { if (SetProperty(ref _bURNummer, value)) MDataChanged = true; } }

    private string _interneNr;
    public string InterneNr { get => _interneNr; set { if (SetProperty(ref _interneNr, value)) MDataChanged = true; } }

    private string _zusatz;
    public string Zusatz { get => _zusatz; set { if (SetProperty(ref _zusatz, value)) MDataChanged = true; } }

    private string _strasse;
    public string Strasse { get => _strasse; set { if (SetProperty(ref _strasse, value)) MDataChanged = true; } }

    private string _postfach;
    public string Postfach { get => _postfach; set { if (SetProperty(ref _postfach, value)) MDataChanged = true; } }

    private string _lokalitaet;
    public string Lokalitaet { get => _lokalitaet; set { if (SetProperty(ref _lokalitaet, value)) MDataChanged = true; } }

    private string _plz;
    public string Plz { get => _plz; set { if (SetProperty(ref _plz, value)) MDataChanged = true; } }

    private string _ort;
    public string Ort { get => _ort; set { if (SetProperty(ref _ort, value)) MDataChanged = true; } }

    private string _landCD;
    public string LandCD { get => _landCD; set { if (SetProperty(ref _landCD, value)) MDataChanged = true; } }

    private int? _gemeindeNr;
    public int? GemeindeNr { get => _gemeindeNr; set { if (SetProperty(ref _gemeindeNr, value)) MDataChanged = true; } }

    private string _kantonCD;
    public string KantonCD { get => _kantonCD; set { if (SetProperty(ref _kantonCD, value)) MDataChanged = true; } }

    private int? _ferientagProJahr;
    public int? FerientagProJahr { get => _ferientagProJahr; set { if (SetProperty(ref _ferientagProJahr, value)) MDataChanged = true; } }

    private void OnLoaded()
    {
        // Read-only when the user's activity code for this object is Anzeigen.
        NurAnzeigen = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID!, 60, 601000, 601060) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen;
        NurAnzeigenInvers = !NurAnzeigen;
    }

    public bool SpeichernCanExecute()
    {
        // Besides edit rights and a change, the internal name, the place and the canton must each
        // be filled in.
        return !NurAnzeigen && MDataChanged && string.IsNullOrEmpty(this[nameof(InterneNr)]) && string.IsNullOrEmpty(this[nameof(Ort)]) && string.IsNullOrEmpty(this[nameof(KantonCD)]);
    }

    public void SpeichernExecute()
    {
        if (!SpeichernCanExecute())
            return;
        try
        {
            AALGlobal.SetMouseCursorToWait();
            AMAMOLOMandantArbeitsstaette a = MNeuModus ? new AMAMOLOMandantArbeitsstaette() : StartArbeitsstaette;
            a.AMAASBURNummer = BURNummer;
            a.AMAASInterneNr = InterneNr;
            a.AMAASZusatz = Zusatz;
            a.AMAASStrasse = Strasse;
            a.AMAASPostfach = Postfach;
            a.AMAASLokalitaet = Lokalitaet;
            a.AMAASPlz = Plz;
            a.AMAASOrt = Ort;
            a.AMAASLandCD = LandCD;
            a.AMAASGemeindeNr = GemeindeNr;
            a.AMAASKantonCD = KantonCD;
            a.AMAASFerientagProJahr = FerientagProJahr;
            // The flag is set for more than one working time: 2 rows give true, and 1 or 0 rows
            // give false.
            a.AMAASMehrereArbeitszeiten = ListArbeitsstaetteDetail.Count > 1;
            // The working times are written as rows of their own, not through the place of work.
            a.AMAMOListMandantArbeitsstaetteDetail = null;
            using (AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // After this save the place's ID is used for the new rows.
                AMADBLOMandantArbeitsstaette.InsertOderUpdate(context, a, MNeuModus);
                context.SaveChanges();
                // Rows entered before the place of work had its number are written now; each
                // insert numbers its row from the stored ones.
                foreach (AMAMOLOMandantArbeitsstaetteDetail d in ListArbeitsstaetteDetail.Where(w => w.AMAADDetailID == 0))
                {
                    // Only rows with detail ID 0 reach this point: those that were entered while
                    // the place had no ID.
                    d.AMAASArbeitsstaetteID = a.AMAASArbeitsstaetteID;
                    AMADBLOMandantArbeitsstaetteDetail.Insert(context, d);
                    context.SaveChanges();
                }
            }
            // The rows are put back on the entity after saving, so the receivers of the message
            // see the working times.
            a.AMAMOListMandantArbeitsstaetteDetail = ListArbeitsstaetteDetail.ToList();
            MDataChanged = false;
            // A new place is added to the receiving list and an existing one is updated there.
            WeakReferenceMessenger.Default.Send(new SetOrAddInListUCArbeitsstaetteDetailViewModelMessage(a,
                MNeuModus ? MessageEnumListAction.Add : MessageEnumListAction.Update, true));
            AbbruchExecute();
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

    /// <summary>
    /// Opens the editor of one working time (null: a new one) as a modal dialog; it writes the row
    /// of a stored place of work itself and hands the row back through
    /// SetOrAddInListUCArbeitsstaetteDetailDetailViewModelMessage.
    /// </summary>
    private void ArbeitsstaetteDetailDetail(AMAMOLOMandantArbeitsstaetteDetail pDetail)
    {
        // The dialog opens centred on this editor's owner window and blocks until it is closed,
        // after which its view is cleaned up.
        WIArbeitsstaetteDetailDetailView lView = new WIArbeitsstaetteDetailDetailView { Owner = StartOwnerWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner };
        // StartArbeitsstaetteID is set before the row; the ID is 0 for a new place, so the child
        // only hands the row back and does not write it.
        lView.DataContext = new UCArbeitsstaetteDetailDetailViewModel { StartArbeitsstaetteID = MNeuModus ? 0 : StartArbeitsstaette.AMAASArbeitsstaetteID, StartArbeitsstaetteDetail = pDetail?.Clone<AMAMOLOMandantArbeitsstaetteDetail>() };
        lView.ShowDialog();
        lView.AOCleanup();
    }

    /// <summary>
    /// A saved working time: Add appends it, Update replaces the current row.
    /// </summary>
    public void ArbeitsstaetteDetailInListe(AMAMOLOMandantArbeitsstaetteDetail pDetail, MessageEnumListAction pListAction)
    {
        // Update replaces the row that is current now, so the selection must not change while the
        // child dialog is open.
        int lIndex = ListArbeitsstaetteDetail.IndexOf(AktuellesArbeitsstaetteDetail);
        // If the current row is not in the list, Update replaces nothing, but the returned row
        // still becomes current.
        if (pListAction == MessageEnumListAction.Update && lIndex >= 0)
            ListArbeitsstaetteDetail[lIndex] = pDetail;
        else if (pListAction == MessageEnumListAction.Add)
            ListArbeitsstaetteDetail.Add(pDetail);
        AktuellesArbeitsstaetteDetail = pDetail;
        // The place is marked as changed even when the child already wrote the row, so Save can
        // store the updated count flag.
        MDataChanged = true;
    }

    /// <summary>
    /// Deletes the current working time after asking; one that employees or payroll data use
    /// stays, and the reason is shown.
    /// </summary>
    private void DetailLoeschenExecute()
    {
        // No is the default answer, and any answer other than Yes leaves the row untouched.
        if (AktuellesArbeitsstaetteDetail == null || DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(StartOwnerWindow, AOResource.MSG_Box_Arbeitsstaette_Loeschen_Text,
                AOResource.MSG_Box_Arbeitsstaette_Loeschen_Titel, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes)
            return;
        string lMeldung = string.Empty;
        // Only a stored row is deleted in the database; an unstored row is only removed from the
        // list.
        if (AktuellesArbeitsstaetteDetail.AMAADDetailID > 0)
        {
            using AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString);
            lMeldung = AMADBLOMandantArbeitsstaetteDetail.Loeschen(context, AktuellesArbeitsstaetteDetail);
            if (string.IsNullOrEmpty(lMeldung))
                context.SaveChanges();
        }
        // An empty text from Loeschen means that the row was deleted; any other text is the reason
        // why it was not.
        if (string.IsNullOrEmpty(lMeldung))
        {
            ListArbeitsstaetteDetail.Remove(AktuellesArbeitsstaetteDetail);
            MDataChanged = true;
        }
        else
        {
            // The row stays in the list and the place of work is not marked as changed.
            DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(StartOwnerWindow, lMeldung, AOResource.TXT_Hinweis, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }

    private void AbbruchExecute()
    {
        WeakReferenceMessenger.Default.Send(new CloseWIArbeitsstaetteDetailViewMessage(MessageEnumCloseAction.Close));
    }

    public string Error => null;

    /// <summary>
    /// The internal name, the place and the canton of work are mandatory.
    /// </summary>
    public string this[string name]
    {
        get
        {
            // Blank or whitespace-only values count as missing, each returning its own message.
            if (name == nameof(InterneNr) && string.IsNullOrWhiteSpace(InterneNr))
                return AOResource.VAL_Arbeitsort_Interne_Bezeichnung_Muss;
            if (name == nameof(Ort) && string.IsNullOrWhiteSpace(Ort))
                return AOResource.VAL_Arbeitsort_Muss;
            if (name == nameof(KantonCD) && string.IsNullOrWhiteSpace(KantonCD))
                return AOResource.VAL_Kanton_Muss;
            return null;
        }
    }

    public void AOCleanup()
    {
        // This drops the working-time subscription made in the constructor.
        WeakReferenceMessenger.Default.UnregisterAll(this);
        OnDeactivated();
    }
}

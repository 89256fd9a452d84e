/*
 * Keeps the edit state of one BVG age band and writes it back. Setting StartVersicherungsDetailBVG
 * copies the band into the editable properties and then clears MDataChanged. Each later edit sets
 * that flag again. SpeichernCommand is enabled only when the user may edit, data has changed and
 * the indexer reports no error for either age. Saving fills the given band or a new one, writes it
 * to the client database only when neither the insurance nor the detail is new, and then passes it
 * to the list and closes the window through messenger messages.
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
using System.Linq;
using System.Windows;

namespace GalneLor.Lohn;

/// <summary>
/// Editor of one age band of a BVG scale (men's or women's): ages, contribution type, the rates
/// for savings, risk, administration costs and security fund, or a fixed amount per month.
/// StartVersicherungsDetailBVG null means a new band. A band of a stored solution is written at
/// once; while the insurance or the solution is still new it only goes back to the solution editor
/// (SetOrAddInListUCVersicherungDetailBVGViewModelMessage), which stores it with the solution.
/// </summary>
public class UCVersicherungDetailDetailBVGViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    /// <summary>
    /// SpeichernCommand asks SpeichernCanExecute; the MDataChanged setter makes it ask again
    /// whenever the flag flips.
    /// </summary>
    public UCVersicherungDetailDetailBVGViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    public RelayCommand LoadedCommand { get; }
    public RelayCommand SpeichernCommand { get; }
    public RelayCommand AbbruchCommand { get; }

    public Window StartOwnerWindow { get; set; }
    public AMAMOLOVersicherung StartVersicherung { get; set; }
    public AMAMOLOVersicherungDetail StartVersicherungDetail { get; set; }
    public List<AMAMOLOVersicherungDetailBVG> StartListVersicherungDetailBVG { get; set; }
    public AMAMOLOVersicherungDetailBVG.AMAMOEnumMannOderFrau StartBVGMannOderFrau { get; set; }
    public int StartAnteilANVomTotal { get; set; }
    public bool StartVersicherungNeuModus { get; set; }
    public bool StartVersicherungDetailNeuModus { get; set; }
    public bool StartVersicherungDetailBVGNeuModus { get; set; }

    private AMAMOLOVersicherungDetailBVG _startVersicherungsDetailBVG;
    public AMAMOLOVersicherungDetailBVG StartVersicherungsDetailBVG
    {
        get => _startVersicherungsDetailBVG;
        set
        {
            _startVersicherungsDetailBVG = value;
            // A null band is replaced by a blank one with contribution type 1, so a new band opens
            // in percent mode with empty ages.
            AMAMOLOVersicherungDetailBVG bvg = value ?? new AMAMOLOVersicherungDetailBVG { AMAVDBVGBeitragsart = 1 };
            AlterVon = bvg.AMAVDBVGAlterVon;
            AlterBis = bvg.AMAVDBVGAlterBis;
            // If no entry has the stored ID, the selection stays null and IstProzent still treats
            // the band as percent.
            BeitragsartSelectedItem = ListBVGBeitragsart.FirstOrDefault(b => b.ID == bvg.AMAVDBVGBeitragsart);
            Sparen = bvg.AMAVDBVGSparen;
            Risiko = bvg.AMAVDBVGRisiko;
            Verwaltungskosten = bvg.AMAVDBVGVerwaltungskosten;
            Sicherheitsfonds = bvg.AMAVDBVGSicherheitsfonds;
            FixerBetrag = bvg.AMAVDBVGFixerBetrag;
            // Must come last, because every setter above sets MDataChanged; without it a
            // just-loaded band could be saved unchanged.
            MDataChanged = false;
        }
    }

    public List<AOLOBVGBeitragsart> ListBVGBeitragsart { get; } = AOLOBVGBeitragsart.GetListBVGBeitragsart();

    private bool _mDataChanged;
    public bool MDataChanged
    {
        get => _mDataChanged;
        set
        {
            // SetProperty returns false when the value is equal, so the command is re-queried only
            // on a real change.
            if (SetProperty(ref _mDataChanged, value))
                SpeichernCommand.NotifyCanExecuteChanged();
        }
    }

    private bool _nurAnzeigen;
    public bool NurAnzeigen { get => _nurAnzeigen; set => SetProperty(ref _nurAnzeigen, value); }

    /// <summary>
    /// Starts true so fields are editable until OnLoaded has read the permission.
    /// </summary>
    private bool _nurAnzeigenInvers = true;
    public bool NurAnzeigenInvers { get => _nurAnzeigenInvers; set => SetProperty(ref _nurAnzeigenInvers, value); }

    private int? _alterVon;
    public int? AlterVon { get => _alterVon; set { if (SetProperty(ref _alterVon, value)) MDataChanged = true; } }

    private int? _alterBis;
    public int? AlterBis { get => _alterBis; set { if (SetProperty(ref _alterBis, value)) MDataChanged = true; } }

    private AOLOBVGBeitragsart _beitragsartSelectedItem;
    public AOLOBVGBeitragsart BeitragsartSelectedItem
    {
        get => _beitragsartSelectedItem;
        set
        {
            if (SetProperty(ref _beitragsartSelectedItem, value))
            {
                MDataChanged = true;
                OnPropertyChanged(nameof(IstProzent));
            }
        }
    }

    /// <summary>
    /// Contribution type 1 holds rates in percent, type 2 a fixed amount.
    /// </summary>
    public bool IstProzent => BeitragsartSelectedItem == null || BeitragsartSelectedItem.ID == 1;

    private double? _sparen;
    /// <summary>
    /// The four rate setters go through Geaendert so Total refreshes; ages and FixerBetrag only
    /// mark the data as changed, as Total does not use them.
    /// </summary>
    public double? Sparen { get => _sparen; set { if (SetProperty(ref _sparen, value)) Geaendert(); } }

    private double? _risiko;
    public double? Risiko { get => _risiko; set { if (SetProperty(ref _risiko, value)) Geaendert(); } }

    private double? _verwaltungskosten;
    public double? Verwaltungskosten { get => _verwaltungskosten; set { if (SetProperty(ref _verwaltungskosten, value)) Geaendert(); } }

    private double? _sicherheitsfonds;
    public double? Sicherheitsfonds { get => _sicherheitsfonds; set { if (SetProperty(ref _sicherheitsfonds, value)) Geaendert(); } }

    private decimal? _fixerBetrag;
    public decimal? FixerBetrag { get => _fixerBetrag; set { if (SetProperty(ref _fixerBetrag, value)) MDataChanged = true; } }

    /// <summary>
    /// Sum of the four rates.
    /// </summary>
    public double Total => (Sparen ?? 0) + (Risiko ?? 0) + (Verwaltungskosten ?? 0) + (Sicherheitsfonds ?? 0);

    private void Geaendert()
    {
        MDataChanged = true;
        // For example, Sparen 7, Risiko 1.5 and the other two null give a Total of 8.5.
        OnPropertyChanged(nameof(Total));
    }

    private void OnLoaded()
    {
        // Display only when the user's security group has code Anzeigen for this permission
        // object; any other code leaves editing on.
        NurAnzeigen = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID!, 60, 601000, 601040) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen;
        NurAnzeigenInvers = !NurAnzeigen;
        // The view looks up the control by this name to put the cursor in the age-from field.
        WeakReferenceMessenger.Default.Send(new SetFocusEelementUCVersicherungDetailDetailBVGViewMessage("textTarifAlterVon"));
    }

    public bool SpeichernCanExecute()
    {
        // Uses the same indexer that feeds the view's error display, so a shown age error also
        // blocks saving.
        return !NurAnzeigen && MDataChanged && string.IsNullOrEmpty(this[nameof(AlterVon)]) && string.IsNullOrEmpty(this[nameof(AlterBis)]);
    }

    public void SpeichernExecute()
    {
        // Public method, so the guard also holds when it is called directly rather than through
        // the command.
        if (!SpeichernCanExecute())
            return;
        try
        {
            AALGlobal.SetMouseCursorToWait();
            // An existing band is changed in place, so the caller's object already holds the new
            // values before the message arrives.
            bool neu = StartVersicherungDetailBVGNeuModus || StartVersicherungsDetailBVG == null;
            AMAMOLOVersicherungDetailBVG bvg = neu ? new AMAMOLOVersicherungDetailBVG() : StartVersicherungsDetailBVG;
            // Year and insurance keys come from the detail when there is one; otherwise the band
            // keeps whatever keys it had.
            if (StartVersicherungDetail != null)
            {
                bvg.AMAKJJahr = StartVersicherungDetail.AMAKJJahr;
                bvg.AMAVEVersicherungID = StartVersicherungDetail.AMAVEVersicherungID;
                bvg.AMAVEDVersicherungDetailID = StartVersicherungDetail.AMAVEDVersicherungDetailID;
            }
            bvg.AMAVDBVGMannFrau = (int)StartBVGMannOderFrau;
            bvg.AMAVDBVGAlterVon = AlterVon;
            bvg.AMAVDBVGAlterBis = AlterBis;
            bvg.AMAVDBVGBeitragsart = BeitragsartSelectedItem?.ID ?? 1;
            // Only the fields of the chosen type are kept: switching a band to a fixed amount
            // nulls all four rates, and back to percent nulls the amount.
            bvg.AMAVDBVGSparen = IstProzent ? Sparen : null;
            bvg.AMAVDBVGRisiko = IstProzent ? Risiko : null;
            bvg.AMAVDBVGVerwaltungskosten = IstProzent ? Verwaltungskosten : null;
            bvg.AMAVDBVGSicherheitsfonds = IstProzent ? Sicherheitsfonds : null;
            bvg.AMAVDBVGFixerBetrag = IstProzent ? null : FixerBetrag;
            bvg.VersicherungDetail = null;

            // While the insurance or its detail is unsaved nothing is written here; the band only
            // travels back in the message below.
            if (!StartVersicherungNeuModus && !StartVersicherungDetailNeuModus)
            {
                using AOMandantLohnContextCore context = new(AALGlobal.GLDatenbankMandantConnectionString);
                // The neu flag picks between insert and update; SaveChanges then commits it.
                AMADBLOVersicherungDetailBVG.InsertOderUpdate(context, bvg, neu);
                context.SaveChanges();
            }
            // Cleared before closing so the window's close handling sees no unsaved changes.
            MDataChanged = false;
            // A new band is added to the list, an edited one replaced.
            WeakReferenceMessenger.Default.Send(new SetOrAddInListUCVersicherungDetailBVGViewModelMessage(bvg,
                neu ? MessageEnumListAction.AddInList : MessageEnumListAction.Set, true));
            // Reached only on success; after an exception the error is logged and the window stays
            // open with the entered values.
            AbbruchExecute();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        finally
        {
            // Runs on both paths, so the wait cursor never stays after a failure.
            AALGlobal.SetMouseCursorToNull();
        }
    }

    private void AbbruchExecute()
    {
        // The window closes itself on this message.
        WeakReferenceMessenger.Default.Send(new CloseWIVersicherungDetailDetailBVGViewMessage(MessageEnumCloseAction.Close));
    }

    /// <summary>
    /// No object-level error; all checks are per property in the indexer.
    /// </summary>
    public string Error => null;

    /// <summary>
    /// Both ages are mandatory and above zero, the band must not end before it starts, and it must
    /// not overlap another band of the same scale (StartListVersicherungDetailBVG holds the others).
    /// </summary>
    public string this[string name]
    {
        get
        {
            if (name == nameof(AlterVon))
            {
                // Checks run in order and the first failing one is returned, e.g. AlterVon 0
                // reports the above-zero message before any overlap.
                if (AlterVon == null || AlterVon <= 0)
                    return AOResource.VAL_Alter_Von_Groesser_Null;
                if (AlterBis != null && AlterVon > AlterBis)
                    return AOResource.VAL_Alter_Von_Kleiner_Alter_Bis;
                // Ends count as inside: with another band 25–34, AlterVon 34 fails and 35 passes.
                // A band with a null age never matches, as lifted comparisons with null are false.
                if (AndereBaender().Any(b => AlterVon >= b.AMAVDBVGAlterVon && AlterVon <= b.AMAVDBVGAlterBis))
                    return AOResource.VAL_AlterVon_Anderen_Bereich;
            }
            else if (name == nameof(AlterBis))
            {
                if (AlterBis == null || AlterBis <= 0)
                    return AOResource.VAL_Alter_Bis_Groesser_Null;
                // Mirrors the AlterVon check, so with AlterVon 40 and AlterBis 30 both fields show
                // an error.
                if (AlterVon != null && AlterBis < AlterVon)
                    return AOResource.VAL_Alter_Bis_Groesser_Alter_Von;
                if (AndereBaender().Any(b => AlterBis >= b.AMAVDBVGAlterVon && AlterBis <= b.AMAVDBVGAlterBis))
                    return AOResource.VAL_AlterBis_Anderen_Bereich;
            }
            return null;
        }
    }

    private IEnumerable<AMAMOLOVersicherungDetailBVG> AndereBaender()
    {
        // Without a list of other bands the overlap checks find nothing and pass.
        return StartListVersicherungDetailBVG ?? Enumerable.Empty<AMAMOLOVersicherungDetailBVG>();
    }

    public void AOCleanup()
    {
        // Drops all messenger registrations of this instance, then lets the recipient base finish
        // its deactivation.
        WeakReferenceMessenger.Default.UnregisterAll(this);
        OnDeactivated();
    }
}

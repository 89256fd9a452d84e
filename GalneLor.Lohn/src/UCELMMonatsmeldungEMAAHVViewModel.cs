/*
 * Builds the list of AHV Eintritt and Austritt rows for a monthly electronic report and decides
 * whether this wizard page lets the wizard move on. The parent wizard calls Weiter, which on the
 * first visit or after MDatenNeuLesen is set again clears the page and reads every entry/exit
 * record through a database context. It keeps only rows whose AHV insurance belongs to one of the
 * parent's recipients and which are due and not yet reported. Each grid edit is posted at once and
 * re-runs the selection check, which drives CanNext through ValidateELMAHVMinEinMitarbeiterAktiv.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GalneLor.Lohn
{
  /// <summary>
  /// The list and flags stay in memory between visits and are rebuilt by Weiter only while
  /// MDatenNeuLesen is true.
  /// </summary>
  public class UCELMMonatsmeldungEMAAHVViewModel : WizardSeiteBase1
  {
    #region Eigenschaften 

    public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
    /// <summary>
    /// Read from the user configuration once, when the view model is constructed.
    /// </summary>
    private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;


    public const string ListELMAHVPropertyName = "ListELMAHV";
    private ObservableCollection<AALStrukTransELMAHV> _listELMAHV;


    public const string AktuelleELMAHVPropertyName = "AktuelleELMAHV";
    private AALStrukTransELMAHV _aktuelleELMAHV;


    public const string SelektionAlleMitarbeiterPropertyName = "SelektionAlleMitarbeiter";
    private bool _selektionAlleMitarbeiter;

    public const string ValidateELMAHVMinEinMitarbeiterAktivPropertyName = "ValidateELMAHVMinEinMitarbeiterAktiv";
    private bool? _validateELMAHVMinEinMitarbeiterAktiv = null;

    #endregion

    #region Ereignisse

    public WIElektronischeMeldungErstellenViewModel ParentViewModel { get; set; }

    /// <summary>
    /// True while the page must read its employees again (first visit, or the recipients changed).
    /// </summary>
    public bool MDatenNeuLesen = true;

    public override string Description
    {
      get { return AOResource.TXT_Wizard_ELMErstellen_EMAAHV; }
    }

    /// <summary>
    /// Load wird ausgelöst, wenn das Window geladen wird.
    /// </summary>
    public RelayCommand LoadedCommand { get; private set; }
    public RelayCommand<CellValueChangedEventArgs> CellValueChangingCommand { get; private set; }
    public RelayCommand<CellValueChangedEventArgs> CellValueChangedCommand { get; private set; }

    #endregion

    #region Eigenschaften 

    public bool EnterKeyTraversal
    {
      get
      {
        return this._enterKeyTraversal;
      }
      set
      {
        if (_enterKeyTraversal == value) return;

        _enterKeyTraversal = value;
        OnPropertyChanged(EnterKeyTraversalPropertyName);
      }
    }

    public ObservableCollection<AALStrukTransELMAHV> ListELMAHV
    {
      get { return _listELMAHV; }
      set
      {
        if (_listELMAHV == value) return;
        _listELMAHV = value;
        OnPropertyChanged(ListELMAHVPropertyName);
      }
    }

    public AALStrukTransELMAHV AktuelleELMAHV
    {
      get { return _aktuelleELMAHV; }
      set
      {
        if (_aktuelleELMAHV == value) return;
        _aktuelleELMAHV = value;
        OnPropertyChanged(AktuelleELMAHVPropertyName);
      }
    }


    public bool SelektionAlleMitarbeiter
    {
      get { return _selektionAlleMitarbeiter; }
      set
      {
        if (_selektionAlleMitarbeiter == value) return;

        _selektionAlleMitarbeiter = value;
        OnPropertyChanged(SelektionAlleMitarbeiterPropertyName);
      }
    }

    /// <summary>
    /// Any value other than true, including the initial null, turns CanNext off. The setter returns
    /// early on an unchanged value, so CanNext is only touched when the result actually changes.
    /// </summary>
    public bool? ValidateELMAHVMinEinMitarbeiterAktiv
    {
      get { return _validateELMAHVMinEinMitarbeiterAktiv; }
      set
      {
        if (_validateELMAHVMinEinMitarbeiterAktiv == value) return;

        _validateELMAHVMinEinMitarbeiterAktiv = value;
        OnPropertyChanged(ValidateELMAHVMinEinMitarbeiterAktivPropertyName);

        if (_validateELMAHVMinEinMitarbeiterAktiv == true)
        {
          CanNext = true;
        }
        else
        {
          CanNext = false;
        }
      }
    }

    #endregion

    #region Funktionen

    public UCELMMonatsmeldungEMAAHVViewModel()
    {
      LoadedCommand = new RelayCommand(OnLoaded);
      CellValueChangingCommand = new RelayCommand<CellValueChangedEventArgs>(OnCellValueChanging);
      CellValueChangedCommand = new RelayCommand<CellValueChangedEventArgs>(OnCellValueChangedAuswahl);
    }

    private void OnLoaded()
    {
      try
      {
        Header = SetHeader();
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      }
    }

    /// <summary>
    /// Pushes the value still held by the cell editor into the bound row right away, so the changed
    /// handler revalidates against the new value. The event source is cast to TableView, and any
    /// other source throws.
    /// </summary>
    private void OnCellValueChanging(CellValueChangedEventArgs pParameter)
    {
      ((TableView)pParameter.Source).PostEditor();
    }

    private void OnCellValueChangedAuswahl(CellValueChangedEventArgs pParameter)
    {
      ValidateMinEinELMAHVMitarbeiter();
    }


    /// <summary>
    /// Reads nothing unless the parent, its MELMMeldungsArtViewModel and MDatenNeuLesen are all
    /// set. Clearing the flag keeps the user's row selection on later visits. GetMitarbeiterEMAAHV
    /// logs its own errors, so the flag is cleared even after a failed read. An exception raised
    /// here, such as one from a missing selected period, leaves the flag true and the next visit
    /// tries again.
    /// </summary>
    public void Weiter()
    {
      try
      {
        if (ParentViewModel != null
          && ParentViewModel.MELMMeldungsArtViewModel != null
          && MDatenNeuLesen)
        {
          #region Monatsmeldung EMAAHV

          InitMonatsmeldungEMAAHV();

          // Inside GetMitarbeiterEMAAHV the period ID is compared with calendar months, so it acts
          // as the report month.
          GetMitarbeiterEMAAHV(ParentViewModel.MELMMeldungsArtViewModel.SelectedAbrechnungsPeriode.AMAAPPeriodeID);

          MDatenNeuLesen = false;

          #endregion
        }
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      }
    }

    /// <summary>
    /// The null matters: GetMitarbeiterEMAAHV creates an empty list only when it finds no rows and
    /// the list is null.
    /// </summary>
    public void InitMonatsmeldungEMAAHV()
    {
      ListELMAHV = null;
      AktuelleELMAHV = null;
      SelektionAlleMitarbeiter = false;
    }

    /// <summary>
    /// Joins the parent's general header and the AHV text with " - ". With no parent or an empty
    /// general header, only the AHV text remains.
    /// </summary>
    public string SetHeader()
    {
      string pHeader = string.Empty;

      if (ParentViewModel != null)
      {
        pHeader = ParentViewModel.SetHeaderAllgemein();
      }

      if (string.IsNullOrEmpty(pHeader))
      {
        pHeader = AOResource.TXT_AHV_ALV;
      }
      else
      {
        pHeader = pHeader + " - " + AOResource.TXT_AHV_ALV;
      }

      return pHeader;
    }

    /// <summary>
    /// Lesen Mitarbeiter für Eintritt/Austritt/Mutation
    /// </summary>
    private void GetMitarbeiterEMAAHV(int pMeldeMonatPeriodeID)
    {
      try
      {
        List<AALStrukTransELMAHV> newMonatsmeldungEMAAHV = new List<AALStrukTransELMAHV>();

        bool pEmpfaengerVorhanden = false;
        AMAMOLOVersicherung pVersicherung = null;

        if (ParentViewModel != null)
        {
          using (AOMandantLohnContextCore pContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
          {
            AOMandantLohnContextCore.CheckDbConnectionOpen(pContext);

            //Freigestellte und entlohnte Mitarbeiter mit AHV-Nummer und Eintritt/Austritt
            List<AMAMOLOMitarbeiterEinAustritt> pMitarbeiterEinAustritt = new List<AMAMOLOMitarbeiterEinAustritt>(AMADBLOMitarbeiterEinAustritt.SelectAllELMAHV(pContext));
            if (pMitarbeiterEinAustritt != null)
            {
              foreach (var pItem in pMitarbeiterEinAustritt)
              {
                // Reset for every record so that one employee's insurance or recipient result
                // cannot carry over to the next.
                pEmpfaengerVorhanden = false;
                pVersicherung = null;

                // Only an AhvAgAn insurance of the global payroll calendar year counts, and if
                // several match the first one is used. Without one, the record yields no rows.
                AMAMOLOMitarbeiterVersicherung pMitarbeiterVersicherung = pItem.Mitarbeiter.AMAMOListVersicherung.Where(w => w.AMAKJJahr == AALGlobal.GLLOKalenderJahr && w.AMAMVVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AhvAgAn).FirstOrDefault();
                if (pMitarbeiterVersicherung != null)
                {
                  pVersicherung = AMADBLOVersicherung.SelectOne(pContext, new AMAMOLOVersicherung { AMAKJJahr = pMitarbeiterVersicherung.AMAKJJahr, AMAVEVersicherungID = pMitarbeiterVersicherung.AMAVEVersicherungID });
                }

                if (pVersicherung != null)
                {
                  // The parent decides whether this insurance is among the chosen recipients.
                  // Records whose insurance is not a recipient add nothing.
                  pEmpfaengerVorhanden = ParentViewModel.VersicherungInEmpfaengerVorhanden(pVersicherung);
                }

                if (pEmpfaengerVorhanden)
                {
                  //Eintritt
                  if (pItem.AMAAEDatumEintritt != null
                    && pItem.AMAAEEintrittAnAHVMelden == true && pItem.AMAAEEintrittAHVGemeldetAm == null
                    && (pItem.AMAAEDatumEintritt.GetValueOrDefault().Year < AALGlobal.GLLOKalenderJahr || (pItem.AMAAEDatumEintritt.GetValueOrDefault().Year == AALGlobal.GLLOKalenderJahr && pItem.AMAAEDatumEintritt.GetValueOrDefault().Month <= pMeldeMonatPeriodeID)))
                  {
                    // A row is due when Eintritt is set, flagged for reporting and not yet
                    // reported, and lies either in an earlier year or in the current year up to
                    // the report month. Example: with report month 3, an Eintritt in month 2 of
                    // the current year is added, one in month 5 is not, and one from any earlier
                    // year is added whatever its month. New rows start selected.
                    AALStrukTransELMAHV pAALStrukTransELMAHV = new AALStrukTransELMAHV();
                    pAALStrukTransELMAHV.Selektiert = true;
                    pAALStrukTransELMAHV.ELMAHVTyp = AALStrukTransELMAHV.AALEnumTransELMAHVTyp.Eintritt;
                    pAALStrukTransELMAHV.ELMAHVTypText = AOResource.TXT_Eintritt;
                    pAALStrukTransELMAHV.GueltigAb = pItem.AMAAEDatumEintritt;
                    pAALStrukTransELMAHV.BereitsGemeldet = AOResource.TXT_Nein;
                    pAALStrukTransELMAHV.Versicherung = pVersicherung;
                    pAALStrukTransELMAHV.Mitarbeiter = pItem.Mitarbeiter;
                    pAALStrukTransELMAHV.MitarbeiterEinAustritt = pItem;
                    newMonatsmeldungEMAAHV.Add(pAALStrukTransELMAHV);
                  }
                  //Austritt
                  if (pItem.AMAAEDatumAustritt != null
                   && pItem.AMAAEAustrittAnAHVMelden == true && pItem.AMAAEAustrittAHVGemeldetAm == null
                   && (pItem.AMAAEDatumAustritt.GetValueOrDefault().Year < AALGlobal.GLLOKalenderJahr || (pItem.AMAAEDatumAustritt.GetValueOrDefault().Year == AALGlobal.GLLOKalenderJahr && pItem.AMAAEDatumAustritt.GetValueOrDefault().Month <= pMeldeMonatPeriodeID)))
                  {
                    // Same rule for Austritt, checked on its own, so one record can yield both an
                    // Eintritt and an Austritt row.
                    AALStrukTransELMAHV pAALStrukTransELMAHV = new AALStrukTransELMAHV();
                    pAALStrukTransELMAHV.Selektiert = true;
                    pAALStrukTransELMAHV.ELMAHVTyp = AALStrukTransELMAHV.AALEnumTransELMAHVTyp.Austritt;
                    pAALStrukTransELMAHV.ELMAHVTypText = AOResource.TXT_Austritt;
                    pAALStrukTransELMAHV.GueltigAb = pItem.AMAAEDatumAustritt;
                    pAALStrukTransELMAHV.BereitsGemeldet = AOResource.TXT_Nein;
                    pAALStrukTransELMAHV.Versicherung = pVersicherung;
                    pAALStrukTransELMAHV.Mitarbeiter = pItem.Mitarbeiter;
                    pAALStrukTransELMAHV.MitarbeiterEinAustritt = pItem;
                    newMonatsmeldungEMAAHV.Add(pAALStrukTransELMAHV);
                  }


                }
              }
            }

          }


          if (newMonatsmeldungEMAAHV != null && newMonatsmeldungEMAAHV.Count > 0)
          {
            // The second sort decides the order: rows run from the latest GueltigAb down. Because
            // LINQ ordering is stable, rows with equal dates keep ascending employee ID order.
            ListELMAHV = new ObservableCollection<AALStrukTransELMAHV>(newMonatsmeldungEMAAHV.OrderBy(o => o.Mitarbeiter.AMAMIMitarbeiterID).OrderByDescending(o => o.GueltigAb));
          }
          else if (ListELMAHV == null)
          {
            // With no rows an existing list is kept, and only a null list becomes an empty one, so
            // the grid always has a collection to bind.
            ListELMAHV = new ObservableCollection<AALStrukTransELMAHV>();
          }

          // Runs even for an empty list, so CanNext matches the freshly loaded data.
          ValidateMinEinELMAHVMitarbeiter();
        }
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      }
    }

    /// <summary>
    /// Sets ValidateELMAHVMinEinMitarbeiterAktiv to true when at least one row is selected. With no
    /// rows or none selected, the page still passes if the parent reports an institution among the
    /// recipients; otherwise the result is false and CanNext goes off. Nothing changes when
    /// ParentViewModel is null.
    /// </summary>
    private void ValidateMinEinELMAHVMitarbeiter()
    {
      try
      {
        if (ParentViewModel != null)
        {
          if (ListELMAHV != null && ListELMAHV.Count > 0)
          {
            if (ListELMAHV.Where(w => w.Selektiert == true).Count() > 0)
            {
              ValidateELMAHVMinEinMitarbeiterAktiv = true;
            }
            else
            {
              ValidateELMAHVMinEinMitarbeiterAktiv = ParentViewModel.InstitutionAlsEmpfaengerVorhanden(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Institution);
            }
          }
          else
          {
            ValidateELMAHVMinEinMitarbeiterAktiv = ParentViewModel.InstitutionAlsEmpfaengerVorhanden(AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Institution);
          }
        }
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      }
    }

    #endregion
  }
}

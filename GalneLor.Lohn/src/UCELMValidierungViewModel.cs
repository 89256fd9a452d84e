/*
 * Runs the employee validation step of the electronic report wizard and blocks moving on while any
 * result carries FehlerTyp 3 or 4. The validation command, or a direct call to
 * MitarbeiterValidieren, uses the parent's state to decide whether a Jahresmeldung is being made.
 * Only then does it load employees for the payroll calendar year and validate them against the
 * recipients chosen on the recipient page. Assigning the resulting list through its setter is what
 * recomputes CanNext, while Weiter and InitValidierung only empty the list in place.
 */
using GalneLor.Global;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Web;
using System.Windows;

using GalneLor.Resources.Resources;
using GalneLor.Model;
using GalneLor.Datenbank;
using GalneLor.Utilities;
using System.Security.Cryptography;
using Brirelio;
using System.Data.Common;
using GalneLor.Report;

namespace GalneLor.Lohn
{
  public class UCELMValidierungViewModel : WizardSeiteBase1
  {
    #region Eigenschaften 

    public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
    private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;


    public const string ListValidierungMitarbeiterPropertyName = "ListValidierungMitarbeiter";
    private ObservableCollection<AOLOMitarbeiterMeldung> _listValidierungMitarbeiter = new ObservableCollection<AOLOMitarbeiterMeldung>();


    public const string SelectedMitarbeiterValidierungPropertyName = "SelectedMitarbeiterValidierung";
    private AOLOMitarbeiterMeldung _selectedMitarbeiterValidierung;

    #endregion

    #region Ereignisse

    public WIElektronischeMeldungErstellenViewModel ParentViewModel { get; set; }

    public override string Description
    {
      get { return AOResource.TXT_Wizard_ELMErstellen_Validierung; }
    }

    /// <summary>
    /// Load wird ausgelöst, wenn das Window geladen wird.
    /// </summary>
    public RelayCommand LoadedCommand { get; private set; }

    public RelayCommand MitarbeiterValidierungCommand { get; private set; }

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

    /// <summary>
    /// Replacing the collection re-checks errors: CanNext is false if any entry has FehlerTyp 3 or
    /// 4 and true otherwise, including for an empty list. Clearing or adding items in place
    /// bypasses this setter, so CanNext then keeps its last value.
    /// </summary>
    public ObservableCollection<AOLOMitarbeiterMeldung> ListValidierungMitarbeiter
    {
      get { return _listValidierungMitarbeiter; }
      set
      {
        if (_listValidierungMitarbeiter == value) return;
        _listValidierungMitarbeiter = value;
        OnPropertyChanged(ListValidierungMitarbeiterPropertyName);

        if (CheckValidierungsMeldungenFehler())
        {
          CanNext = false;
        }
        else
        {
          CanNext = true;
        }
      }
    }


    public AOLOMitarbeiterMeldung SelectedMitarbeiterValidierung
    {
      get { return _selectedMitarbeiterValidierung; }
      set
      {
        if (_selectedMitarbeiterValidierung == value) return;
        _selectedMitarbeiterValidierung = value;
        OnPropertyChanged(SelectedMitarbeiterValidierungPropertyName);
      }
    }

    #endregion

    #region Funktionen

    public UCELMValidierungViewModel()
    {
      LoadedCommand = new RelayCommand(OnLoaded);
      // The CanExecute handler always returns true, so the command is never disabled.
      MitarbeiterValidierungCommand = new RelayCommand(MitarbeiterValidierungExecute, MitarbeiterValidierungCanExecute);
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

    private bool MitarbeiterValidierungCanExecute()
    {
      return true;
    }

    /// <summary>
    /// Validates only when the parent and its MELMUebermittlungsArtViewModel exist. The wait cursor
    /// is reset in finally even when validation throws.
    /// </summary>
    private void MitarbeiterValidierungExecute()
    {
      try
      {
        if (ParentViewModel != null
          && ParentViewModel.MELMUebermittlungsArtViewModel != null)
        {
          #region Validierung Mitarbeiter

          AALGlobal.SetMouseCursorToWait();

          MitarbeiterValidieren();

          #endregion
        }

      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      }
      finally
      {
        AALGlobal.SetMouseCursorToNull();
      }
    }


    public void Weiter()
    {
      try
      {
        InitValidierung();
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      }
    }

    /// <summary>
    /// Empties the existing collection instead of assigning a new one, so bindings keep the same
    /// instance and CanNext is not recomputed.
    /// </summary>
    public void InitValidierung()
    {
      ListValidierungMitarbeiter.Clear();
      SelectedMitarbeiterValidierung = null;
    }


    /// <summary>
    /// Sets and resets the wait cursor itself, so it behaves the same when called outside the
    /// command.
    /// </summary>
    public void MitarbeiterValidieren()
    {
      AALGlobal.SetMouseCursorToWait();

      var pELMErsatzmeldung = false;
      try
      {
        if (ParentViewModel != null
          && ParentViewModel.MELMMeldungsArtViewModel != null
          && ParentViewModel.MELMAuswahlEmpfaengerViewModel != null)
        {
          List<AOLOMitarbeiterMeldung> EmpfaengerMeldungMitarbeiterList = new List<AOLOMitarbeiterMeldung>();
          ListValidierungMitarbeiter.Clear();

          // Without StartErsatzmeldung, the Jahresmeldung checkbox on the MeldungsArt page
          // decides. With it, the Vorgangstyp of StartTransmitterJobKopf must be Jahresmeldung or
          // JahresmeldungErsatz. In every other case no validation runs and the list stays empty.
          if (!ParentViewModel.StartErsatzmeldung)
          {
            if (ParentViewModel.MELMMeldungsArtViewModel != null
              && ParentViewModel.MELMMeldungsArtViewModel.IsCheckedJahresmeldung)
            {
              pELMErsatzmeldung = true;
            }
          }
          else
          {
            if ((ParentViewModel.StartTransmitterJobKopf != null && ParentViewModel.StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.Jahresmeldung) //lfTaxVorgangstypAdvicelohnsteuerpflichtigePersonen 
              || (ParentViewModel.StartTransmitterJobKopf != null && ParentViewModel.StartTransmitterJobKopf.AMATKVorgangsTyp == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVorgangsTyp.JahresmeldungErsatz)) //lfTaxVorgangstypAdvicelohnsteuerallerPersonen   
            {
              pELMErsatzmeldung = true;
            }
          }

          if (pELMErsatzmeldung)
          {
            List<AMAMOLOMitarbeiter> pMitarbeiterList = GalneLor.Utilities.AOLOTools.GetMitarbeiterMitLohndaten((AOMandantLohnContextCore)null, AALGlobal.GLLOKalenderJahr);

            // Copies the recipient page's current entries into a new list for the validation call.
            List<AALStrukEmpfaengerInstitution> pEmpfaengerList = new List<AALStrukEmpfaengerInstitution>(ParentViewModel.MELMAuswahlEmpfaengerViewModel.ListEmpfaenger);
            EmpfaengerMeldungMitarbeiterList = AOLOValidierungMitarbeiterELM.LohnMeldungMitarbeiterValidierungELMListe(new AALTransStrukValidierung
            {
              MeldungsArt = 200,
              ErsatzMeldung = ParentViewModel.StartErsatzmeldung,
              ListMitarbeiter = pMitarbeiterList,
              ListInstitution = pEmpfaengerList,
              MitarbeiterVonDBNeuLesen = false //Sind alle Daten bereits in der Liste
            });

          }
          // Assigning through the setter, rather than filling the cleared list, raises the change
          // and recomputes CanNext. When no validation ran, the new list is empty and CanNext
          // becomes true.
          ListValidierungMitarbeiter = new ObservableCollection<AOLOMitarbeiterMeldung>(EmpfaengerMeldungMitarbeiterList);
        }
      }
      catch (Exception ex)
      {
        AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
      }
      finally
      {
        AALGlobal.SetMouseCursorToNull();
      }
    }


    /// <summary>
    /// Same pattern as the other pages: general header plus " - " and the validation text, or the
    /// text alone.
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
        pHeader = AOResource.TXT_Validierung;
      }
      else
      {
        pHeader = pHeader + " - " + AOResource.TXT_Validierung;
      }

      return pHeader;
    }

    /// <summary>
    /// Returns true when at least one entry has FehlerTyp 3 or 4, and false for an empty list.
    /// Every entry needs a non-null Meldung and FehlerLevel to be filtered.
    /// </summary>
    public bool CheckValidierungsMeldungenFehler()
    {
      bool pRueckgabe = true;

      var pListRueckgabe = new List<AOLOMitarbeiterMeldung>(ListValidierungMitarbeiter).Where(bi => bi.Meldung.FehlerLevel.FehlerTyp == 3
      || bi.Meldung.FehlerLevel.FehlerTyp == 4);


      if (pListRueckgabe == null
        || pListRueckgabe.Count() == 0)
      {
        pRueckgabe = false;
      }

      return pRueckgabe;

    }


    #endregion

  }
}

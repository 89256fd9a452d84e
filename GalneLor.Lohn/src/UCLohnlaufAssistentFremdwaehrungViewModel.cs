/*
 * Collects one conversion rate for each foreign currency found for the employees of a payroll run,
 * and keeps the wizard's Next step blocked until every rate is filled in. AlleFremdwaehrungenLesen
 * gets the employee list from the selection page or the calculation page through ParentViewModel
 * and loads their currencies from the database. It then carries over rates the user already
 * entered and fetches default rates for the rest. Each grid cell edit runs the command wired in
 * the constructor, which repeats CheckAlleFremdwaehrungsKursVorhanden and assigns the result to
 * FremdwaehrungsKursOK, whose setter mirrors it into CanNext. ParentViewModel must be set before
 * either method does any work.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Lohn
{
    public class UCLohnlaufAssistentFremdwaehrungViewModel : WizardSeiteBase
    {
        public UCLohnlaufAssistentFremdwaehrungViewModel()
        {
            // Wires the grid's cell-changed event to a revalidation, so every edited rate
            // immediately recomputes FremdwaehrungsKursOK and with it CanNext.
            CellValueChangedFremdwaehrungsKursCommand = new RelayCommand<CellValueChangedEventArgs>(OnCellValueChangedFremdwaehrungsKurs);
        }

        /// <summary>
        /// Both public methods reach the wizard's other pages through this reference; while it is
        /// null, AlleFremdwaehrungenLesen does nothing and the check returns false.
        /// </summary>
        public WILohnverarbeitungErstellungViewModel ParentViewModel { get; set; }
        public override string Description { get { return AOResource.TXT_LohnlaufWizard_Beschreibung_FremdwaehrungKurse; } }
        public override string Header { get { return AOResource.TXT_Fremdwaehrungen; } }

        /// <summary>
        /// Das ist ein ICommand vom Typ RelayCommand bzw. jetzt RelayCommand<CellValueChangedEventArgs>!
        /// </summary>
        public RelayCommand<CellValueChangedEventArgs> CellValueChangedFremdwaehrungsKursCommand { get; private set; }

        /// <summary>
        /// Das sind MVVM private Fields
        /// </summary>
        private bool _nurAnzeigen;

        /// <summary>
        /// Set independently of _nurAnzeigen; neither setter updates the other.
        /// </summary>
        private bool _nurAnzeigenInvers;

        /// <summary>
        /// Der PropertyName (eine skalare Eigenschaft) der Klasse, die wir ändern wollen!
        /// </summary>
        public const string NurAnzeigenPropertyName = "NurAnzeigen";

        /// <summary>
        /// Das ist das öffentliche MVVM-Property der Klasse, an das eine Eigenschaft einer GUI-Komponente gebunden werden kann!
        /// </summary>
        public bool NurAnzeigen
        {
            get
            {
                return _nurAnzeigen;
            }
            set
            {
                if (_nurAnzeigen != value)
                {
                    _nurAnzeigen = value;
                    OnPropertyChanged(NurAnzeigenPropertyName);
                }
            }
        }

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";

        public bool NurAnzeigenInvers
        {
            get
            {
                return _nurAnzeigenInvers;
            }
            set
            {
                if (_nurAnzeigenInvers != value)
                {
                    _nurAnzeigenInvers = value;
                    OnPropertyChanged(NurAnzeigenInversPropertyName);
                }
            }
        }

        public const string FontFamilyPropertyName = "FontFamily";

        /// <summary>
        /// Read from the user configuration once, when the view model is constructed.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        public string FontFamily
        {
            get
            {
                return _fontFamily;
            }
            set
            {
                if (_fontFamily != value)
                {
                    _fontFamily = value;
                    OnPropertyChanged(FontFamilyPropertyName);
                }
            }
        }

        /// <summary>
        /// Das sind MVVM private Fields!
        /// </summary>
        // Starts in step with CanNext (true), so a first check that fails does block Next.
        private bool _fremdwaehrungsKursOK = true;

        /// <summary>
        /// Der PropertyName (eine skalare Eigenschaft) der Klasse, die wir ändern wollen!
        /// </summary>
        public const string FremdwaehrungsKursOKPropertyName = "FremdwaehrungsKursOK";

        /// <summary>
        /// Das ist das (leider im MVVM unumgängliche) öffentliche "Property-Data-Binding-Property" der Klasse, an das eine Eigenschaft einer GUI-Komponente gebunden werden kann!
        /// </summary>
        public bool FremdwaehrungsKursOK
        {
            get
            {
                return _fremdwaehrungsKursOK;
            }
            set
            {
                if (_fremdwaehrungsKursOK != value)
                {
                    _fremdwaehrungsKursOK = value;
                    OnPropertyChanged(FremdwaehrungsKursOKPropertyName);
                    // CanNext only follows actual changes: assigning the value the flag already
                    // has leaves CanNext as it is.
                    if (_fremdwaehrungsKursOK)
                    {
                        CanNext = true;
                    }
                    else
                    {
                        CanNext = false;
                    }
                }
            }
        }

        /// <summary>
        /// Das sind MVVM private Fields!
        /// </summary>
        private ObservableCollection<AALStrukKursFW> _listFremdwaehrungKurs;

        /// <summary>
        /// Der PropertyName der Klasse, die wir ändern wollen!
        /// </summary>
        public const string ListFremdwaehrungKursPropertyName = "ListFremdwaehrungKurs";

        /// <summary>
        /// Das ist das (leider im MVVM unumgängliche) öffentliche "Property-Data-Binding-Property" der Klasse, an das eine Eigenschaft einer GUI-Komponente gebunden werden kann!
        /// </summary>
        public ObservableCollection<AALStrukKursFW> ListFremdwaehrungKurs
        {
            get
            {
                return _listFremdwaehrungKurs;
            }
            set
            {
                if (_listFremdwaehrungKurs != value)
                {
                    _listFremdwaehrungKurs = value;
                    OnPropertyChanged(ListFremdwaehrungKursPropertyName);
                }
            }
        }

        // -------------------------------------------------

        private void OnCellValueChangedFremdwaehrungsKurs(CellValueChangedEventArgs pParameter)
        {
            // The event args are not used; the whole list is rechecked after every edit.
            FremdwaehrungsKursOK = CheckAlleFremdwaehrungsKursVorhanden();
        }

        /// <summary>
        /// Drops the rate list, so the next AlleFremdwaehrungenLesen has no earlier rates to carry
        /// over and fetches a default for every currency.
        /// </summary>
        private void InitFremdwaehrungsDaten()
        {
            if (ListFremdwaehrungKurs != null)
            {
                ListFremdwaehrungKurs = null;
            }
        }

        public bool CheckAlleFremdwaehrungsKursVorhanden()
        {
            // Starts as false, so a missing parent page or an exception both report the page as
            // not complete.
            bool bResult = false;
            try
            {
                AALGlobal.SetMouseCursorToWait();
                // Reads the list through the parent's reference to the foreign-currency page
                // rather than through this instance; the two are the same list only when the
                // parent holds this object.
                if (ParentViewModel != null && ParentViewModel.MLohnlaufAssistentFremdwaehrungViewModel != null)
                {
                    // No currencies to convert counts as complete, so a run without foreign
                    // currencies does not block Next.
                    if (ParentViewModel.MLohnlaufAssistentFremdwaehrungViewModel.ListFremdwaehrungKurs == null || ParentViewModel.MLohnlaufAssistentFremdwaehrungViewModel.ListFremdwaehrungKurs.Count == 0)
                    {
                        bResult = true;
                    }
                    else
                    {
                        //Check auf 'leere' Einträge in ListFremdwaehrungKurs
                        if (ParentViewModel.MLohnlaufAssistentFremdwaehrungViewModel.ListFremdwaehrungKurs?.Where(w => w.Kurs == null || w.Kurs == 0).Count() == 0)
                        {
                            bResult = true;
                        }
                        else
                        {
                            bResult = false;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The failure is logged and bResult stays false, so the page stays blocked if the
                // result is assigned to FremdwaehrungsKursOK.
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true, "");
            }
            finally
            {
                // Runs on every path, so the wait cursor set above is reset even after an
                // exception.
                AALGlobal.SetMouseCursorToNull();
            }
            return bResult;
        }

        public void AlleFremdwaehrungenLesen()
        {
            List<AMAMOLOMitarbeiter>? listMitarbeiter = null;
            List<AALStrukKursFW>? listFremdwaehrungKursKopie = null;
            try
            {
                AALGlobal.SetMouseCursorToWait();
                // Unless all three parent pages are present, nothing is read, and both the list
                // and FremdwaehrungsKursOK keep their previous values.
                if (ParentViewModel != null && ParentViewModel.MLohnlaufAssistentSelektionViewModel != null && ParentViewModel.MLohnlaufAssistentBerechnungViewModel != null && ParentViewModel.MLohnlaufAssistentValidierungViewModel != null)
                {
                    // One context per call; its connection is checked before any query, and it is
                    // disposed when the block is left, also on an exception.
                    using (AOMandantLohnContextCore contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(contextMandantLohn);
                        // Chooses which employees the currencies are read for. Normally these are
                        // the employees chosen on the selection page. When faulty employees are to
                        // be left out, it uses the list the calculation page returns from
                        // FehlerhaftMitarbeiterAusSelektionsListeEntfernen. Either list is copied
                        // into a new list.
                        if (!ParentViewModel!.MLohnlaufAssistentValidierungViewModel!.FehlerhafteMINichtBeruecksichtigen)
                        {
                            listMitarbeiter = new List<AMAMOLOMitarbeiter>(ParentViewModel.MLohnlaufAssistentSelektionViewModel!.ListMitarbeiterAusgewaehlt);
                        }
                        else
                        {
                            listMitarbeiter = new List<AMAMOLOMitarbeiter>(ParentViewModel.MLohnlaufAssistentBerechnungViewModel!.FehlerhaftMitarbeiterAusSelektionsListeEntfernen());
                        }
                        // Snapshot of the current rows, taken before the list is replaced, so
                        // rates the user typed in survive a reload.
                        if (ListFremdwaehrungKurs != null && ListFremdwaehrungKurs.Count > 0)
                        {
                            listFremdwaehrungKursKopie = new List<AALStrukKursFW>(ListFremdwaehrungKurs);
                        }
                        // Replaces the bound collection; the setter raises PropertyChanged, so the
                        // grid shows the new rows.
                        ListFremdwaehrungKurs = new ObservableCollection<AALStrukKursFW>(AMADBLOMitarbeiterAuszahlung.SelectAllWaehrung(contextMandantLohn, listMitarbeiter));
                        if (ListFremdwaehrungKurs != null && ListFremdwaehrungKurs.Count > 0)
                        {
                            // Sorted by ISO code for display; this again replaces the collection
                            // instance.
                            ListFremdwaehrungKurs = new ObservableCollection<AALStrukKursFW>(ListFremdwaehrungKurs.OrderBy(o => o.WrgISOCode));
                            if (listFremdwaehrungKursKopie != null && listFremdwaehrungKursKopie.Count > 0)
                            {
                                foreach (AALStrukKursFW _itemStrukKursFW in ListFremdwaehrungKurs)
                                {
                                    // Matched by ISO code, and an earlier rate is taken over as it
                                    // was, even null or 0, which the check below then reports as
                                    // missing. Example: earlier rows EUR 0.95 and USD 0.88 and new
                                    // rows EUR and GBP give EUR 0.95 and a GBP rate from
                                    // GetUmrechnungsKurs.
                                    AALStrukKursFW? itemBisherFW = listFremdwaehrungKursKopie.Where(w => w.WrgISOCode == _itemStrukKursFW.WrgISOCode).FirstOrDefault();
                                    if (itemBisherFW != null)
                                    {
                                        _itemStrukKursFW.Kurs = itemBisherFW.Kurs;
                                    }
                                    else
                                    {
                                        _itemStrukKursFW.Kurs = AOUTools.GetUmrechnungsKurs(contextMandantLohn, _itemStrukKursFW.WrgISOCode);
                                    }
                                }
                            }
                            else
                            {
                                // First load: every currency gets its rate from
                                // GetUmrechnungsKurs.
                                foreach (AALStrukKursFW itemFW in ListFremdwaehrungKurs)
                                {
                                    itemFW.Kurs = AOUTools.GetUmrechnungsKurs(contextMandantLohn, itemFW.WrgISOCode);
                                }
                            }
                            // The result decides CanNext through the setter.
                            FremdwaehrungsKursOK = CheckAlleFremdwaehrungsKursVorhanden();
                        }
                        else
                        {
                            // No currencies for these employees means nothing to enter, so the
                            // page is complete.
                            FremdwaehrungsKursOK = true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The failure is logged; anything assigned before it, such as a replaced list,
                // stays in place.
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }
    }
}

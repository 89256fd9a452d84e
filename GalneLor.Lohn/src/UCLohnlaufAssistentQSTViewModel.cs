/*
 * Collects the number of effective days for each QST employee of a payroll run. Each count is
 * bounded by a maximum derived from the period's SV days, and the wizard's Next step stays blocked
 * while an entry is missing or too large. AlleQSTMitarbeiterLesen reads only when AMAMLQSTAktiv is
 * set on GLMandantLohn and the selected run type has ID 10. It takes the employees from the
 * selection or calculation page through ParentViewModel, keeps those whose QST record for the
 * selected period passes its filters, computes each maximum, carries over days already entered,
 * and sorts the list. Grid edits run the constructor's command, which repeats
 * CheckAlleQSTAnzahlTageVorhanden and feeds QSTAnzahlTageOK, whose setter mirrors the result into
 * CanNext.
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

namespace GalneLor.Lohn
{
    public class UCLohnlaufAssistentQSTViewModel : WizardSeiteBase
    {

        public UCLohnlaufAssistentQSTViewModel()
        {
            // Wires the grid's cell-changed event to a revalidation, so every edited day count
            // immediately recomputes QSTAnzahlTageOK and with it CanNext.
            CellValueChangedMitarbeiterQSTAnzahlTageCommand = new RelayCommand<CellValueChangedEventArgs>(OnCellValueChangedQSTAnzahlTage);
        }

        /// <summary>
        /// Both public methods reach the wizard's other pages through this reference; while it is
        /// null, AlleQSTMitarbeiterLesen does nothing and the check returns false.
        /// </summary>
        public WILohnverarbeitungErstellungViewModel ParentViewModel { get; set; }
        public override string Description { get { return AOResource.TXT_LohnlaufWizard_Beschreibung_QST; } }
        public override string Header { get { return AOResource.TXT_Quellensteuer; } }

        /// <summary>
        /// Das ist ein ICommand vom Typ RelayCommand bzw. jetzt RelayCommand<CellValueChangedEventArgs>!
        /// </summary>
        public RelayCommand<CellValueChangedEventArgs> CellValueChangedMitarbeiterQSTAnzahlTageCommand { get; private set; }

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
        private bool _qstAnzahlTageOK = true;

        /// <summary>
        /// Der PropertyName (eine skalare Eigenschaft) der Klasse, die wir ändern wollen!
        /// </summary>
        public const string QSTAnzahlTageOKPropertyName = "QSTAnzahlTageOK";

        /// <summary>
        /// Das ist das (leider im MVVM unumgängliche) öffentliche "Property-Data-Binding-Property" der Klasse, an das eine Eigenschaft einer GUI-Komponente gebunden werden kann!
        /// </summary>
        public bool QSTAnzahlTageOK
        {
            get
            {
                return _qstAnzahlTageOK;
            }
            set
            {
                if (_qstAnzahlTageOK != value)
                {
                    _qstAnzahlTageOK = value;
                    OnPropertyChanged(QSTAnzahlTageOKPropertyName);
                    // CanNext only follows actual changes: assigning the value the flag already
                    // has leaves CanNext as it is.
                    if (_qstAnzahlTageOK)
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
        private ObservableCollection<AALStrukQSTMitarbeiterAnzahlTage> _listMitarbeiterQST;

        /// <summary>
        /// Der PropertyName der Klasse, die wir ändern wollen!
        /// </summary>
        public const string ListMitarbeiterQSTPropertyName = "ListMitarbeiterQST";

        /// <summary>
        /// Das ist das (leider im MVVM unumgängliche) öffentliche "Property-Data-Binding-Property" der Klasse, an das eine Eigenschaft einer GUI-Komponente gebunden werden kann!
        /// </summary>
        public ObservableCollection<AALStrukQSTMitarbeiterAnzahlTage> ListMitarbeiterQST
        {
            get
            {
                return _listMitarbeiterQST;
            }
            set
            {
                if (_listMitarbeiterQST != value)
                {
                    _listMitarbeiterQST = value;
                    OnPropertyChanged(ListMitarbeiterQSTPropertyName);
                }
            }
        }

        // -------------------------------------------------

        private void OnCellValueChangedQSTAnzahlTage(CellValueChangedEventArgs pParameter)
        {
            // The event args are not used; the whole list is rechecked after every edit.
            QSTAnzahlTageOK = CheckAlleQSTAnzahlTageVorhanden();
        }

        /// <summary>
        /// Drops the list, so a following AlleQSTMitarbeiterLesen has no earlier day counts to
        /// carry over and starts from the stored values.
        /// </summary>
        private void InitQSTDaten()
        {
            ListMitarbeiterQST = null;
        }

        // -------------------------------------------

        public void AlleQSTMitarbeiterLesen()
        {
            List<AMAMOLOMitarbeiter>? listMitarbeiter = null;
            List<AALStrukQSTMitarbeiterAnzahlTage>? listMitarbeiterKopie = null;
            try
            {
                AALGlobal.SetMouseCursorToWait();
                // All conditions must hold; otherwise nothing is read, and the list and
                // QSTAnzahlTageOK keep their previous values.
                if (AALGlobal.GLMandantLohn.AMAMLQSTAktiv && ParentViewModel != null && ParentViewModel.MLohnlaufAssistentGrundlagenViewModel != null && ParentViewModel.MLohnlaufAssistentSelektionViewModel != null && ParentViewModel.MLohnlaufAssistentBerechnungViewModel != null && ParentViewModel.MLohnlaufAssistentValidierungViewModel != null && ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.LohnlaufTypSelectedItem!.ID == 10/*QST*/)
                {
                    // One context per call; its connection is checked before any query, and it is
                    // disposed when the block is left, also on an exception.
                    using (AOMandantLohnContextCore contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(contextMandantLohn);
                        // Chooses the employees: normally those chosen on the selection page. When
                        // faulty employees are to be left out, it uses the list the calculation
                        // page returns from FehlerhaftMitarbeiterAusSelektionsListeEntfernen.
                        // Either list is copied into a new list.
                        if (!ParentViewModel!.MLohnlaufAssistentValidierungViewModel!.FehlerhafteMINichtBeruecksichtigen)
                        {
                            listMitarbeiter = new List<AMAMOLOMitarbeiter>(ParentViewModel.MLohnlaufAssistentSelektionViewModel!.ListMitarbeiterAusgewaehlt);
                        }
                        else
                        {
                            listMitarbeiter = new List<AMAMOLOMitarbeiter>(ParentViewModel.MLohnlaufAssistentBerechnungViewModel!.FehlerhaftMitarbeiterAusSelektionsListeEntfernen());
                        }
                        // The copy holds the same row objects, so days the user typed in survive
                        // the Clear that empties the bound collection before it is rebuilt.
                        if (ListMitarbeiterQST != null && ListMitarbeiterQST.Count > 0)
                        {
                            listMitarbeiterKopie = new List<AALStrukQSTMitarbeiterAnzahlTage>(ListMitarbeiterQST);
                            ListMitarbeiterQST.Clear();
                        }
                        // With no employees the list stays cleared and the page counts as
                        // complete.
                        if (listMitarbeiter != null && listMitarbeiter.Count > 0)
                        {
                            // Loads the full period record for the year and period ID chosen on
                            // the basics page; it supplies the date range for the SV day count. If
                            // it is not found, no rows are added and the check runs on the emptied
                            // list, which passes.
                            AMAMOLOAbrechnungsPeriode? abrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne(contextMandantLohn, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode!.AMAKJJahr, AMAAPPeriodeID = ParentViewModel.MLohnlaufAssistentGrundlagenViewModel.SelectedAbrechnungsPeriode!.AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                            if (abrechnungsPeriode != null)
                            {
                                foreach (AMAMOLOMitarbeiter itemMitarbeiter in listMitarbeiter)
                                {
                                    // Employees without a QST record for this period are skipped.
                                    AMAMOLOMitarbeiterQST? itemMitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne(contextMandantLohn, abrechnungsPeriode, itemMitarbeiter.AMAMIMitarbeiterID, false);
                                    if (itemMitarbeiterQST != null)
                                    {
                                        // Skips an employee whose declaration category is Austritt
                                        // unless the exit reason is 300; everyone else goes on to
                                        // the next filters.
                                        if (!(itemMitarbeiterQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt && itemMitarbeiterQST.AMAMQSTAustrittsGrund != 300))
                                        {
                                            // Only records with Abrechnungsverfahren 1 and
                                            // WohnsitzStatus 1 or 2 get past this filter.
                                            if (itemMitarbeiterQST.AMAMQSTAbrechnungsverfahren == 1 && (itemMitarbeiterQST.AMAMQSTWohnsitzStatus == 1 || itemMitarbeiterQST.AMAMQSTWohnsitzStatus == 2))
                                            {
                                                // The empty check comes first, so Substring(0, 1)
                                                // always has a character. Codes starting with L, M,
                                                // N, O or P are left out; for example, a code
                                                // starting with A is kept and one starting with N is
                                                // not.
                                                if (!string.IsNullOrEmpty(itemMitarbeiterQST.AMAMQSTCode) && itemMitarbeiterQST.AMAMQSTCode.Substring(0, 1) != "L" && itemMitarbeiterQST.AMAMQSTCode.Substring(0, 1) != "M" && itemMitarbeiterQST.AMAMQSTCode.Substring(0, 1) != "N" && itemMitarbeiterQST.AMAMQSTCode.Substring(0, 1) != "O" && itemMitarbeiterQST.AMAMQSTCode.Substring(0, 1) != "P")
                                                {
                                                    AALStrukQSTMitarbeiterAnzahlTage itemMitarbeiterAnzahlTage = new AALStrukQSTMitarbeiterAnzahlTage();
                                                    itemMitarbeiterAnzahlTage.MitarbeiterID = itemMitarbeiter.AMAMIMitarbeiterID;
                                                    itemMitarbeiterAnzahlTage.Personalnummer = itemMitarbeiter.AMAMIPersonalnummer;
                                                    itemMitarbeiterAnzahlTage.Name = itemMitarbeiter.AMAMIName;
                                                    itemMitarbeiterAnzahlTage.Vorname = itemMitarbeiter.AMAMIVorname;
                                                    itemMitarbeiterAnzahlTage.QSTCode = itemMitarbeiterQST.AMAMQSTCode;
                                                    // Starts from the stored count of effective days; it
                                                    // may be lowered to the maximum below.
                                                    itemMitarbeiterAnzahlTage.AnzahlEffektiveTage = itemMitarbeiterQST.AMAMQSTAnzahlEffArbeitstage;

                                                    // The header and employee objects are built only as
                                                    // inputs to CalcSVTageMonat; they carry the period
                                                    // and the employee's EinAustrittID.
                                                    AMAMOLOLohndatenKopf itemKopf = new AMAMOLOLohndatenKopf();
                                                    itemKopf.AMAKJJahr = abrechnungsPeriode.AMAKJJahr;
                                                    itemKopf.AMAAPPeriodeID = abrechnungsPeriode.AMAAPPeriodeID;
                                                    itemKopf.Periode = abrechnungsPeriode;
                                                    AMAMOLOLohndatenMitarbeiter itemLohndatenMitarbeiter = new AMAMOLOLohndatenMitarbeiter();
                                                    itemLohndatenMitarbeiter.AMAMIMitarbeiterID = itemMitarbeiter.AMAMIMitarbeiterID;
                                                    itemLohndatenMitarbeiter.AMALMEinAustrittID = itemMitarbeiter.EinAustrittID;
                                                    // Fehlerhafte Mitarbeiter sollten schon herausgefiltert sein im UC der Selektion des Gridcontents!
                                                    int itemSVTage = AOLOTools.CalcSVTageMonat(contextMandantLohn, itemLohndatenMitarbeiter, itemKopf.Periode!.AMAAPDatumVon.GetValueOrDefault(), itemKopf.Periode!.AMAAPDatumBis.GetValueOrDefault());//SVTage mit 30 Tagen (Monatstage!)
                                                    // The maximum is two thirds of the SV days, rounded
                                                    // half away from zero. For example, 30 SV days give
                                                    // 20 and 15 give 10. 14 gives 9.33 and so 9, and 16
                                                    // gives 10.67 and so 11.
                                                    int itemAnzahlTageMax = Convert.ToInt32(Math.Round(new decimal(20) / new decimal(30) * itemSVTage, 0, MidpointRounding.AwayFromZero));
                                                    itemMitarbeiterAnzahlTage.AnzahlTageMax = itemAnzahlTageMax;
                                                    // Clamps the stored value: a stored 22 with a
                                                    // maximum of 20 becomes 20, so a freshly read row
                                                    // never fails the check for being too large.
                                                    if (itemMitarbeiterAnzahlTage.AnzahlEffektiveTage > itemMitarbeiterAnzahlTage.AnzahlTageMax)
                                                    {
                                                        itemMitarbeiterAnzahlTage.AnzahlEffektiveTage = itemMitarbeiterAnzahlTage.AnzahlTageMax;
                                                    }

                                                    // The list can be null on the first read or after
                                                    // InitQSTDaten. It is created only when the first
                                                    // employee passes the filters, so if none do it
                                                    // stays null.
                                                    if (ListMitarbeiterQST == null)
                                                    {
                                                        ListMitarbeiterQST = new ObservableCollection<AALStrukQSTMitarbeiterAnzahlTage>();
                                                    }
                                                    ListMitarbeiterQST.Add(itemMitarbeiterAnzahlTage);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Carry-over and sorting run only when at least one employee passed
                            // the filters.
                            if (ListMitarbeiterQST != null && ListMitarbeiterQST.Count > 0)
                            {
                                if (listMitarbeiterKopie != null && listMitarbeiterKopie.Count > 0)
                                {
                                    foreach (AALStrukQSTMitarbeiterAnzahlTage _itemKopieMitarbeiterQST in ListMitarbeiterQST)
                                    {
                                        // Matched by MitarbeiterID. The carried-over days are not
                                        // clamped to the new maximum, so an old value that now
                                        // exceeds it makes the check below mark the page not OK.
                                        AALStrukQSTMitarbeiterAnzahlTage? itemMitarbeiterAnzahlTage = listMitarbeiterKopie.Where(w => w.MitarbeiterID == _itemKopieMitarbeiterQST.MitarbeiterID).FirstOrDefault();
                                        if (itemMitarbeiterAnzahlTage != null)
                                        {
                                            _itemKopieMitarbeiterQST.AnzahlEffektiveTage = itemMitarbeiterAnzahlTage.AnzahlEffektiveTage; //AnzahlTageMax nicht kopieren!
                                        }
                                    }
                                }
                                // The default order is name, then first name; the result replaces
                                // the collection and raises PropertyChanged.
                                ListMitarbeiterQST = new ObservableCollection<AALStrukQSTMitarbeiterAnzahlTage>(ListMitarbeiterQST.OrderBy(o => o.Name).ThenBy(o => o.Vorname));
                                if (AALGlobal.GLMandantLohn != null)
                                {
                                    // When the standard sort of GLMandantLohn is PersonalNr, the
                                    // list is re-sorted by Personalnummer. OrderBy is stable, so
                                    // rows with equal numbers keep their name order.
                                    if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung.HasValue && AALGlobal.GLMandantLohn.AMAMLStandardSortierung != (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.NichtDefiniert && AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
                                    {
                                        //Nach PersonalNr sortieren!
                                        ListMitarbeiterQST = new ObservableCollection<AALStrukQSTMitarbeiterAnzahlTage>(ListMitarbeiterQST.OrderBy(o => o.Personalnummer));
                                    }
                                }
                            }
                            // Sets CanNext through the setter; an empty or null list passes.
                            QSTAnzahlTageOK = CheckAlleQSTAnzahlTageVorhanden();
                        }
                        else
                        {
                            // No employees at all means nothing to enter, so Next is allowed.
                            QSTAnzahlTageOK = true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The failure is logged; anything done before it, such as the cleared list, stays
                // in place.
                AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        // --------------------------------

        public bool CheckAlleQSTAnzahlTageVorhanden()
        {
            // Starts as false, so a missing parent page or an exception both report the page as
            // not complete.
            bool bResult = false;
            try
            {
                AALGlobal.SetMouseCursorToWait();
                // Reads the list through the parent's reference to the QST page rather than
                // through this instance; the two are the same list only when the parent holds this
                // object.
                if (ParentViewModel != null && ParentViewModel.MLohnlaufAssistentQSTViewModel != null)
                {
                    // No QST employees counts as complete, so such a run does not block Next.
                    if (ParentViewModel.MLohnlaufAssistentQSTViewModel.ListMitarbeiterQST == null || ParentViewModel.MLohnlaufAssistentQSTViewModel.ListMitarbeiterQST.Count == 0)
                    {
                        bResult = true;
                    }
                    else
                    {
                        //Check auf 'leere' Einträge in QST-ListeMitarbeiterQST
                        if (ParentViewModel.MLohnlaufAssistentQSTViewModel.ListMitarbeiterQST?.Where(w => w.AnzahlEffektiveTage == null || w.AnzahlTageMax == null || w.AnzahlEffektiveTage > w.AnzahlTageMax || w.AnzahlTageMax < w.AnzahlEffektiveTage).Count() == 0)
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
    }
}

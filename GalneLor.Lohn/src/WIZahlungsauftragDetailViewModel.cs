/*
 * Drives the dialog that creates or edits a payment order from a set of payouts. The caller sets
 * the Start properties, then LoadedCommand runs OnLoaded, which reads the active debit accounts
 * and takes the start payouts into a new ListAuszahlung. SpeichernCommand copies the dialog fields
 * onto the order. It then hands the order, with the payouts split by origin, to the static
 * ZahlungsauftragSpeichern, which writes the order and links the payouts to it. Schliessen ends
 * the dialog through the owner window, and the view calls AOCleanup before it drops its
 * DataContext.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Payment order dialog of the payouts screen (UCLohnAuszahlungView, StartZahlungsauftragDetail):
    /// a new order from the selected released payouts, or an existing order. Saving writes the
    /// order (status Bereit, number of payments, total, debit account, advice) and attaches the
    /// payouts and advances to it (status in payment order).
    /// </summary>
    public class WIZahlungsauftragDetailViewModel : ObservableRecipient, IAOCleanup
    {
        public WIZahlungsauftragDetailViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            // Saving needs a debit account and at least one payout. The lambda is checked again
            // only when NotifyCanExecuteChanged is raised, which the account setter and OnLoaded
            // do.
            SpeichernCommand = new RelayCommand(SpeichernExecute, () => SelectedBelastungsKonto != null && ListAuszahlung.Count > 0);
            AbbruchCommand = new RelayCommand(() => Schliessen(false));
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand SpeichernCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }

        /// <summary>
        /// These are set by the caller before the window loads, and OnLoaded reads them once. A
        /// null StartZahlungsAuftrag means a new order.
        /// </summary>
        public AMAMOLOZahlungsAuftrag StartZahlungsAuftrag { get; set; }
        public List<AALStrukAuszahlung> StartListSelektierteAuszahlungen { get; set; } = new List<AALStrukAuszahlung>();
        public Window StartOwnerWindow { get; set; }

        public string Titel => StartZahlungsAuftrag == null ? AOResource.TXT_Zahlungsauftrag_Erstellen : AOResource.TXT_Zahlungsauftrag_Aendern;
        public string FontFamily => AALGlobal.GLBenutzerKonfigurationen.FontFamily;

        private string _bezeichnung = string.Empty;
        public string Bezeichnung
        {
            get => _bezeichnung;
            set => SetProperty(ref _bezeichnung, value);
        }

        public ObservableCollection<AALStrukAuszahlung> ListAuszahlung { get; private set; } = new ObservableCollection<AALStrukAuszahlung>();

        public ObservableCollection<AMAMOLOFinanzInstitutKonto> ListBelastungsKonto { get; private set; } = new ObservableCollection<AMAMOLOFinanzInstitutKonto>();

        private AMAMOLOFinanzInstitutKonto _selectedBelastungsKonto;
        public AMAMOLOFinanzInstitutKonto SelectedBelastungsKonto
        {
            get => _selectedBelastungsKonto;
            set { if (SetProperty(ref _selectedBelastungsKonto, value)) SpeichernCommand.NotifyCanExecuteChanged(); }
        }

        /// <summary>
        /// This default advice setting is kept for an existing order whose stored value is null
        /// (see OnLoaded).
        /// </summary>
        private int _avisierungsSteuerung = (int)AMAMOLOZahlungsAuftrag.AMAMOEnumAvisierungsSteuerung.EinzelKeineAnzeige;
        public int AvisierungsSteuerung
        {
            get => _avisierungsSteuerung;
            set => SetProperty(ref _avisierungsSteuerung, value);
        }

        /// <summary>
        /// Sums Betrag with null counted as 0, e.g. 1000, null and 250.50 give 1250.50; the sum is
        /// computed on each read, and only OnLoaded announces it.
        /// </summary>
        public decimal TotalBetrag => ListAuszahlung.Sum(s => s.Betrag.GetValueOrDefault());

        /// <summary>The saved order; null until Speichern succeeded.</summary>
        public AMAMOLOZahlungsAuftrag ZahlungsAuftrag { get; private set; }

        /// <summary>
        /// Reads the active accounts of the company to debit and takes the payouts over.
        /// </summary>
        public void OnLoaded()
        {
            try
            {
                using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                // Both lists are replaced by new instances rather than filled, and their setters
                // raise no change, so the property changes are raised by hand below.
                ListBelastungsKonto = new ObservableCollection<AMAMOLOFinanzInstitutKonto>(AMADBLOFinanzInstitutKonto.SelectAllAktiven(lContext));
                ListAuszahlung = new ObservableCollection<AALStrukAuszahlung>(StartListSelektierteAuszahlungen ?? new List<AALStrukAuszahlung>());
                if (StartZahlungsAuftrag != null)
                {
                    Bezeichnung = StartZahlungsAuftrag.AMAZABezeichnung;
                    // A null stored setting keeps the current default.
                    AvisierungsSteuerung = StartZahlungsAuftrag.AMAZAAvisierungsSteuerung ?? AvisierungsSteuerung;
                    // The account is matched by ID among the active accounts only; if the order's
                    // account is not active, this is null and saving stays disabled until another
                    // account is picked.
                    SelectedBelastungsKonto = ListBelastungsKonto.FirstOrDefault(f => f.AMAFIKID == StartZahlungsAuftrag.AMAFIKID);
                }
                else
                {
                    // The date is today's, in the current culture's short date format.
                    Bezeichnung = AOResource.TXT_Zahlungsauftrag + " " + DateTime.Today.ToString("d");
                    // Prefers the account flagged as default, else the first one, else null when
                    // no account is active.
                    SelectedBelastungsKonto = ListBelastungsKonto.FirstOrDefault(f => f.AMAFIKDefault == true) ?? ListBelastungsKonto.FirstOrDefault();
                }
                OnPropertyChanged(nameof(ListBelastungsKonto));
                OnPropertyChanged(nameof(ListAuszahlung));
                OnPropertyChanged(nameof(TotalBetrag));
                // CanExecute reads ListAuszahlung.Count, which raises no change here, so the
                // command is queried again by hand.
                SpeichernCommand.NotifyCanExecuteChanged();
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

        public void SpeichernExecute()
        {
            try
            {
                // An existing order is changed on the caller's own object, so its fields take the
                // new values even if the save below fails; a new order starts as Bereit with today
                // as creation date.
                AMAMOLOZahlungsAuftrag lAuftrag = StartZahlungsAuftrag ?? new AMAMOLOZahlungsAuftrag
                {
                    AMAZAErstellungsDatum = DateTime.Today,
                    AMAZAStatus = (int)AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Bereit
                };
                lAuftrag.AMAZABezeichnung = Bezeichnung;
                lAuftrag.AMAFIKID = SelectedBelastungsKonto?.AMAFIKID;
                lAuftrag.AMAZAAvisierungsSteuerung = AvisierungsSteuerung;
                // True only when there is more than one distinct payout date, e.g. two payouts on
                // the same day give one date and false.
                lAuftrag.AMAZAUnterschiedlicheAuszahlungsdaten = ListAuszahlung.Select(s => s.AuszahlungsDatum).Distinct().Count() > 1;
                // Payroll payouts pass their LohndatenMitarbeiterAuszahlung and advances their
                // MitarbeiterVorschuss; an entry with another origin or without its linked object
                // is left out, so it is neither counted nor attached.
                ZahlungsAuftrag = ZahlungsauftragSpeichern(lAuftrag, StartZahlungsAuftrag == null,
                    ListAuszahlung.Where(w => w.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Lohnabrechnung && w.LohndatenMitarbeiterAuszahlung != null).Select(s => s.LohndatenMitarbeiterAuszahlung).ToList(),
                    ListAuszahlung.Where(w => w.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Vorschuss && w.MitarbeiterVorschuss != null).Select(s => s.MitarbeiterVorschuss).ToList());
                // Reached only when saving did not throw; on an exception the error is logged, the
                // dialog stays open and ZahlungsAuftrag stays null.
                Schliessen(true);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Writes the order (new: inserted with a new number) with the number of payments and the
        /// total of the payouts and advances, and attaches them to it (status in payment order).
        /// </summary>
        public static AMAMOLOZahlungsAuftrag ZahlungsauftragSpeichern(AMAMOLOZahlungsAuftrag pAuftrag, bool pNeu,
            List<AMAMOLOLohndatenMitarbeiterAuszahlung> pListLohnAuszahlung, List<AMAMOLOMitarbeiterVorschuss> pListVorschuss)
        {
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
            // Count and total come from the two lists passed in, e.g. payouts of 1000 and 2000
            // plus one advance of 500 give 3 payments and 3500; a null amount counts as 0.
            pAuftrag.AMAZAAnzahlZahlungen = pListLohnAuszahlung.Count + pListVorschuss.Count;
            pAuftrag.AMAZATotalBetragFW = pListLohnAuszahlung.Sum(s => s.AMALMAAuszahlungsBetrag.GetValueOrDefault()) + pListVorschuss.Sum(s => s.AMAMVBetrag.GetValueOrDefault());
            // A new order is replaced by the object Insert returns, and the loops below read the
            // ID from that object.
            if (pNeu)
                pAuftrag = AMADBLOZahlungsAuftrag.Insert(lContext, pAuftrag);
            else
                AMADBLOZahlungsAuftrag.Update(lContext, pAuftrag, false);
            // The order is saved before the loops, so the ID copied into each payout and advance
            // is the one the saved order carries.
            lContext.SaveChanges();

            foreach (AMAMOLOLohndatenMitarbeiterAuszahlung lAuszahlung in pListLohnAuszahlung)
            {
                lAuszahlung.AMAZAZahlungsAuftragID = pAuftrag.AMAZAZahlungsAuftragID;
                lAuszahlung.AMALMAStatus = (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.InZahlauftrag;
                AMADBLOLohndatenMitarbeiterAuszahlung.Update(lContext, lAuszahlung, false);
            }
            foreach (AMAMOLOMitarbeiterVorschuss lVorschuss in pListVorschuss)
            {
                lVorschuss.AMAZAZahlungsAuftragID = pAuftrag.AMAZAZahlungsAuftragID;
                // Advances take their status value from the payout status enum.
                lVorschuss.AMAMVAuszahlungsStatus = (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.InZahlauftrag;
                AMADBLOMitarbeiterVorschuss.Update(lContext, lVorschuss, false);
            }
            lContext.SaveChanges();
            return pAuftrag;
        }

        private void Schliessen(bool pDialogResult)
        {
            // Does nothing without a loaded owner window; otherwise it sets the dialog result and
            // closes the window.
            if (StartOwnerWindow != null && StartOwnerWindow.IsLoaded)
            {
                StartOwnerWindow.DialogResult = pDialogResult;
                StartOwnerWindow.Close();
            }
        }

        public void AOCleanup()
        {
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}

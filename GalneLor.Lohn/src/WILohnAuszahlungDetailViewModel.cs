/*
 * Sets the payment way of one payout, or of one advance, that has none yet. OnLoaded loads the
 * employee's payment ways and preselects the first. Save writes the chosen way's ID onto the
 * payout line, or else onto the advance, commits it and closes the owner window with DialogResult
 * true. Cancel closes it with false. StartStrukAuszahlung and StartOwnerWindow must be set before
 * LoadedCommand runs.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Payment-way dialog of the payouts screen (UCLohnAuszahlungView, StartZahlwegAnpassenDetail):
    /// a payout or advance without a payment way gets one of the employee's active payment ways.
    /// </summary>
    public class WILohnAuszahlungDetailViewModel : ObservableRecipient, IAOCleanup
    {
        public WILohnAuszahlungDetailViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            // Save stays disabled while nothing is selected, and the SelectedZahlweg setter
            // re-evaluates it.
            SpeichernCommand = new RelayCommand(SpeichernExecute, () => SelectedZahlweg != null);
            AbbruchCommand = new RelayCommand(() => Schliessen(false));
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand SpeichernCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }

        public AALStrukAuszahlung StartStrukAuszahlung { get; set; }
        public Window StartOwnerWindow { get; set; }

        public string Titel => AOResource.BUT_Zahlweg_Anpassen;
        public string FontFamily => AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        /// <summary>
        /// Example: number 17 and amount 1234.5 give "17 - &lt;name&gt;, 1,234.50", with the
        /// separators of the current culture. A null amount leaves a trailing ", ".
        /// </summary>
        public string Text => StartStrukAuszahlung == null ? string.Empty
            : StartStrukAuszahlung.Personalnummer + " - " + StartStrukAuszahlung.MitarbeiterName + ", " + StartStrukAuszahlung.Betrag?.ToString("#,##0.00");

        public ObservableCollection<AMAMOLOMitarbeiterAuszahlung> ListZahlweg { get; private set; } = new ObservableCollection<AMAMOLOMitarbeiterAuszahlung>();

        private AMAMOLOMitarbeiterAuszahlung _selectedZahlweg;
        public AMAMOLOMitarbeiterAuszahlung SelectedZahlweg
        {
            get => _selectedZahlweg;
            set { if (SetProperty(ref _selectedZahlweg, value)) SpeichernCommand.NotifyCanExecuteChanged(); }
        }

        /// <summary>
        /// The payout line wins over the advance. The result is 0 when neither is set, and the
        /// query below then runs with ID 0.
        /// </summary>
        private int MitarbeiterID => StartStrukAuszahlung?.LohndatenMitarbeiterAuszahlung?.AMAMIMitarbeiterID ?? StartStrukAuszahlung?.MitarbeiterVorschuss?.AMAMIMitarbeiterID ?? 0;

        public void OnLoaded()
        {
            try
            {
                using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                // The list is replaced rather than filled, and the property has no notifying
                // setter, so the change is announced by hand.
                ListZahlweg = new ObservableCollection<AMAMOLOMitarbeiterAuszahlung>(AMADBLOMitarbeiterAuszahlung.SelectAll(lContext, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = MitarbeiterID }, true));
                OnPropertyChanged(nameof(ListZahlweg));
                // An empty list leaves the selection null, which keeps Save disabled.
                SelectedZahlweg = ListZahlweg.FirstOrDefault();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // The cursor is reset even when loading fails.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        public void SpeichernExecute()
        {
            if (StartStrukAuszahlung == null || SelectedZahlweg == null)
                return;
            try
            {
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                    // The object is changed in place before the update. If the update or the
                    // commit throws, the caller's payout still holds the new ID.
                    if (StartStrukAuszahlung.LohndatenMitarbeiterAuszahlung != null)
                    {
                        StartStrukAuszahlung.LohndatenMitarbeiterAuszahlung.AMAMAAuszahlungsID = SelectedZahlweg.AMAMAAuszahlungsID;
                        AMADBLOLohndatenMitarbeiterAuszahlung.Update(lContext, StartStrukAuszahlung.LohndatenMitarbeiterAuszahlung, false);
                    }
                    else if (StartStrukAuszahlung.MitarbeiterVorschuss != null)
                    {
                        StartStrukAuszahlung.MitarbeiterVorschuss.AMAMAAuszahlungsID = SelectedZahlweg.AMAMAAuszahlungsID;
                        AMADBLOMitarbeiterVorschuss.Update(lContext, StartStrukAuszahlung.MitarbeiterVorschuss, false);
                    }
                    lContext.SaveChanges();
                }
                // The dialog closes only after a successful commit; on an exception it stays open.
                Schliessen(true);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        private void Schliessen(bool pDialogResult)
        {
            // Setting DialogResult is allowed only on a window opened with ShowDialog. A window
            // that is not loaded is left untouched.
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

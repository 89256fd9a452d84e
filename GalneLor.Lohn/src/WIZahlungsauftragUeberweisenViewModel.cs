/*
 * Drives the dialog that transmits a saved payment order. UeberweisenExecute has the payment file
 * created for the start order and, unless creation reports an abort, calls Uebermittelt.
 * Uebermittelt marks the order as transmitted and all its payouts and advances as paid, in one
 * save. An abort leaves the order unchanged and shows the collected messages in Meldungen instead.
 * Uebermittelt is static and works only on the order passed in.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Transfer dialog of a payment order (UCLohnAuszahlungViewModel, StartZahlungsauftragUeberweisen):
    /// writes the order as pain.001 file (AOLOZahlungsauftrag, the user picks the file) and then
    /// marks the order as transmitted and its payouts and advances as paid.
    /// </summary>
    public class WIZahlungsauftragUeberweisenViewModel : ObservableRecipient, IAOCleanup
    {
        public WIZahlungsauftragUeberweisenViewModel()
        {
            // Transfer is enabled only when a start order is set.
            UeberweisenCommand = new RelayCommand(UeberweisenExecute, () => StartZahlungsAuftrag != null);
            AbbruchCommand = new RelayCommand(() => Schliessen(false));
        }

        public RelayCommand UeberweisenCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }

        public AMAMOLOZahlungsAuftrag StartZahlungsAuftrag { get; set; }
        public Window StartOwnerWindow { get; set; }

        public string Titel => AOResource.TXT_Zahlungsauftrag_ueberweisen;
        public string FontFamily => AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        /// <summary>
        /// Shows the designation, the number of payments and the total in the current culture's
        /// number format, e.g. Lohn Januar (5, 3,500.00); a null total leaves the part after the
        /// comma empty.
        /// </summary>
        public string Text => StartZahlungsAuftrag == null ? string.Empty
            : StartZahlungsAuftrag.AMAZABezeichnung + " (" + StartZahlungsAuftrag.AMAZAAnzahlZahlungen + ", " + StartZahlungsAuftrag.AMAZATotalBetragFW?.ToString("#,##0.00") + ")";

        /// <summary>Messages of the last file generation that was aborted.</summary>
        public string Meldungen { get; private set; } = string.Empty;

        public void UeberweisenExecute()
        {
            if (StartZahlungsAuftrag == null)
                return;
            AALStrukVerarbeitung lVerarbeitung = AOLOZahlungsauftrag.Create_AuszahlungsXML_pain_001(StartZahlungsAuftrag.AMAZABezeichnung, StartZahlungsAuftrag);
            // Only an explicit true aborts; false or null go on to mark the order as transmitted.
            if (lVerarbeitung.Abbruch == true)
            {
                // Meldungen has a private setter without notification, so the change is raised by
                // hand; the dialog stays open and the order is left as it was.
                Meldungen = string.Join(Environment.NewLine, lVerarbeitung.ListMessages);
                OnPropertyChanged(nameof(Meldungen));
                return;
            }
            // Uebermittelt logs its own exceptions instead of throwing, so the dialog closes with
            // true even when the status update failed.
            Uebermittelt(StartZahlungsAuftrag);
            Schliessen(true);
        }

        /// <summary>
        /// After the file is written: the order is transmitted (today), its payouts and advances
        /// are paid.
        /// </summary>
        public static void Uebermittelt(AMAMOLOZahlungsAuftrag pZahlungsAuftrag)
        {
            try
            {
                using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                pZahlungsAuftrag.AMAZAStatus = (int)AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Uebermittelt;
                // Stores the current date and time.
                pZahlungsAuftrag.AMAZAUebermittlungsDatum = DateTime.Now;
                AMADBLOZahlungsAuftrag.Update(lContext, pZahlungsAuftrag, false);
                // The order's payouts and advances get status Ausbezahlt, and the single
                // SaveChanges below writes them together with the order.
                AMADBLOLohndatenMitarbeiterAuszahlung.UpdateStatusEinesZahlungsauftrag(lContext, pZahlungsAuftrag, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausbezahlt);
                AMADBLOMitarbeiterVorschuss.UpdateStatusEinesZahlungsauftrag(lContext, pZahlungsAuftrag, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausbezahlt);
                lContext.SaveChanges();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        private void Schliessen(bool pDialogResult)
        {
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

/*
 * Edits the two manual corrections of one basis line after exit. OnLoaded copies the line's
 * corrections into the fields. Save writes them back into the same detail object the caller
 * passed, recomputes the relevant values, looks up the basis and wage types and sends two refresh
 * messages and then the close message. Cancel only sends the close message with Abbruch, so the
 * detail object stays untouched.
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
using System.ComponentModel;
using System.Diagnostics;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Dialog of one basis line of an employee after exit (UCLohnNachAustrittMitarbeiterViewModel,
    /// MitarbeiterBasenAendern): the manual corrections of basis and wage. Saving recomputes the
    /// relevant values (prior year + current year + correction) and tells the wizard page to put
    /// them into the employee's row.
    /// </summary>
    public class WILohnNachAustrittMitarbeiterDetailViewModel : ObservableRecipient, IAOCleanup
    {
        public WILohnNachAustrittMitarbeiterDetailViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            // The command does nothing, so closing never asks about unsaved corrections.
            CloseCommand = new RelayCommand<CancelEventArgs>(e => { });
            SpeichernCommand = new RelayCommand(SpeichernExecute);
            AbbruchCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new CloseWILohnNachAustrittMitarbeiterDetailViewMessage(MessageEnumCloseAction.Abbruch)));
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        public RelayCommand SpeichernCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }

        /// <summary>
        /// Only passed on, in the correction message.
        /// </summary>
        public AMAMOLOMitarbeiter StartMitarbeiter { get; set; }
        public AALStrukMitarbeiterLABasenDetail StartMitarbeiterLABasenDetail { get; set; }

        /// <summary>
        /// Example: type 5000 gives the resource text followed by " 5000 - " and the type's
        /// description.
        /// </summary>
        public string Titel => StartMitarbeiterLABasenDetail == null ? AOResource.TXT_Mitarbeiterlohn_Basen
            : AOResource.TXT_Mitarbeiterlohn_Basen + " " + StartMitarbeiterLABasenDetail.LohnartNr + " - " + StartMitarbeiterLABasenDetail.LohnartBezeichnung;
        public string FontFamily => AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        public double Opacity => 1;

        private decimal? _korrekturBasis;
        public decimal? KorrekturBasis
        {
            get => _korrekturBasis;
            set => SetProperty(ref _korrekturBasis, value);
        }

        private decimal? _korrekturLohn;
        public decimal? KorrekturLohn
        {
            get => _korrekturLohn;
            set => SetProperty(ref _korrekturLohn, value);
        }

        private void OnLoaded()
        {
            // Without a detail line both fields stay null, and Save then does nothing.
            KorrekturBasis = StartMitarbeiterLABasenDetail?.WertManuelleKorrekturBasis;
            KorrekturLohn = StartMitarbeiterLABasenDetail?.WertManuelleKorrekturLohn;
            AALGlobal.SetMouseCursorToNull();
        }

        public void SpeichernExecute()
        {
            AALStrukMitarbeiterLABasenDetail lDetail = StartMitarbeiterLABasenDetail;
            if (lDetail == null)
                return;
            try
            {
                // An empty field counts as 0. Example: prior year 1000, current year 2000 and
                // correction -500 give a relevant value of 2500; a missing prior-year value counts
                // as 0.
                lDetail.WertManuelleKorrekturBasis = KorrekturBasis.GetValueOrDefault();
                lDetail.WertManuelleKorrekturLohn = KorrekturLohn.GetValueOrDefault();
                lDetail.WertRelevantBasis = lDetail.WertVJBasis.GetValueOrDefault() + lDetail.WertJahrBasis.GetValueOrDefault() + lDetail.WertManuelleKorrekturBasis.GetValueOrDefault();
                lDetail.WertRelevantLohn = lDetail.WertVJLohn.GetValueOrDefault() + lDetail.WertJahrLohn.GetValueOrDefault() + lDetail.WertManuelleKorrekturLohn.GetValueOrDefault();

                // The page's grid shows the basis and wage under the wage types the line is
                // computed from.
                AALStrukMitarbeiterBasenDetailKorrektur lKorrektur = new AALStrukMitarbeiterBasenDetailKorrektur { Mitarbeiter = StartMitarbeiter };
                // Without a wage type, both types stay null, but the amounts are still sent.
                if (lDetail.Lohnart != null)
                {
                    using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                    // The types are looked up in the line's year. A missing number becomes 0.
                    lKorrektur.LohnartBasis = AMADBLOLohnart.SelectOne(lContext, new AMAMOLOLohnart { AMAKJJahr = lDetail.Lohnart.AMAKJJahr, AMALALohnartNr = lDetail.Lohnart.AMALABerechnungsBasisLANr.GetValueOrDefault() });
                    lKorrektur.LohnartLohn = AMADBLOLohnart.SelectOne(lContext, new AMAMOLOLohnart { AMAKJJahr = lDetail.Lohnart.AMAKJJahr, AMALALohnartNr = lDetail.Lohnart.AMALABerechnungsLohnLANr.GetValueOrDefault() });
                }
                lKorrektur.BetragBasis = lDetail.WertRelevantBasis;
                lKorrektur.BetragLohn = lDetail.WertRelevantLohn;

                // The first message carries the correction. The second has no payload and
                // refreshes the focused row. Both run before the close.
                WeakReferenceMessenger.Default.Send(new RefreshFocusedRowUCLohnlaufAssistentLohnNachAustrittViewMessage(lKorrektur));
                WeakReferenceMessenger.Default.Send(new RefreshFocusedRowUCLohnNachAustrittMitarbeiterViewMessage());
                WeakReferenceMessenger.Default.Send(new CloseWILohnNachAustrittMitarbeiterDetailViewMessage(MessageEnumCloseAction.Close));
            }
            catch (Exception ex)
            {
                // On failure the dialog stays open. The detail object may already hold the new
                // values, because it is changed before the lookups.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        public void AOCleanup()
        {
            // OnDeactivated is called after the explicit unregister.
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}

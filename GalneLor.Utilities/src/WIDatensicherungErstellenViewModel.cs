/*
 * Backup dialog: on Loaded it lists every client of the application database with its active
 * modules, preselected according to StartDatensicherungsArt. Once a target folder is entered,
 * OnErstellen passes the chosen clients, folder and file name to the progress window
 * WIDatensicherungErstellenAusfuehrenView and shows it modally. It then copies that window's
 * Result and closes this dialog with Close on success, otherwise with Abbruch.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities.AOMessage;
using System.Windows;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Backup dialog opened by AOUDatensicherung.MandantDatensicherungErstellenDialog: offers the clients of the
    /// application database (each with its modules) and the target folder, then runs the backup in
    /// WIDatensicherungErstellenAusfuehrenView and keeps its result.
    /// </summary>
    public partial class WIDatensicherungErstellenViewModel : ObservableRecipient, IAOCleanup
    {
        public WIDatensicherungErstellenViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            // Enabled only with a non-empty target folder; the DatenSicherungsPfad setter
            // re-evaluates it.
            ErstellenCommand = new RelayCommand(OnErstellen, () => !string.IsNullOrEmpty(DatenSicherungsPfad));
            AbbrechenCommand = new RelayCommand(() => Messenger.Send(new CloseWIDatensicherungErstellenViewMessage(MessageEnumCloseAction.Abbruch)));
        }

        public RelayCommand LoadedCommand { get; }
        public RelayCommand ErstellenCommand { get; }
        public RelayCommand AbbrechenCommand { get; }

        public AALStrukDatensicherungErstellen.AALEnumDatensicherungArt StartDatensicherungsArt { get; set; }
        public Window StartOwnerWindow { get; set; }

        /// <summary>
        /// Replaced as a whole in OnLoaded; the setter raises no notification, hence the explicit
        /// OnPropertyChanged there.
        /// </summary>
        public List<AALStrukDatensicherungErstellenAuswahlMandant> ListAuswahlMandant { get; set; } = new();

        private string mDatenSicherungsPfad = string.Empty;
        public string DatenSicherungsPfad
        {
            get => mDatenSicherungsPfad;
            set { if (SetProperty(ref mDatenSicherungsPfad, value)) ErstellenCommand.NotifyCanExecuteChanged(); }
        }

        /// <summary>
        /// The timestamp (yyyyMMdd_HHmmss) is taken when the view model is built, while the backup
        /// date in OnErstellen is taken later, at the click.
        /// </summary>
        public string DatenSicherungsDateiName { get; set; } = $"Datensicherung_{DateTime.Now:yyyyMMdd_HHmmss}";

        private AALStrukError mResult;
        public AALStrukError Result { get => mResult; set => SetProperty(ref mResult, value); }

        /// <summary>
        /// FontFamily and ZoomValue are set in OnLoaded without change notification.
        /// </summary>
        public string FontFamily { get; set; }
        public double ZoomValue { get; set; } = 1;

        /// <summary>Lists the clients; with a single-client backup only the open client is chosen.</summary>
        private void OnLoaded()
        {
            // Null when no user configuration is loaded.
            FontFamily = AALGlobal.GLBenutzerKonfigurationen?.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;
            ListAuswahlMandant = GetListAuswahlMandant(StartDatensicherungsArt);
            OnPropertyChanged(nameof(ListAuswahlMandant));
        }

        public static List<AALStrukDatensicherungErstellenAuswahlMandant> GetListAuswahlMandant(AALStrukDatensicherungErstellen.AALEnumDatensicherungArt pArt)
        {
            var list = new List<AALStrukDatensicherungErstellenAuswahlMandant>();
            // Opens its own application context on the global connection string and disposes it
            // after the loop.
            using (AOApplikationContextCore ctx = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                foreach (AAPMOMandant m in AAPDBMandant.SelectAll(ctx))
                {
                    // Every client is preselected unless the type is EinMandant; then only the one
                    // whose ID equals the open client's ID is preselected.
                    bool selektiert = pArt != AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.EinMandant || m.AAPMAMandantID == AALGlobal.GLAktuelleMandantenID;
                    var item = new AALStrukDatensicherungErstellenAuswahlMandant() { Mandant = m, Selektion = selektiert, Bezeichnung = m.AAPMAFirmenname };
                    // The multi-client backup reads each client's DB version in its preparation pass; the single
                    // backup reads the open client's here, else only its header row is saved.
                    if (pArt == AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.EinMandant && selektiert) item.MandantDBVersion = AMADBParameter.GetMandantDBParameter("MADBVE");
                    // Lohn and Fibu entries are added only when their flag is true, each starting
                    // with the client's selection; a client with neither gets an empty module
                    // list.
                    if (m.AAPMAModulLohnAktiv == true) item.ListModule.Add(new AALStrukDatensicherungErstellenAuswahlModul() { Modul = AALGlobal.AALModul.Lohn, Selektion = selektiert, Bezeichnung = AALGlobal.AALModul.Lohn.ToString() });
                    if (m.AAPMAModulFibuAktiv == true) item.ListModule.Add(new AALStrukDatensicherungErstellenAuswahlModul() { Modul = AALGlobal.AALModul.Fibu, Selektion = selektiert, Bezeichnung = AALGlobal.AALModul.Fibu.ToString() });
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>Runs the backup of the chosen clients into the folder in the progress dialog.</summary>
        private void OnErstellen()
        {
            // A client goes into the backup if it or any of its modules is selected, so an
            // unticked client with Lohn ticked is still included.
            var wStart = new AALStrukDatensicherungErstellen()
            {
                DatenSicherungsDatum = DateTime.Now,
                DatenSicherungsPfad = DatenSicherungsPfad,
                DatenSicherungsDateiName = DatenSicherungsDateiName,
                DatenSicherungsArt = (int)StartDatensicherungsArt,
                ListAuswahlMandant = ListAuswahlMandant.Where(w => w.Selektion == true || w.ListModule.Any(a => a.Selektion == true)).ToList(),
            };

            var wWindow = new WIDatensicherungErstellenAusfuehrenView();
            var wVM = new WIDatensicherungErstellenAusfuehrenViewModel() { StartDatensicherungErstellenAngaben = wStart, StartOwnerWindow = wWindow };
            wWindow.Owner = StartOwnerWindow;
            wWindow.DataContext = wVM;
            // ShowDialog blocks until the progress window closes; AOCleanup afterwards removes
            // that window's close-message registration.
            wWindow.ShowDialog();
            wWindow.AOCleanup();

            // A null Result, or one with Error true, closes this dialog with Abbruch; only a
            // Result whose Error is not true gives Close.
            Result = wVM.Result;
            Messenger.Send(new CloseWIDatensicherungErstellenViewMessage(Result != null && Result.Error != true ? MessageEnumCloseAction.Close : MessageEnumCloseAction.Abbruch));
        }

        public void AOCleanup()
        {
            // Removes this view model's message registrations; the view's AOCleanup forwards to it
            // through DataContext.
            Messenger.UnregisterAll(this);
        }
    }
}

/*
 * Restore dialog: the user enters the path of a backup zip, and OnDateiLesen reads its Info.xml
 * into Info. InfoText then shows either the parsed content or the read error. Restoring is enabled
 * only once Info holds no error. OnZurueckHolen then passes the archive, the backup type and
 * database version from Info and the selected clients to WIDatensicherungErstellenAusfuehrenView,
 * shows it modally, and closes this dialog with Close on success, otherwise with Abbruch.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Global;
using GalneLor.Utilities.AOMessage;
using System.Windows;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Restore dialog opened by AOUDatensicherung.MandantDatensicherungZurueckHolenDialog: reads the info file of the
    /// chosen backup zip, offers its clients, then restores them in WIDatensicherungErstellenAusfuehrenView and keeps
    /// its result.
    /// </summary>
    public partial class WIDatensicherungZurueckHolenViewModel : ObservableRecipient, IAOCleanup
    {
        public WIDatensicherungZurueckHolenViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            DateiLesenCommand = new RelayCommand(OnDateiLesen, () => !string.IsNullOrEmpty(DatenSicherungsPfadUndDateiName));
            // Also requires the backup's info to have been read; the Info setter re-evaluates this
            // command.
            ZurueckHolenCommand = new RelayCommand(OnZurueckHolen, () => Info != null && Info.StrukError.Error != true);
            AbbrechenCommand = new RelayCommand(() => Messenger.Send(new CloseWIDatensicherungZurueckHolenViewMessage(MessageEnumCloseAction.Abbruch)));
        }

        public RelayCommand LoadedCommand { get; }
        public RelayCommand DateiLesenCommand { get; }
        public RelayCommand ZurueckHolenCommand { get; }
        public RelayCommand AbbrechenCommand { get; }

        public AALStrukDatensicherungErstellen.AALEnumDatensicherungArt StartDatensicherungsArt { get; set; }
        public Window StartOwnerWindow { get; set; }

        private string mDatenSicherungsPfadUndDateiName = string.Empty;
        public string DatenSicherungsPfadUndDateiName
        {
            get => mDatenSicherungsPfadUndDateiName;
            // Only the read command depends on the path; restoring depends on Info alone.
            set { if (SetProperty(ref mDatenSicherungsPfadUndDateiName, value)) DateiLesenCommand.NotifyCanExecuteChanged(); }
        }

        private AALStrukDatensicherungZurueckHolenInfo mInfo;
        /// <summary>What the backup's info file holds (date, versions, clients); InfoText shows it.</summary>
        public AALStrukDatensicherungZurueckHolenInfo Info
        {
            get => mInfo;
            // One assignment refreshes both the shown text and the restore command.
            set { if (SetProperty(ref mInfo, value)) { OnPropertyChanged(nameof(InfoText)); ZurueckHolenCommand.NotifyCanExecuteChanged(); } }
        }

        /// <summary>
        /// Three cases: no Info gives an empty text, an error gives its message, otherwise the
        /// formatted info.
        /// </summary>
        public string InfoText => Info == null ? string.Empty : Info.StrukError.Error == true ? Info.StrukError.Message : AOUDatensicherung.DatensicherungInfoToString(Info);

        private AALStrukError mResult;
        public AALStrukError Result { get => mResult; set => SetProperty(ref mResult, value); }

        public string FontFamily { get; set; }
        public double ZoomValue { get; set; } = 1;

        /// <summary>
        /// Only font and zoom are taken over here; the client list comes from the backup file in
        /// OnDateiLesen.
        /// </summary>
        private void OnLoaded()
        {
            FontFamily = AALGlobal.GLBenutzerKonfigurationen?.FontFamily;
            ZoomValue = AALGlobal.GLAktuellerZoomValue;
        }

        /// <summary>Reads the info file out of the backup zip.</summary>
        private void OnDateiLesen()
        {
            var wInfoStream = AOUDatensicherung.GetStreamFromDatenSicherung(DatenSicherungsPfadUndDateiName, "Info.xml", "<backup-archive-password>", (int)StartDatensicherungsArt, true);
            // On a read error Info becomes an empty object carrying only that error, so InfoText
            // shows the message and restoring stays disabled.
            Info = wInfoStream.StrukError.Error == true
                ? new AALStrukDatensicherungZurueckHolenInfo() { StrukError = wInfoStream.StrukError }
                : AOUDatensicherung.DatensicherungInfoDateiZurueckHolen(wInfoStream.XMLStream, StartDatensicherungsArt);
        }

        /// <summary>Restores the backup's chosen clients in the progress dialog.</summary>
        private void OnZurueckHolen()
        {
            // Backup type and system database version come from the backup's info, not from
            // StartDatensicherungsArt; every client whose Selektion is not false is restored.
            var wStart = new AALStrukDatensicherungZurueckHolen()
            {
                DatenSicherungsPfadUndDateiName = DatenSicherungsPfadUndDateiName,
                DatenSicherungsArt = Info.DatenSicherungsArt,
                SystemDatenbankVersion = Info.SystemDatenbankVersion,
                ListAuswahlMandant = Info.ListAuswahlMandant.Where(w => w.Selektion != false).ToList(),
            };

            var wWindow = new WIDatensicherungErstellenAusfuehrenView();
            var wVM = new WIDatensicherungErstellenAusfuehrenViewModel() { StartDatensicherungZurueckHolenAngaben = wStart, StartOwnerWindow = wWindow };
            wWindow.Owner = StartOwnerWindow;
            wWindow.DataContext = wVM;
            // Blocks until the progress window closes; that window's result decides how this
            // dialog closes.
            wWindow.ShowDialog();
            wWindow.AOCleanup();

            Result = wVM.Result;
            // A null Result or one with Error true closes with Abbruch; otherwise the dialog
            // closes with Close.
            Messenger.Send(new CloseWIDatensicherungZurueckHolenViewMessage(Result != null && Result.Error != true ? MessageEnumCloseAction.Close : MessageEnumCloseAction.Abbruch));
        }

        public void AOCleanup()
        {
            Messenger.UnregisterAll(this);
        }
    }
}

/*
 * Edits the memo text of one payroll line or one pre-entry line. The caller sets the start values
 * before the window loads. On Loaded, OnLoaded copies the memo of the start line into Text and
 * refreshes the title, the read-only flag and the save command. Saving writes Text into the memo
 * of each start line that is set, switches that line's text icon and tooltip between the "new" and
 * "change" variants, and sends the close message. Cancel only sends the close message, so the line
 * is left as it was.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Dialog of the memo text of one payroll line (UCLohndatenMitarbeiterViewModel) or one
    /// pre-entry line (UCVorerfassungViewModel). Saving puts the text on the line object the
    /// screen passed in and sets its text icon; the screen stores the line with its own save.
    /// </summary>
    public class WILohndatenZeileTextViewModel : ObservableRecipient, IAOCleanup
    {
        public WILohndatenZeileTextViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            CloseCommand = new RelayCommand<CancelEventArgs>(e => { });
            // CanExecute reads the read-only flag each time it is asked, so a change of that flag
            // needs NotifyCanExecuteChanged, as OnLoaded does.
            SpeichernCommand = new RelayCommand(SpeichernExecute, () => !StartNurAnzeigenOderNichtMutierbar);
            AbbruchCommand = new RelayCommand(() => WeakReferenceMessenger.Default.Send(new CloseWILohndatenZeileTextViewMessage(MessageEnumCloseAction.Abbruch)));
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        public RelayCommand SpeichernCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }

        public Window StartOwnerWindow { get; set; }
        public AALStrukLohndatenZeile StartLohndatenLA { get; set; }
        public AALStrukVorerfassungZeile StartVorerfassungLA { get; set; }
        public bool StartNurAnzeigenOderNichtMutierbar { get; set; }

        /// <summary>
        /// Empty or null Text gives the "new" title, any other text the "change" title; the Text
        /// setter raises no change for Titel, so the title follows the text as it stood when
        /// OnLoaded ran.
        /// </summary>
        public string Titel => string.IsNullOrEmpty(Text) ? AOResource.TXT_Lohnzeile_Text_neu : AOResource.TXT_Lohnzeile_Text_aendern;
        public string FontFamily => AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        public double Opacity => 1;
        public bool NurAnzeigenInvers => !StartNurAnzeigenOderNichtMutierbar;

        private string _text = string.Empty;
        public string Text
        {
            get => _text;
            set => SetProperty(ref _text, value);
        }

        private void OnLoaded()
        {
            // The payroll line wins when both are set; only a null memo falls through, so an empty
            // payroll memo stays empty even if the pre-entry memo has text.
            Text = StartLohndatenLA?.LohndatenLA?.AMALLMemoText ?? StartVorerfassungLA?.VorerfassungLA?.AMAVLMemoText ?? string.Empty;
            // The start values are set after construction, so the properties derived from them are
            // raised again here.
            OnPropertyChanged(nameof(Titel));
            OnPropertyChanged(nameof(NurAnzeigenInvers));
            SpeichernCommand.NotifyCanExecuteChanged();
            AALGlobal.SetMouseCursorToNull();
        }

        public void SpeichernExecute()
        {
            // For example, Text "" gives the "new" icon and tooltip, and Text "abc" gives the
            // "change" ones.
            bool lLeer = string.IsNullOrEmpty(Text);
            if (StartLohndatenLA?.LohndatenLA != null)
            {
                StartLohndatenLA.LohndatenLA.AMALLMemoText = Text;
                StartLohndatenLA.BildText = lLeer ? AOUImgResources.ImgTextNeu : AOUImgResources.ImgReportAendern;
                StartLohndatenLA.BildTextTooltip = lLeer ? AOResource.TXT_Lohnzeile_Text_neu : AOResource.TXT_Lohnzeile_Text_aendern;
            }
            // The two blocks are independent: if both start lines are set, both get the same text
            // and icon.
            if (StartVorerfassungLA?.VorerfassungLA != null)
            {
                StartVorerfassungLA.VorerfassungLA.AMAVLMemoText = Text;
                StartVorerfassungLA.BildText = lLeer ? AOUImgResources.ImgTextNeu : AOUImgResources.ImgReportAendern;
                StartVorerfassungLA.BildTextTooltip = lLeer ? AOResource.TXT_Lohnzeile_Text_neu : AOResource.TXT_Lohnzeile_Text_aendern;
            }
            // Nothing is written to the database here; the line object now carries the text.
            WeakReferenceMessenger.Default.Send(new CloseWILohndatenZeileTextViewMessage(MessageEnumCloseAction.Close));
        }

        public void AOCleanup()
        {
            // Called from the window's AOCleanup before the window drops its own registration and
            // DataContext.
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}

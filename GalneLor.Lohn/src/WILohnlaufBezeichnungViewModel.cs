/*
 * Changes the description stored on a payroll run's header. The caller sets StartLohndatenKopf
 * before the window loads; setting it also enables saving. OnLoaded copies the header's
 * description into Bezeichnung. Saving puts Bezeichnung on the header, updates it through a new
 * tenant database context, then sends the reload message to the run list and the close message.
 * Cancel only sends the close message.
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
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Dialog that changes the description of a payroll run (UCLohnverarbeitungViewModel,
    /// Bezeichnung). Saving writes the header and tells the run list to reload.
    /// </summary>
    public class WILohnlaufBezeichnungViewModel : ObservableRecipient, IAOCleanup
    {
        public WILohnlaufBezeichnungViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            // Saving needs a header; the header's setter refreshes this condition.
            SpeichernCommand = new RelayCommand(SpeichernExecute, () => StartLohndatenKopf != null);
            AbbruchCommand = new RelayCommand(AbbruchExecute);
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand SpeichernCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }

        public Window StartOwnerWindow { get; set; }

        public const string StartLohndatenKopfPropertyName = "StartLohndatenKopf";
        private AMAMOLOLohndatenKopf _startLohndatenKopf;
        public AMAMOLOLohndatenKopf StartLohndatenKopf
        {
            get { return _startLohndatenKopf; }
            // Assigning the same header again raises nothing; a new one raises its change and
            // re-evaluates Save.
            set { if (_startLohndatenKopf == value) return; _startLohndatenKopf = value; OnPropertyChanged(StartLohndatenKopfPropertyName); SpeichernCommand.NotifyCanExecuteChanged(); }
        }

        public const string BezeichnungPropertyName = "Bezeichnung";
        private string _bezeichnung = string.Empty;
        public string Bezeichnung
        {
            get { return _bezeichnung; }
            set { if (_bezeichnung == value) return; _bezeichnung = value; OnPropertyChanged(BezeichnungPropertyName); }
        }

        public const string TitelPropertyName = "Titel";
        private string _titel = AOResource.BUT_Lohnlauf_Bezeichnung_Aendern;
        public string Titel
        {
            get { return _titel; }
            set { if (_titel == value) return; _titel = value; OnPropertyChanged(TitelPropertyName); }
        }

        public const string FontFamilyPropertyName = "FontFamily";
        /// <summary>
        /// Read once at construction and read again in OnLoaded, so a configuration change in
        /// between is picked up.
        /// </summary>
        private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
        public string FontFamily
        {
            get { return _fontFamily; }
            set { if (_fontFamily == value) return; _fontFamily = value; OnPropertyChanged(FontFamilyPropertyName); }
        }

        private void OnLoaded()
        {
            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            // A null header or a null description both give an empty text box.
            Bezeichnung = StartLohndatenKopf?.AMALKBezeichnung ?? string.Empty;
        }

        /// <summary>
        /// Writes the new description on the run's header.
        /// </summary>
        public void SpeichernExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                    // The caller's header object gets the new text before the update, so if the
                    // update or SaveChanges throws, that object still holds the new text although
                    // nothing was stored.
                    StartLohndatenKopf.AMALKBezeichnung = Bezeichnung;
                    AMADBLOLohndatenKopf.Update(lContext, StartLohndatenKopf, false);
                    lContext.SaveChanges();
                }
                // Both messages are sent only after SaveChanges returned; an exception skips them,
                // so the dialog stays open after a failed save.
                Messenger.Send(new OnChangedLOLohnlaufUCLohnverarbeitungViewModelMessage());
                // Messenger is WeakReferenceMessenger.Default (ObservableRecipient's parameterless
                // constructor), the same messenger the window registered its close handler on.
                Messenger.Send(new CloseWILohnlaufBezeichnungViewMessage(MessageEnumCloseAction.Close));
            }
            catch (Exception ex)
            {
                // The innermost exception is logged; no message reaches the view model's callers.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Runs on success and on failure, so the wait cursor never stays on.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        private void AbbruchExecute()
        {
            Messenger.Send(new CloseWILohnlaufBezeichnungViewMessage(MessageEnumCloseAction.Abbruch));
        }

        public void AOCleanup()
        {
            // Called from the window's AOCleanup.
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}

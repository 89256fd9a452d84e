/*
 * Adds to the inherited mail configuration view model a command that opens the full mail
 * configuration dialog modally over the main window and then refreshes this panel.
 */
using CommunityToolkit.Mvvm.Input;
using GalneLor.Global;
using System.Windows;

namespace GalneLor.Utilities
{
    /// <summary>
    /// The sender addresses shown in the client's code tables (UCEMailAbsenderMandantView): the
    /// user's sender addresses, edited as in the mail configuration dialog, which the panel also
    /// opens (BenutzerMailKonfigurationCommand).
    /// </summary>
    public class UCEMailAbsenderMandantViewModel : WIBenutzerMailKonfigurationViewModel, IAOCleanup
    {
        public UCEMailAbsenderMandantViewModel()
        {
            BenutzerMailKonfigurationCommand = new RelayCommand(BenutzerMailKonfigurationExecute);
        }

        public RelayCommand BenutzerMailKonfigurationCommand { get; }

        private void BenutzerMailKonfigurationExecute()
        {
            WIBenutzerMailKonfigurationView lView = new WIBenutzerMailKonfigurationView();
            // The view's own DataContext is reused when it already is that view model; otherwise a
            // new one is created and assigned.
            WIBenutzerMailKonfigurationViewModel lViewModel = lView.DataContext as WIBenutzerMailKonfigurationViewModel ?? new WIBenutzerMailKonfigurationViewModel();
            lViewModel.StartNurAnzeigen = StartNurAnzeigen;
            // Central mail configuration counts as off when no app configuration database is
            // loaded.
            lViewModel.StartMailZentraleKonfigurationAktiv = AALGlobal.GLAppKonfigurationDB != null && AALGlobal.GLAppKonfigurationDB.AAPAKMailZentraleKonfigAktiv;
            lViewModel.StartOwnerWindow = lView;
            lView.DataContext = lViewModel;
            lView.Owner = Application.Current.MainWindow;
            lView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            lView.ShowDialog();
            lView.Cleanup();
            // Runs only after the modal dialog has closed, so what was saved there shows up in
            // this panel.
            AktualisierenCommand.Execute(null);
        }

        public void AOCleanup()
        {
            Cleanup();
        }
    }
}

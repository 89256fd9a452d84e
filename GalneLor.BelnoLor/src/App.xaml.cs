using GalneLor.AALKlassen;
using GalneLor.BelnoLor.View;
using GalneLor.Global;
using GalneLor.Resources.Resources;
using System.Windows;

namespace GalneLor
{
    /// <summary>
    /// The program's start: runs the steps of <see cref="AALProgrammStart"/>, shows the
    /// initialisation wizard on the first run and then the main window.
    /// </summary>
    public partial class App : Application
    {
        private void OnStartup(object sender, StartupEventArgs e)
        {
            if (!AALProgrammStart.StartParameterSetzen(e.Args))
            {
                Shutdown();
                return;
            }

            if (!AALProgrammStart.KonfigurationLesen())
            {
                // First run: the wizard writes the configuration and creates the system and
                // application databases (and sets the database settings); closed without
                // finishing, the program ends.
                WIInitialisierungsWizardView lWizard = new WIInitialisierungsWizardView();
                lWizard.ShowDialog();
                if (string.IsNullOrEmpty(AALGlobal.GLDatenbankSystem))
                {
                    Shutdown();
                    return;
                }
            }

            string lFehler = AALProgrammStart.DatenbankenErstellenOderUpgraden();
            if (!string.IsNullOrEmpty(lFehler))
            {
                MessageBox.Show(lFehler, AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
                Shutdown();
                return;
            }

            AALProgrammStart.EinstellungenUndBenutzerLaden();
            AALProgrammStart.LizenzierungVorbereiten();

            ShutdownMode = ShutdownMode.OnMainWindowClose;
            MainWindow = new MainCenterView();
            MainWindow.Show();
        }
    }
}

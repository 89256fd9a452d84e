namespace GalneLor.Model
{
    /// <summary>
    /// Felder für die Ermittlung der aktuellen Quellensteuersätze anhand von Kanton und Kirche
    /// </summary>
    public class MandantQSTKantonLandeskircheVorgabeWerte
    {
        /// <summary>
        /// Lohnjahr 0 means no payroll year has been chosen yet, and QSTKanton starts empty, so a
        /// lookup has to set both first.
        /// </summary>
        public MandantQSTKantonLandeskircheVorgabeWerte()
        {
            Lohnjahr = 0;
            QSTKanton = string.Empty;

            // Church tax is deducted by default, but no denomination is selected, so an unedited
            // instance has church tax switched on without naming any church.
            KirchensteuerAktiv = true;
            Evangelisch_refomierte_Kirche = false;
            Roemisch_katholische_Kirche = false;
            Christ_katholische_Kirche = false;
            Israelitische_Kultusgemeinde = false;
        }

        public int Lohnjahr { get; set; }

        /// <summary>
        /// Kanton mit dem die aktuelle Berechnung ausgeführt wird. Wird an der Stelle gebraucht weil ein MA seinen Wohnsitz in einem anderen Kanton als der MA hat!
        /// </summary>
        public string QSTKanton { get; set; }

        /// <summary>
        /// Wenn true, wird Kirchensteuer abgezogen.
        /// </summary>
        public bool KirchensteuerAktiv { get; set; }

        public bool Evangelisch_refomierte_Kirche { get; set; }

        public bool Roemisch_katholische_Kirche { get; set; }

        public bool Christ_katholische_Kirche { get; set; }

        public bool Israelitische_Kultusgemeinde { get; set; }


    }
}

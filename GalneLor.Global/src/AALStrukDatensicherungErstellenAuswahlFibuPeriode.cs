using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// Datensicherung erstellen: Auswahl Fibu Periode.
    /// </summary>
    public class AALStrukDatensicherungErstellenAuswahlFibuPeriode
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="AALStrukDatensicherungErstellenAuswahlFibuPeriode" />-Klasse.
        /// </summary>
        public AALStrukDatensicherungErstellenAuswahlFibuPeriode()
        {
            // Selektion starts as false and, being nullable, may also hold null.
            Selektion = false;
            Bezeichnung = string.Empty;
            // Unlike the other holders, the period reference starts as null. Check FIPeriode for
            // null before dereferencing it.
            FIPeriode = null;
        }

        /// <summary>
        /// Periode wird sichern.
        /// </summary>
        public bool? Selektion { get; set; }

        /// <summary>
        /// Periodenbezeichnung.
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Fintanz Periode.
        /// </summary>
        public AMAMOFIPeriode FIPeriode { get; set; }
    }
}

namespace GalneLor.Global
{
    /// <summary>
    /// Eingabestruktur clsLesenTarife.QSTTarifErmittlung
    /// Ermittelt die SteuerErmittlung die Daten. Hier wird so differenziert, ob es ein KantonsTarif oder ein Bundestarif ist
    /// </summary>
    public class AALStrukQSTTarifErmittlung_IN
    {
        /// <summary>
        /// Kalenderjahr 0 and empty codes are placeholders; the tariff lookup needs a real year,
        /// canton and code before it can find a tariff.
        /// </summary>
        public AALStrukQSTTarifErmittlung_IN()
        {
            Kalenderjahr = 0;
            KantonCD = string.Empty;
            QSTCode = string.Empty;
            SteuerbaresEinkommen = 0M;
        }
        public int Kalenderjahr { get; set; }
        /// <summary>
        /// VS = VSQst.xml
        /// </summary>
        public string KantonCD { get; set; }
        public string QSTCode { get; set; }
        /// <summary>
        /// Income on which the tariff is applied, in the same currency units that SteuerBetrag is
        /// returned in.
        /// </summary>
        public decimal SteuerbaresEinkommen { get; set; }
    }
}

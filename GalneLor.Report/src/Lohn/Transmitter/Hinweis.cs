namespace GalneLor.Report.Lohn.Transmitter
{
    /// <summary>
    /// Klasse repräsentiert ein Hinweis aus der LSTVerarbeitung (LST-RW)
    /// </summary>
    public class Hinweis
    {
        public Hinweis()
        {
            // NichtDefiniert (0) marks a hint whose type was not set.
            this.HinweisTyp = EnumHinweisTyp.NichtDefiniert;
            this.QualitaetsStufe = string.Empty;
            this.Code = string.Empty;
            this.Beschreibung = string.Empty;
        }

        /// <summary>
        /// HinweisTyp
        /// </summary>
        public enum EnumHinweisTyp { NichtDefiniert = 0, Information = 10, Warnung = 20, Fehler = 30, Kommentar = 40}
        public EnumHinweisTyp HinweisTyp { get; set; }

        /// <summary>
        /// Qualitätsstufe des Hinweises
        /// </summary>
        public string QualitaetsStufe { get; set; }

        /// <summary>
        /// Code  (Referenz) des Hinweises
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Hinweistext
        /// </summary>
        public string Beschreibung { get; set; }
    }
}

using System;

namespace GalneLor.Report.Lohn.Unternehmen
{
    /// <summary>
    /// Klasse repräsentiert eine durch den Kanton (i.d.R durch die Steuerverwaltung) genehmigte Regelung. 
    /// (Spesenreglement, Privatanteil an Geschäftswagen, Mitarbeiterbeteiligung Verkehrswert)
    /// </summary>
    public class Genehmigt
    {
        /// <summary>
        /// GenehmigtPer stays null until an approval with a date is stored. Callers must check it
        /// before casting to DateTime.
        /// </summary>
        public Genehmigt()
        {
            this.Kanton = string.Empty;
            this.GenehmigtPer = null;
            this.GueltigFuer = string.Empty;
        }

        /// <summary>
        /// Kanton welcher die Regelungen genehmigt hat
        /// </summary>
        public string Kanton { get; set; }

        /// <summary>
        /// Datum, wann die Regelungen durch den Kanton genehmigt wurden
        /// </summary>
        public DateTime? GenehmigtPer { get; set; }

        /// <summary>
        /// Information für welches Jahr die Regelungen genehmigt wurden
        /// </summary>
        public string GueltigFuer { get; set; }
    }
}

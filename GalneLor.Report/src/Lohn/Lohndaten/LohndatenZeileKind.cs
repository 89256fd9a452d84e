/*
 * Builds the child detail rows for one wage entry. It loads the entry's child records and maps
 * each to name, first name, birth date, allowance amount and allowance period. LohndatenZeile
 * calls it for lines whose wage type asks for child detail. Errors are logged, and the rows
 * collected so far are returned.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Report.Lohn.Lohndaten
{
    /// <summary>Kinderdetail einer Lohndatenzeile
    /// Basisinformationen für Report werden aus der DB gelesen
    /// </summary>
    public class LohndatenZeileKind
    {
        #region Methods
        public static List<LohndatenZeileKind> GetDatenListLohndatenZeileKind(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenLA pLohndatenLA)
        {
            // Empty list, not null, when the entry is null, has no child records, or loading
            // fails.
            List<LohndatenZeileKind> listLohndatenZeileKind = new List<LohndatenZeileKind>();

            try
            {
                if (pLohndatenLA != null)
                {
                    List<AMAMOLOLohndatenLAKind> listLohndatenLAKind = new List<AMAMOLOLohndatenLAKind>(AMADBLOLohndatenLAKind.SelectAll(pContextMandantLohn, pLohndatenLA));

                    // Gehe über alle Kinder
                    foreach (AMAMOLOLohndatenLAKind LohndatenLAKind in listLohndatenLAKind)
                    {
                        // A row is added for every record, so the row count matches the record
                        // count.
                        LohndatenZeileKind lohndatenZeileKind = new LohndatenZeileKind();


                        // Fallabfrage ist Kind vorhanden ?
                        if (LohndatenLAKind.Kind != null)
                        {
                            // When the child itself is missing, the row keeps empty name fields
                            // and null dates. The amount and the allowance period stay null too,
                            // because they are set only inside this branch.
                            lohndatenZeileKind.Name = LohndatenLAKind.Kind.AMAMKName;
                            lohndatenZeileKind.Vorname = LohndatenLAKind.Kind.AMAMKVorname;
                            lohndatenZeileKind.Geburtsdatum = LohndatenLAKind.Kind.AMAMKGeburtsdatum;
                            lohndatenZeileKind.Betrag = LohndatenLAKind.AMALKBetrag;
                            lohndatenZeileKind.ZulagenBeginn = LohndatenLAKind.AMALKZulagenStart;
                            lohndatenZeileKind.ZulagenEnde = LohndatenLAKind.AMALKZulagenEnde;
                        }

                        listLohndatenZeileKind.Add(lohndatenZeileKind);
                    }
                }

            }
            catch (Exception ex)
            {
                // Logs the base exception. Rows added before the failure stay in the result.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return listLohndatenZeileKind;
        }
        #endregion Methods

        #region Eigenschaften
        /// <summary>
        /// Name des Kindes
        /// </summary>
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// Vorname des Kindes
        /// </summary>
        public string Vorname { get; set; } = string.Empty;
        /// <summary>
        /// Geburtsdatum des Kindes
        /// </summary>
        public DateTime? Geburtsdatum { get; set; }
        /// <summary>
        /// Beginn der Zulagen
        /// </summary>
        public DateTime? ZulagenBeginn { get; set; }
        /// <summary>
        /// Ende der Zulagen
        /// </summary>
        public DateTime? ZulagenEnde { get; set; }
        /// <summary>
        /// Betrag für die Kinderzulage
        /// </summary>
        public decimal? Betrag { get; set; }
        #endregion Eigenschaften
    }
}

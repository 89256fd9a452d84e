/*
 * Wraps an employee's withholding-tax wage record from the database with display fields: a label,
 * an amount, a total and three texts on excluded foreign days for the current month, the current
 * year and the previous year. It is marked Serializable and offers DeepClone, which hands the
 * whole copy to AOUtilities.CloneObject.
 */
using GalneLor.Model;
using System;

namespace GalneLor.Global
{
    /// <summary>
    /// Quellensteuer-Lohndaten eines Mitarbeiters
    /// </summary>
    [Serializable]
    public class AALStrukLohndatenQST
    {
        public AALStrukLohndatenQST()
        {
            LohndatenQST = null;
            Bezeichnung = string.Empty;
            Betrag = null;
            BetragTotal = null;
            AusscheidungAuslandtageAktuellerMonat = string.Empty;
            AusscheidungAuslandtageAktuellesJahr = string.Empty;
            AusscheidungAuslandtageVorjahr = string.Empty;
        }

        /// <summary>
        /// Mitarbeiterdaten von der DB
        /// </summary>
        public AMAMOLOLohndatenQST LohndatenQST { get; set; }

        public string Bezeichnung { get; set; }

        public decimal? Betrag { get; set; }

        public decimal? BetragTotal { get; set; }

        /// <summary>
        /// Ausscheidung der Auslandtage
        /// </summary>
        public string AusscheidungAuslandtageAktuellerMonat { get; set; }

        public string AusscheidungAuslandtageAktuellesJahr { get; set; }

        public string AusscheidungAuslandtageVorjahr { get; set; }

        /// <summary>
        /// The caller chooses TItem and receives CloneObject's result typed as TItem, with this
        /// instance passed as the source.
        /// </summary>
        public TItem DeepClone<TItem>() => AOUtilities.CloneObject<TItem>(this);
    }
}

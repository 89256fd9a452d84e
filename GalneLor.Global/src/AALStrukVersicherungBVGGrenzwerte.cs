/*
 * Input and output for a pro-rata calculation of BVG limit amounts. The input carries the payroll
 * header, the employee's payroll data, the employee, a method number, six limit amounts marked PJ
 * and a rounding switch. The output holds six Kumuliert amounts, one for each PJ amount with the
 * same stem, for example BVGMaxLohnPJ and BVGMaxLohnKumuliert.
 */
using GalneLor.Model;

namespace GalneLor.Global
{
    // --------------------------------------------------------------
    public class AALStrukVersicherungBVGGrenzwerteProRataIN
    {
        /// <summary>
        /// The record references and the PJ amounts start null. BVGProRataMethode starts at 0 and
        /// the rounding switch at false, so an untouched input carries method 0 with no rounding.
        /// </summary>
        public AALStrukVersicherungBVGGrenzwerteProRataIN()
        {
            // Lohndaten
            LohndatenKopf = null;
            LohndatenMitarbeiter = null;
            Mitarbeiter = null;

            BVGProRataMethode = 0;
            BVGEintrittsschwellePJ = default(decimal?);
            BVGKoordinationsabzugPJ = default(decimal?);
            BVGMinVersicherterLohnPJ = default(decimal?);
            BVGMaxLohnPJ = default(decimal?);
            BVGMaxLohnSicherheitsfondsPJ = default(decimal?);
            BVGMaxHoeheVerwaltungskostenPJ = default(decimal?);
            BVGGrenzbetraegeRunden = false;
        }

        #region gegeben

        public AMAMOLOLohndatenKopf? LohndatenKopf { get; set; }

        public AMAMOLOLohndatenMitarbeiter? LohndatenMitarbeiter { get; set; }

        public AMAMOLOMitarbeiter? Mitarbeiter { get; set; }

        public int? BVGProRataMethode { get; set; }

        public decimal? BVGEintrittsschwellePJ { get; set; }

        public decimal? BVGKoordinationsabzugPJ { get; set; }

        public decimal? BVGMinVersicherterLohnPJ { get; set; }

        public decimal? BVGMaxLohnPJ { get; set; }

        public decimal? BVGMaxLohnSicherheitsfondsPJ { get; set; }

        public decimal? BVGMaxHoeheVerwaltungskostenPJ { get; set; }

        public bool BVGGrenzbetraegeRunden { get; set; }


        #endregion

    }


    // --------------------------------------------------------------
    public class AALStrukVersicherungBVGGrenzwerteProRataOUT
    {
        /// <summary>
        /// Every Kumuliert amount starts null, so a reader can tell an amount that was never set
        /// from a computed zero.
        /// </summary>
        public AALStrukVersicherungBVGGrenzwerteProRataOUT()
        {
            BVGEintrittsschwelleKumuliert = default(decimal?);
            BVGKoordinationsabzugKumuliert = default(decimal?);
            BVGMinVersicherterLohnKumuliert = default(decimal?);
            BVGMaxLohnKumuliert = default(decimal?);
            BVGMaxLohnSicherheitsfondsKumuliert = default(decimal?);
            BVGMaxHoeheVerwaltungskostenKumuliert = default(decimal?);
        }

        public decimal? BVGEintrittsschwelleKumuliert { get; set; }
        public decimal? BVGKoordinationsabzugKumuliert { get; set; }
        public decimal? BVGMinVersicherterLohnKumuliert { get; set; }
        public decimal? BVGMaxLohnKumuliert { get; set; }
        public decimal? BVGMaxLohnSicherheitsfondsKumuliert { get; set; }
        public decimal? BVGMaxHoeheVerwaltungskostenKumuliert { get; set; }
    }
}

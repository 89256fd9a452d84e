/*
 * Groups further amounts of a QST correction detail: church tax, severance pay, irregular
 * benefits, participation rights, board fees, family allowance, actual and lump-sum expenses, and
 * a count of effective working days. Every value starts null, so an amount that was never given
 * stays distinct from zero. No change notifications are raised.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Global
{
    public class AALStrukQSTKorrekturQSTDetailBetraege
    {
        #region Constructors
        public AALStrukQSTKorrekturQSTDetailBetraege()
        {
            Kirchensteuer             = null;
            Abgangsentschaedigung     = null;
            UnregelmaessigeLeistungen = null;
            BeteiligungsRechte        = null;
            VerwaltungsratsEntschaedigungen = null;
            FAKFamilienzulage = null;
            EffektiveSpesen = null;
            PauschalSpesen = null;
            AnzahlEffArbeitstage = null;
        }
        #endregion

        #region Properties                
        public decimal? Kirchensteuer { get; set; }
        public decimal? Abgangsentschaedigung { get; set; }
        public decimal? UnregelmaessigeLeistungen { get; set; }
        public decimal? BeteiligungsRechte { get; set; }
        public decimal? VerwaltungsratsEntschaedigungen { get; set; }
        public decimal? FAKFamilienzulage { get; set; }
        public decimal? EffektiveSpesen { get; set; }
        public decimal? PauschalSpesen { get; set; }
        /// <summary>
        /// The only int member here; the others are decimal amounts.
        /// </summary>
        public int? AnzahlEffArbeitstage { get; set; }
                
        #endregion Class Properties
    }
}

/*
 * Holds the values settled on a pay slip for a QST correction: wage, rate-setting wage, rate,
 * amount, code, category fields, canton and effective working days. All values except the rate's
 * zero text and the flag start null, and none raises change events. The rate is a double while the
 * amounts are decimal, so combining them needs an explicit cast.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Global
{
    public class AALStrukQSTKorrekturDetailLohnabrechnug
    {
        #region Constructors
        public AALStrukQSTKorrekturDetailLohnabrechnug()
        {
            QSTLohnAbgerechnet = null;
            QSTSatzbestimmenderLohnAbgerechnet = null;
            QSTSteuersatz = null;
            // Starts empty rather than null, unlike the other text members here.
            QSTSteuersatzNulltext = string.Empty;
            QSTBetragAbgerechnet = null;
            QSTCodeKategorieTypAbgerechnet = null;
            QSTCodeAbgerechnet = null;
            QSTVordefinierteKategorieIDAbgerechnet = null;
            QSTOffeneKategorieAbgerechnet = null;
            QSTKantonCDAbgerechnet = null;
            QSTAnzahlEffArbeitstageAbgerechnet = null;
            QSTLohnabrechungVorhandenOhneQSTAbzug = false;            
        }
        #endregion

        #region Properties                
        public decimal? QSTLohnAbgerechnet { get; set; }
        public decimal? QSTSatzbestimmenderLohnAbgerechnet { get; set; }
        public double? QSTSteuersatz { get; set; }
        public string QSTSteuersatzNulltext { get; set; }
        public decimal? QSTBetragAbgerechnet { get; set; }
        public int? QSTCodeKategorieTypAbgerechnet { get; set; }
        public string? QSTCodeAbgerechnet { get; set; }
        public int? QSTVordefinierteKategorieIDAbgerechnet { get; set; }
        public string? QSTOffeneKategorieAbgerechnet { get; set; }
        public string? QSTKantonCDAbgerechnet { get; set; }
        public int? QSTAnzahlEffArbeitstageAbgerechnet { get; set; }
        /// <summary>
        /// False on a new instance. Nothing here sets it from QSTBetragAbgerechnet, so the caller
        /// decides it.
        /// </summary>
        public bool QSTLohnabrechungVorhandenOhneQSTAbzug { get; set; }        
        #endregion Class Properties
    }
}

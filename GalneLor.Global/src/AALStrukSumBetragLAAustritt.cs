/*
 * Holds one wage-type amount split into before-exit, after-exit and total parts. Each part is a
 * nullable decimal that starts as null, so a part that was never set stays distinct from an amount
 * of zero.
 */
namespace GalneLor.Global
{
    /// <summary>
    /// Interne Variable, die von der Funktion GalneLor.Framework.VERSICHERUNGSMELDUNGEN.clsReturnPersonenStammdaten.LadeLABetragSummenNachAustritt
    /// GalneLor.Framework.VERSICHERUNGSMELDUNGEN.clsReturnPersonenStammdaten.LadeLABetragSummenNachAustrittGEPTAGVARTransf
    /// GalneLor.Framework.VERSICHERUNGSMELDUNGEN.clsReturnPersonenStammdaten.LadeLABetragSummenNachAustrittUVG verwendet wird
    /// </summary>
    public class AALStrukSumBetragLAAustritt
    {
        public AALStrukSumBetragLAAustritt()
        {
            // These start as null rather than 0M, unlike the decimal fields of the Basen
            // structures, so callers can tell a missing amount from a zero one.
            BetragVorAustritt = null;
            BetragNachAustritt = null;
            BetragTotal = null;
        }
        public decimal? BetragVorAustritt { get; set; }
        public decimal? BetragNachAustritt { get; set; }
        public decimal? BetragTotal { get; set; }
    }
}

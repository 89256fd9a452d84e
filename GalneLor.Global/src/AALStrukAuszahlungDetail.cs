/*
 * Holds the text shown in a payout's detail area: addresses, currency and amount, rate, payment
 * way, accounts and booking voucher. Every property starts as an empty string, so readers never
 * see null on a new instance. No change notifications are raised.
 */
namespace GalneLor.Global
{
    public class AALStrukAuszahlungDetail
    {
        public AALStrukAuszahlungDetail()
        {
            MitarbeiterAdresse = string.Empty;
            Waehrung_BetragFW = string.Empty;
            Betrag_Kurs = string.Empty;
            AuszahlungsArt = string.Empty;
            BeguenstigterAdresse = string.Empty;
            BeguenstigterKonto = string.Empty;
            BelastungsKonto = string.Empty;
            Buchungsbeleg = string.Empty;
        }
        public string MitarbeiterAdresse { get; set; }
        public string Waehrung_BetragFW { get; set; }
        public string Betrag_Kurs { get; set; }
        public string AuszahlungsArt { get; set; }
        public string BeguenstigterAdresse { get; set; }
        public string BeguenstigterKonto { get; set; }
        public string BelastungsKonto { get; set; }
        public string Buchungsbeleg { get; set; }       
    }
}

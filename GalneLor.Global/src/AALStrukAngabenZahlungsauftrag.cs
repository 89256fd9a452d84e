/*
 * Carries a payment order's summary figures between callers. The count and the total start null
 * when unknown, the payout date is kept as text rather than as a date, and a flag marks payouts
 * that fall on differing dates.
 */
namespace GalneLor.Global
{
    public class AALStrukAngabenZahlungsauftrag
    {
        public AALStrukAngabenZahlungsauftrag()
        {
            AnzahlAuszahlungen = null;
            TotalAuszahlungsBetrag = null;
            UnterschiedlicheAuszahlungsDaten = false;
            AuszahlungsDatum = string.Empty;
        }
        public int? AnzahlAuszahlungen { get; set; }
        public decimal? TotalAuszahlungsBetrag { get; set; }
        public bool UnterschiedlicheAuszahlungsDaten { get; set; }
        public string AuszahlungsDatum { get; set; }
    }
}

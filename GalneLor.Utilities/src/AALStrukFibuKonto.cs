namespace GalneLor.Global
{
    /// <summary>
    /// A ledger account a wage type or payout can book on (from the client's chart of accounts or
    /// the third-party chart): number and name.
    /// </summary>
    public class AALStrukFibuKonto
    {
        public AALStrukFibuKonto()
        {
            KontoNr = string.Empty;
            Bezeichnung = string.Empty;
        }

        public string KontoNr { get; set; }

        public string Bezeichnung { get; set; }

        /// <summary>Number and name, as the account pickers show it.</summary>
        public string DisplayText => string.IsNullOrEmpty(Bezeichnung) ? KontoNr : KontoNr + " - " + Bezeichnung;
    }
}

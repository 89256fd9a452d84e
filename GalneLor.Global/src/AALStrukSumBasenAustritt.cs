namespace GalneLor.Global
{
    /// <summary>
    /// BasenVorAustritt, BasenNachAustritt, BasenTotal sind Variablen, die von der Funktion
    /// GalneLor.Framework.VERSICHERUNGSMELDUNGEN.clsReturnPersonenStammdaten.LadeDatenNachAustritt verwendet werden
    /// </summary>
    public class AALStrukSumBasenAustritt
    {
        /// <summary>
        /// All three parts are created eagerly, so none is null. BasenTotal is meant to equal
        /// BasenVorAustritt plus BasenNachAustritt, and that sum is kept by the filling code, not
        /// by this class.
        /// </summary>
        public AALStrukSumBasenAustritt()
        {
            BasenVorAustritt = new AALStrukSumBetragBasen();
            BasenNachAustritt = new AALStrukSumBetragBasen();
            BasenTotal = new AALStrukSumBetragBasen();
        }
        /// <summary>
        /// Summen-Basen vor dem Austritt
        /// Quelllocation: GalneLor.Framework.VERSICHERUNGSMELDUNGEN.clsReturnPersonenStammdaten.LadeDatenNachAustritt, Variable BasenVorAustritt aus Summenkonstellation
        /// </summary>
        public AALStrukSumBetragBasen BasenVorAustritt { get; set; }
        /// <summary>
        /// Summen-Basen nach dem Austritt
        /// Quelllocation: GalneLor.Framework.VERSICHERUNGSMELDUNGEN.clsReturnPersonenStammdaten.LadeDatenNachAustritt, Variable BasenNachAustritt aus Summenkonstellation
        /// </summary>
        public AALStrukSumBetragBasen BasenNachAustritt { get; set; }
        /// <summary>
        /// Summe von BasenVorAustritt und BasenNachAustritt, was wiederum auch Auszahlungsrelevant ist
        /// Variable: GalneLor.Framework.VERSICHERUNGSMELDUNGEN.clsReturnPersonenStammdaten.LadeDatenNachAustritt, Variable BasenTotal aus Summenkonstellation
        /// </summary>
        public AALStrukSumBetragBasen BasenTotal { get; set; }
    }

    /// <summary>
    /// Holds the sums for a first and a second exit side by side; both are pre-created.
    /// </summary>
    public class AALStrukSumBasenAustritt2
    {
        public AALStrukSumBasenAustritt2()
        {
            SumBasenAustritt1 = new AALStrukSumBasenAustritt();
            SumBasenAustritt2 = new AALStrukSumBasenAustritt();
        }
        /// <summary>
        /// Summenkonstellation für 1. Austritt
        /// </summary>
        public AALStrukSumBasenAustritt SumBasenAustritt1 { get; set; }
        /// <summary>
        /// Summenkonstellation für 2. Austritt
        /// </summary>
        public AALStrukSumBasenAustritt SumBasenAustritt2 { get; set; }
    }
}

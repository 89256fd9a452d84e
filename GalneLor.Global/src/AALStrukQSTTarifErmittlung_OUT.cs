namespace GalneLor.Global
{
    /// <summary>
    /// Übergabestruktur clsLesenTarife.QSTTarifErmittlung
    /// </summary>
    public class AALStrukQSTTarifErmittlung_OUT
    {
        /// <summary>
        /// The error structure is created up front so that a tariff read can record a failure
        /// without allocating; as its comment says, callers must reset it before reusing the
        /// instance.
        /// </summary>
        public AALStrukQSTTarifErmittlung_OUT()
        {
            SteuerBetrag = 0M;
            // The percentage is a double while the amount is a decimal, so converting between them
            // can lose precision.
            SteuerProzent = 0D;
            FehlerBeimTariflesen = new AALStrukError();
        }
        
        /// <summary>
        /// Quellstelle clsLesenTarife.PruefTarifTypNachKalendarjahrundQSTCode 
        /// Sie wird von QSTSalaerBerechnen.BerechnungNachQSTCodeKategorieDispatch verwengedet
        /// </summary>
        public decimal SteuerBetrag { get; set; }
        /// <summary>
        /// Quellstelle: clsLesenTarife.PruefTarifTypNachKalendarjahrundQSTCode
        /// </summary>
        public double SteuerProzent { get; set; }
        /// <summary>
        /// Fehlerangaben beim Lesen des Tarifs; Die Struktur muss von der aufrufenden Stelle reseted werden
        /// </summary>
        public AALStrukError FehlerBeimTariflesen { get; set; }
    }
}

namespace GalneLor.Model
{
    /// <summary>
    /// Withholding-tax calculation models under the name the data upgrade reads (stored in
    /// AMALAQSTBerechnungsModellTyp). Month and year model are those of
    /// AMAMOLOMandantQST.AMAMOEnumQSTBerechnungsModellTyp; this model has no tariff-code model,
    /// so no row carries TarifCode and the step that looks for it changes nothing.
    /// </summary>
    public static class AMAMOLOQuellensteuer
    {
        public enum AMAMOEnumBerechnungsModell
        {
            NichtDefiniert = 0,
            Monatsmodell = 10,
            Jahresmodell = 20,
            TarifCode = 30,
        }
    }
}

// Helper types of the V4 withholding-tax declaration (AOLOViewgen.TaxAtSourceSalaris), written from their callers.
namespace GalneLor.Lohn.ELM.V4
{
    /// <summary>
    /// One group key (the withholding-tax canton) of the employee's payroll rows, for the per-canton loops.
    /// </summary>
    public class tmpKantonFill<T>
    {
        public tmpKantonFill(T pKey)
        {
            Key = pKey;
        }

        public T Key { get; }
    }

    /// <summary>
    /// The withholding-tax detail codes of the wage types (AMAMOLOLohnart.AMALAQSTDetail) that the yearly
    /// summary adds up, one letter per amount (B to J).
    /// </summary>
    public enum QSTLAZusammenfassung
    {
        B, C, D, E, F, G, H, I, J
    }
}

namespace GalneLor.Global
{
    /// <summary>
    /// Selection of the wage type recap and the wage account: calendar year, period range and,
    /// when NurBestimmteLohnabrechnungen is set, only the pay slips whose settlement date lies
    /// between AbrechungsdatumVon and AbrechungsdatumBis.
    /// </summary>
    public class AALStrukRepSelektionLohnartenRekap
    {
        public int Kalenderjahr { get; set; }
        public int PeriodeIDVon { get; set; }
        public int PeriodeIDBis { get; set; }
        public bool NurBestimmteLohnabrechnungen { get; set; }
        public DateTime? AbrechungsdatumVon { get; set; }
        public DateTime? AbrechungsdatumBis { get; set; }
    }
}

namespace GalneLor.Global
{
    /// <summary>
    /// Report stays null when loading fails; check StrukError before using it.
    /// </summary>
    public class AALStrukLadenReport
    {
        public AALStrukLadenReport()
        {
            StrukError = new AALStrukError();
            Report = null;
        }
        /// <summary>
        /// Fehlerangaben beim Laden
        /// </summary>
        public AALStrukError StrukError { get; set; }
        /// <summary>
        /// Geladener Report
        /// </summary>
        public DevExpress.XtraReports.UI.XtraReport Report { get; set; }

    }
}

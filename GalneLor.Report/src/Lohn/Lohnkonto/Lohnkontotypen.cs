namespace GalneLor.Report.Lohn.Lohnkonto
{
    /// <summary>
    /// Values of AALStrukRepSelektionLohnkonto.Lohnkonti (the selection index of the wage account
    /// dialog: 0 all employees, 1 one employee, 2 the company total only).
    /// </summary>
    public static class Lohnkontotypen
    {
        public const int Zusammenfassung = 2;
    }
}

namespace GalneLor.Global
{
    /// <summary>Severity of a validation message (AALFehlerLevel.FehlerTyp).</summary>
    public enum ETypFehlerLevel
    {
        LeererFehlerLevel = 0,
        Information = 1,
        Warnung = 2,
        Fehler = 3,
        Aufgabe = 4,
        /// <summary>Counted as OK (e.g. a valid pre-entry import line).</summary>
        OK = 5,
    }

    /// <summary>Kind of a row of the payroll data grid (AALStrukLohndatenZeile.DetailTyp).</summary>
    public enum ETypDetailLinie
    {
        LohndatenLA = 0,
    }

    /// <summary>Kind of a row of the pre-entry grid (AALStrukVorerfassungZeile.Zeilentyp): 1 assigned to an employee, 2 already paid (correction).</summary>
    public enum ETypVorerfassungsDetailLinie
    {
        LaufendeVorerfassungLA = 0,
    }
}

using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// What the employee sheet and the employee list print for each employee.
    /// </summary>
    public class AALStrukRepVerarbeitungMitarbeiter
    {
        public bool InklusivFamilie { get; set; }
        public bool InklusivAuszahlungsadressen { get; set; }
        public bool InklusivGrundlohndaten { get; set; }
        public bool InklusivStatistik { get; set; }
        public bool InklusivLohnausweis { get; set; }
        public bool InklusivQuellensteuer { get; set; }
        public bool InklusivQuellensteuerAlleQSTDetail { get; set; }
        public bool InklusivFoto { get; set; }
        public bool InklusivBemerkung { get; set; }
    }

    /// <summary>
    /// Selection of the employee sheet (6100) and the employee list (6105). SelektionMitarbeiter,
    /// QSTID and Sortierung take the values of AALEnumRepSelektionMitarbeiterstammblatt; an
    /// AbteilungID, GruppeID or QSTID of 0 or less does not filter.
    /// </summary>
    public class AALStrukRepSelektionMitarbeiterstammblatt
    {
        public int MandantID { get; set; }
        public int Kalenderjahr { get; set; }
        public DateTime Stichtag { get; set; }
        public DateTime VonDatum { get; set; }
        public DateTime BisDatum { get; set; }
        public int SelektionMitarbeiter { get; set; }
        public List<AMAMOLOMitarbeiter> ListSelekterteMitarbeiter { get; set; }
        public int AbteilungID { get; set; }
        public int GruppeID { get; set; }
        public int QSTID { get; set; }
        public AALStrukRepVerarbeitungMitarbeiter Verarbeitung { get; set; }
        public int Sortierung { get; set; }
    }

    /// <summary>
    /// Selection of the blank employee sheet (6102): the client and year of its header, and the
    /// sections it holds.
    /// </summary>
    public class AALStrukRepSelektionMitarbeiterstammblattLeer
    {
        public int MandantID { get; set; }
        public int Kalenderjahr { get; set; }
        public bool InklusivDetailQST { get; set; }
        public bool InklusivDetailLohn { get; set; }
    }

    /// <summary>
    /// Selection of the wage account (6210): periods of the year, Lohnkonti 0 all employees, 1 the
    /// employee MitarbeiterID, 2 the company total only; Sortierung 0 by wage type, 1 by payroll
    /// run. ListLohnart is filled by the data provider.
    /// </summary>
    public class AALStrukRepSelektionLohnkonto
    {
        public int MandantID { get; set; }
        public int Kalenderjahr { get; set; }
        public int PeriodeIDVon { get; set; }
        public int PeriodeIDBis { get; set; }
        public int Lohnkonti { get; set; }
        public bool InklKumulierteWerte { get; set; }
        public bool InklFirmentotal { get; set; }
        public int? MitarbeiterID { get; set; }
        public int Sortierung { get; set; }
        public int ReportID { get; set; }
        public List<AMAMOLOLohnart> ListLohnart { get; set; }
    }

    /// <summary>
    /// Values of the employee selection (the indices of the selection dialogs).
    /// </summary>
    public class AALEnumRepSelektionMitarbeiterstammblatt
    {
        public enum SelMitarbeiter
        {
            AktuelleMitarbeiter = 0,
            AusgetreteneMitarbeiter = 1,
            AlleMitarbeiterImAnwendungsjahr = 2,
            MitEintrittUndAustrittImAnwendungsjahr = 4,
        }

        public enum SelQSTPflichtig
        {
            QstPflichtig = 1,
        }

        public enum SelSortierung
        {
            Name = 1,
        }
    }
}

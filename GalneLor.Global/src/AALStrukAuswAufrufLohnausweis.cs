using GalneLor.Model;
using System.Windows;

namespace GalneLor.Global
{
    /// <summary>
    /// How the wage statement evaluation is opened: for all employees (from the module) or for one
    /// employee (from the employee detail window). The names the callers set are the same values
    /// as the names the evaluation checks.
    /// </summary>
    public enum AALEnumLohnausweisAufrufart
    {
        NichtDefiniert = 0,
        LohnausweisAllgemein = 1,
        ErstesBlatt = LohnausweisAllgemein,
        LohnausweisWIMitarbeiter = 2,
        Einzeln = LohnausweisWIMitarbeiter,
    }

    /// <summary>
    /// How the employee master sheet is opened: all employees, one employee, or the master data
    /// list. A sheet of one employee is MitarbeiterDetailSingle, whichever screen opens it.
    /// </summary>
    public enum AALEnumMitarbeiterstammblattAufrufart
    {
        NichtDefiniert = 0,
        Stammblatt1_ALL = 1,
        MitarbeiterDetailSingle = 2,
        Stammblatt2_Einzeln = MitarbeiterDetailSingle,
        Einzelansicht = MitarbeiterDetailSingle,
        Stammdatenliste = 3,
    }

    /// <summary>Call of the wage statement evaluation (AOLOAuswertungen.AuswLohnausweis).</summary>
    public class AALStrukAuswAufrufLohnausweis
    {
        public Window OwnerWindow { get; set; }

        public AALEnumLohnausweisAufrufart AufrufArt { get; set; }

        /// <summary>The employee for LohnausweisWIMitarbeiter; null for all employees.</summary>
        public AMAMOLOMitarbeiter Mitarbeiter { get; set; }
    }
}

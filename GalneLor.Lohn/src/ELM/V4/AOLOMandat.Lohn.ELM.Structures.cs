/*
 * Plain mutable holders with no logic or shared state. Two classes pair a salary record from the
 * Version_4 types with an integer EinAustrittID. Two more carry sets of independent boolean
 * switches. Every constructor only sets members to null, 0 or false, which are the values C# would
 * give them anyway, so callers must assign whatever they need after construction.
 */
using GalneLor.Lohn.ELM.V4;
using GalneLor.Lohn.Version_4;

namespace GalneLor.Lohn.ELM.V4
{
    #region == Viewgen Structures =========
    /// <summary>
    /// Pairs a KTGAMCSalaryType record with an int EinAustrittID; KTGSalary starts null, so code
    /// reading a fresh instance has to check it before dereferencing.
    /// </summary>
    public class AALStrukViewgenKTGSalary
    {
        public AALStrukViewgenKTGSalary()
        {
            KTGSalary = null;

            EinAustrittID = 0;
        }

        public GalneLor.Lohn.Version_4.KTGAMCSalaryType KTGSalary { get; set; }

        public int EinAustrittID { get; set; }
    }

    /// <summary>
    /// Same shape as the KTG holder but for FAKCAFSalaryType; FAKSalary likewise starts null and
    /// EinAustrittID 0 until a caller assigns them.
    /// </summary>
    public class AALStrukViewgenFAKSalary
    {
        public AALStrukViewgenFAKSalary()
        {
            FAKSalary = null;

            EinAustrittID = 0;
        }

        public GalneLor.Lohn.Version_4.FAKCAFSalaryType FAKSalary { get; set; }

        public int EinAustrittID { get; set; }
    }


    /// <summary>
    /// Ten independent flags, all false after construction; nothing in this class links them, so
    /// setting one never sets or clears another.
    /// </summary>
    public class AALStrukViewgenAuswertung
    {
        public AALStrukViewgenAuswertung()
        {
            AHVLohnbescheinigung = false;
            AHVFreiePersonen = false;
            UVGAbrechnung = false;
            UVGZAbrechnung = false;
            KTGAbrechnung = false;
            FAKAbrechnung = false;
            FAKDetailAbrechnung = false;
            Lohnausweis = false;
            BfsReport = false;
            Quellensteuerabrechnung = false;
        }

        public bool AHVLohnbescheinigung { get; set; }
        public bool AHVFreiePersonen { get; set; }
        public bool UVGAbrechnung { get; set; }
        public bool UVGZAbrechnung { get; set; }
        public bool KTGAbrechnung { get; set; }
        public bool FAKAbrechnung { get; set; }
        public bool FAKDetailAbrechnung { get; set; }
        public bool Lohnausweis { get; set; }
        public bool BfsReport { get; set; }
        public bool Quellensteuerabrechnung { get; set; }
    }

    /// <summary>
    /// Ten more independent flags, also all false initially; no code in this file ties them to the
    /// flags of AALStrukViewgenAuswertung.
    /// </summary>
    public class AALStrukViewgenDomaeneAufbereiten
    {
        public AALStrukViewgenDomaeneAufbereiten()
        {
            DomaeneAHVALVAufbereiten = false;
            DomaeneAHVALV_EMAAufbereiten = false;
            DomaeneUVGAufbereiten = false;
            DomaeneUVGZAufbereiten = false;
            DomaeneKTGAufbereiten = false;
            DomaeneBVGAufbereiten = false;
            DomaeneFAKAufbereiten = false;
            DomaeneTAXAufbereiten = false;
            DomaeneSTATISTICAufbereiten = false;
            DomaeneQSTAufbereiten = false;
        }

        public bool DomaeneAHVALVAufbereiten { get; set; }
        public bool DomaeneAHVALV_EMAAufbereiten { get; set; }
        public bool DomaeneUVGAufbereiten { get; set; }
        public bool DomaeneUVGZAufbereiten { get; set; }
        public bool DomaeneKTGAufbereiten { get; set; }
        public bool DomaeneBVGAufbereiten { get; set; }
        public bool DomaeneFAKAufbereiten { get; set; }
        public bool DomaeneTAXAufbereiten { get; set; }
        public bool DomaeneSTATISTICAufbereiten { get; set; }
        public bool DomaeneQSTAufbereiten { get; set; }
    }
    #endregion
}

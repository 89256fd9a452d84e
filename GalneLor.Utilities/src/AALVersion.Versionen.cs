using GalneLor.Global;
using System.IO;

namespace GalneLor.Utilities
{
    public static partial class AALVersion
    {
        #region Versions

        /// <summary>Schema version of the system database this program works with (parameter SYDBVE).</summary>
        public const int GLProgrammDBVersionSystem = 1007;

        /// <summary>Schema version of the application database this program works with (parameter APDBVE).</summary>
        public const int GLProgrammDBVersionApplikation = 1010;

        /// <summary>Schema version of a client database this program works with (parameter MADBVE).</summary>
        public const int GLProgrammDBVersionMandant = 1076;

        /// <summary>Version found in the system database at the start.</summary>
        public static int AktuelleDatenbankVersionSystem = 0;

        /// <summary>Version found in the application database at the start.</summary>
        public static int AktuelleDatenbankVersionApplikation = 0;

        /// <summary>Version of the open client's database.</summary>
        public static int AktuelleDatenbankVersionMandant = 0;

        /// <summary>Folder of the data files shipped with the program for a new system database.</summary>
        public static string GLXMLFilePfadSystem = Path.Combine(AALGlobal.GLApplikationsPfad, "AOImport", "system");

        #endregion
    }
}

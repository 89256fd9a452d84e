using GalneLor.Resources.Resources;
using Microsoft.EntityFrameworkCore;
using System.Diagnostics;

namespace GalneLor.Global
{
    /// <summary>
    /// Seed data of the system database that comes from XML files shipped with the program.
    /// </summary>
    public static class AALGlobalXml
    {
        /// <summary>
        /// Checks the customer list of the system database after an upgrade. The system model holds
        /// no customer table (ASYMOKunde is in no DbSet of the system context) and the program
        /// ships no customer XML, so there are no entries to take over; the run is logged.
        /// </summary>
        public static void InitialisierenSYDB_AgroKunde(DbContext pContextSystem)
        {
            AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBSystem_Start_Kunde_XMLEinlesen, false);
            AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBSystem_Kunde_KeineEintraege_imXML, false);
            AALGlobalLog.Write(TraceLevel.Info, AOResource.TRC_DBSystem_Ende_Kunde_XMLEinlesen, false);
        }
    }
}

/*
 * Holds database connection settings and the log trace level as strings, each paired with a
 * boolean Update flag. The constructor gives every member a defined value, so no string is null on
 * a fresh instance.
 */
using System.Xml.Serialization;
using System.Security.Cryptography;

using Microsoft.Win32;
using GalneLor.Resources;

namespace GalneLor.Global
{
    public class AALStrukApplikationsKonfigurationen
    {
        public AALStrukApplikationsKonfigurationen()
        {
            // Defaults are "0" for the database system and "3" for the trace level, both stored as
            // text. All other strings start empty and every Update flag starts false.
            DatenbankSystem = "0";
            DatenbankSystemUpdate = false;

            DatenbankVerzeichnis = string.Empty;
            DatenbankVerzeichnisUpdate = false;

            DatenbankServer = string.Empty;
            DatenbankServerUpdate = false;
            DatenbankServerPort = string.Empty;
            DatenbankServerPortUpdate = false;

            DatenbankBenutzer = string.Empty;
            DatenbankBenutzerUpdate = false;
            DatenbankKennwort = string.Empty;
            DatenbankKennwortUpdate = false;
            
            LogfileTraceLevel = "3";
            LogfileTraceLevelUpdate = false;
        }

        public string DatenbankSystem { get; set; }
        public bool DatenbankSystemUpdate { get; set; }
        public string DatenbankVerzeichnis { get; set; }
        public bool DatenbankVerzeichnisUpdate { get; set; }
        
        public string DatenbankServer { get; set; }
        public bool DatenbankServerUpdate { get; set; }
        public string DatenbankServerPort { get; set; }
        public bool DatenbankServerPortUpdate { get; set; }

        public string DatenbankBenutzer { get; set; }
        public bool DatenbankBenutzerUpdate { get; set; }
        public string DatenbankKennwort { get; set; }
        public bool DatenbankKennwortUpdate { get; set; }

        public string LogfileTraceLevel { get; set; }
        public bool LogfileTraceLevelUpdate { get; set; }
    }
}

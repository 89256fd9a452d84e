using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using System.Diagnostics;
using System.IO;

namespace GalneLor.Utilities
{
    public static partial class AOLOTools
    {
        /// <summary>
        /// Takes the standard wage types of the program (AOImport/lohn/lohnarten.xml, rows of
        /// AMAMOLOLohnart columns) into the client database for the year; with year 0 each row
        /// keeps the year of the file, or takes the current calendar year when it has none.
        /// </summary>
        public static void InitialisierenMADB_Lohnarten(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            string datei = GLXmlFileLohnartenPfadAndName.Replace('\\', Path.DirectorySeparatorChar);

            if (pContextMandantLohn == null || !AALGlobal.FileExist(datei))
            {
                AALGlobalLog.Write(TraceLevel.Warning, @"Keine XML-Datei mit den Lohnarten gefunden");
                return;
            }

            AALGlobalLog.Write(TraceLevel.Info, @"Start XML Lohnarten einlesen");
            List<AMAMOLOLohnart> lohnarten = AALVersion.LeseXmlTabelle<AMAMOLOLohnart>(datei);

            foreach (AMAMOLOLohnart lohnart in lohnarten)
            {
                if (pJahr > 0)
                {
                    lohnart.AMAKJJahr = pJahr;
                }
                else if (lohnart.AMAKJJahr == 0)
                {
                    lohnart.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
                }
            }

            AALGlobalLog.Write(TraceLevel.Info, @"Ende XML Lohnarten einlesen");

            if (lohnarten.Count > 0)
            {
                AMADBLOLohnart.InsertList(pContextMandantLohn, lohnarten, true);
            }
        }
    }
}

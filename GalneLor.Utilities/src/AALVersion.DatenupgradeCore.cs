/*
 * Brings a client database up to the program's level in two ways. Version_1076_Core applies one
 * schema migration and records the new schema number. Version_DatenupgradeCore runs the data
 * adjustments for each version between a given data-upgrade version and the program's target
 * version. Both compare against the static GLProgrammDBVersionMandant of this partial class, and
 * Version_1076_Core also reads and writes the static AktuelleDatenbankVersionMandant, so calls
 * made in one process see each other's updates. The data ladder tests its thresholds in ascending
 * order, calling a per-version routine between start and end log entries or, for versions with no
 * data change, writing one log entry. Version_1040_Datenupgrade_Core is one such routine: it loads
 * the AMAMOLOLohnart rows, sets a missing AMALAVorerfassung value to false on a filtered subset,
 * and saves.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities.Datenbank.MigrationsCore.Mandant;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalneLor.Utilities
{
    public static partial class AALVersion
    {
        #region Mandant
        /// <summary>
        /// Version 1076
        /// </summary>
        public static void Version_1076_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Runs only when the stored client schema is below 1076 and the program's target
            // schema is at least 1076, so a second call after a successful run, or a
            // program built for an older schema, skips the step.
            if (AktuelleDatenbankVersionMandant < 1076 && GLProgrammDBVersionMandant >= 1076)
            {
                // If Up throws, the version number below is never advanced, so the stored schema
                // stays below 1076 and the whole step is tried again on the next call.
                try
                {
                    // The migration object is created fresh for this one call, and Up must finish
                    // before anything records the new version; the order of these three steps is
                    // what keeps the recorded number from running ahead of the schema.
                    AOMandantContextUpdate_1076 fAufgabeMandant = new AOMandantContextUpdate_1076();
                    fAufgabeMandant.Up();

                    // The static field is set before the parameter is written, so within this
                    // process later checks already see 1076 even if the write on the next line
                    // throws.
                    AktuelleDatenbankVersionMandant = 1076;
                    // Persists the version under the key "MADBVE" for this client's ID as the
                    // int's string form, for example "1076".
                    AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                    // With client ID 7 the message reads: upgrade resource text, then " (", the
                    // client label, ": 7) 1076 (MADBVE)".
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)", false, "");
                }
                catch (Exception ex)
                {
                    // Nothing is logged or rolled back here; the caught exception is thrown on to
                    // the caller.
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Example trace: with a stored data version of 1050 and a program version of 1062, the
        /// rungs for 1051 and 1052 run data routines, 1053 and 1054 only log, and 1060, 1061 and
        /// 1062 run data routines; rungs at or below 1050 and above 1062 are skipped. The parameter
        /// is passed by value and never changed, and this method stores no new data version itself,
        /// so every applicable rung runs in a single call.
        /// </summary>
        public static void Version_DatenupgradeCore(AAPMOMandant pMandant, int pAktuelleDatenbankVersion_Datenupgrade)
        {
            // One try covers the whole ladder, so the first rung that throws stops all later
            // rungs; changes made by earlier rungs are not undone by this method.
            try
            {
                // Each rung needs both conditions: the data is older than the threshold and the
                // program is built for at least that version. A program at 1040 with data at 1039
                // runs only this rung.
                if (pAktuelleDatenbankVersion_Datenupgrade < 1040 && GLProgrammDBVersionMandant >= 1040)
                {
                    // fVersion only feeds the log text; it must match the threshold in the
                    // condition and the routine called, or the log will name the wrong version.
                    int fVersion = 1040;
                    //Daten anpassen

                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                    // Called between the start and end log entries; if it throws, the end entry is
                    // not written, so a start entry without a matching end marks the failing
                    // version.
                    Version_1040_Datenupgrade_Core(pMandant);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                }

                // Rungs like this one have no data routine; they write a single "no data
                // adjustment" entry so that the log still names every version passed.
                if (pAktuelleDatenbankVersion_Datenupgrade < 1041 && GLProgrammDBVersionMandant >= 1041)
                {
                    int fVersion = 1041;

                    // Uses the Keine_DatenAnpassen resource instead of the Start/Ende pair that
                    // data rungs use.
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Keine_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                }

                if (pAktuelleDatenbankVersion_Datenupgrade < 1042 && GLProgrammDBVersionMandant >= 1042)
                {
                    int fVersion = 1042;

                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Keine_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                }

                if (pAktuelleDatenbankVersion_Datenupgrade < 1043 && GLProgrammDBVersionMandant >= 1043)
                {
                    int fVersion = 1043;
                    //Daten anpassen

                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                    // Same pattern as 1040: start entry, routine for this version, end entry.
                    Version_1043_Datenupgrade_Core(pMandant);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                }

                if (pAktuelleDatenbankVersion_Datenupgrade < 1044 && GLProgrammDBVersionMandant >= 1044)
                {
                    int fVersion = 1044;
                    //Daten anpassen

                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                    Version_1044_Datenupgrade_Core(pMandant);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                }

                if (pAktuelleDatenbankVersion_Datenupgrade < 1045 && GLProgrammDBVersionMandant >= 1045)
                {
                    int fVersion = 1045;
                    //Daten anpassen

                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                    Version_1045_Datenupgrade_Core(pMandant);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                }

                if (pAktuelleDatenbankVersion_Datenupgrade < 1046 && GLProgrammDBVersionMandant >= 1046)
                {
                    int fVersion = 1046;
                    //Daten anpassen

                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                    Version_1046_Datenupgrade_Core(pMandant);
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                }

            // From here the rungs sit at a shallower indent but are still inside the try opened
            // above; its closing brace follows the 1076 rung.
            if (pAktuelleDatenbankVersion_Datenupgrade < 1047 && GLProgrammDBVersionMandant >= 1047)
            {
                int fVersion = 1047;
                //Daten anpassen

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                Version_1047_Datenupgrade_Core(pMandant);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1048 && GLProgrammDBVersionMandant >= 1048)
            {
                int fVersion = 1048;

                // Another log-only rung between the data rungs for 1047 and 1049.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Keine_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1049 && GLProgrammDBVersionMandant >= 1049)
            {
                int fVersion = 1049;
                //Daten anpassen
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                // Runs only after 1047 and 1048 have been handled in this same call, because rungs
                // are tested strictly in ascending order.
                Version_1049_Datenupgrade_Core(pMandant);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1050 && GLProgrammDBVersionMandant >= 1050)
            {
                int fVersion = 1050;
                //Daten anpassen

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                Version_1050_Datenupgrade_Core(pMandant);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1051 && GLProgrammDBVersionMandant >= 1051)
            {
                int fVersion = 1051;
                //Daten anpassen

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                Version_1051_Datenupgrade_Core(pMandant);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1052 && GLProgrammDBVersionMandant >= 1052)
            {
                int fVersion = 1052;
                //Daten anpassen

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                Version_1052_Datenupgrade_Core(pMandant);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1053 && GLProgrammDBVersionMandant >= 1053)
            {
                int fVersion = 1053;

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Keine_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1054 && GLProgrammDBVersionMandant >= 1054)
            {
                int fVersion = 1054;

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Keine_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            // There are no rungs for 1055 through 1059, so with data at 1054 and a program at 1060
            // only this rung runs.
            if (pAktuelleDatenbankVersion_Datenupgrade < 1060 && GLProgrammDBVersionMandant >= 1060)
            {
                int fVersion = 1060;
                //Daten anpassen

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                Version_1060_Datenupgrade_Core(pMandant);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1061 && GLProgrammDBVersionMandant >= 1061)
            {
                int fVersion = 1061;
                //Daten anpassen

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                Version_1061_Datenupgrade_Core(pMandant);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1062 && GLProgrammDBVersionMandant >= 1062)
            {
                int fVersion = 1062;
                //Daten anpassen

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                Version_1062_Datenupgrade_Core(pMandant);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1063 && GLProgrammDBVersionMandant >= 1063)
            {
                int fVersion = 1063;
                //Daten anpassen

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                Version_1063_Datenupgrade_Core(pMandant);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1064 && GLProgrammDBVersionMandant >= 1064)
            {
                int fVersion = 1064;
                //Daten anpassen

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                Version_1064_Datenupgrade_Core(pMandant);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1065 && GLProgrammDBVersionMandant >= 1065)
            {
                int fVersion = 1065;

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Keine_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1066 && GLProgrammDBVersionMandant >= 1066)
            {
                int fVersion = 1066;
                //Daten anpassen
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                Version_1066_Datenupgrade_Core(pMandant);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            // Log-only rung between the data rungs 1066 and 1068.
            if (pAktuelleDatenbankVersion_Datenupgrade < 1067 && GLProgrammDBVersionMandant >= 1067)
            {
                int fVersion = 1067;
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Keine_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1068 && GLProgrammDBVersionMandant >= 1068)
            {
                int fVersion = 1068;
                //Daten anpassen
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                // Each data routine gets only the client object; the database it touches comes
                // from whatever the routine opens itself, as Version_1040 does with the global
                // connection string.
                Version_1068_Datenupgrade_Core(pMandant);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1069 && GLProgrammDBVersionMandant >= 1069)
            {
                int fVersion = 1069;

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Keine_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1070 && GLProgrammDBVersionMandant >= 1070)
            {
                int fVersion = 1070;
                //Daten anpassen
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                Version_1070_Datenupgrade_Core(pMandant);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1071 && GLProgrammDBVersionMandant >= 1071)
            {
                int fVersion = 1071;
                //Daten anpassen
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                Version_1071_Datenupgrade_Core(pMandant);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1072 && GLProgrammDBVersionMandant >= 1072)
            {
                int fVersion = 1072;
                //Daten anpassen
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                Version_1072_Datenupgrade_Core(pMandant);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1073 && GLProgrammDBVersionMandant >= 1073)
            {
                int fVersion = 1073;
                //Daten anpassen

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                Version_1073_Datenupgrade_Core(pMandant);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            if (pAktuelleDatenbankVersion_Datenupgrade < 1074 && GLProgrammDBVersionMandant >= 1074)
            {
                int fVersion = 1074;

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Keine_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            // Data rung; a program version of 1074 stops before this rung, leaving 1075 and 1076
            // for a later call with a newer program.
            if (pAktuelleDatenbankVersion_Datenupgrade < 1075 && GLProgrammDBVersionMandant >= 1075)
            {
                int fVersion = 1075;
                //Daten anpassen

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                Version_1075_Datenupgrade_Core(pMandant);
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }

            // Last rung, matching the schema step in Version_1076_Core; a program version above
            // 1076 gets no further data steps from this ladder.
            if (pAktuelleDatenbankVersion_Datenupgrade < 1076 && GLProgrammDBVersionMandant >= 1076)
            {
                int fVersion = 1076;
                //Daten anpassen

                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Start_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
                Version_1076_Datenupgrade_Core(pMandant);
                // After this end entry the method returns without recording 1076 or any other data
                // version.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_Ende_DatenAnpassen + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + fVersion.ToString(), false, "");
            }
            }
            catch (Exception ex)
            {
                // Any failure from a rung or a log call is thrown on to the caller after the
                // ladder stops.
                throw ex;
            }
        }

			#region Versions_Core

			/// <summary>
			/// Opens its own context on the client connection string, loads every AMAMOLOLohnart
			/// row, and for rows of type Zeitminute with calculation type Arbeitsminute whose
			/// AMALAVorerfassung is null, sets that value to false and saves once. Rows already
			/// holding true or false are left alone, so running it twice changes nothing the second
			/// time.
			/// </summary>
			public static void Version_1040_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            // Exceptions from opening, querying, updating or saving all leave through the rethrow
            // below.
            try
                {
                    // The using block disposes the context even when an update throws; since
                    // SaveChanges is the last step, nothing pending is saved in that case.
                    using (AOMandantLohnContextCore db_Mandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // Called before any query so that the loads and updates below run on this
                        // context.
                        AOMandantLohnContextCore.CheckDbConnectionOpen(db_Mandant);

                        // SelectAll's result is copied into a list, so the filter below runs in
                        // memory over all loaded rows.
                        List<AMAMOLOLohnart> flAlle = new List<AMAMOLOLohnart>(AMADBLOLohnart.SelectAll(db_Mandant));

                        // An empty table skips the loop; SaveChanges below is still called, with
                        // nothing pending.
                        if (flAlle != null && flAlle.Count > 0)
                        {
                            // The filtered rows are copied into their own list, so the set to
                            // change is fixed before the first change. Example: three
                            // Zeitminute/Arbeitsminute rows with AMALAVorerfassung null, true and
                            // false give a list of one, the null row; a row of another type with
                            // null is not touched.
                            foreach (AMAMOLOLohnart f in new List<AMAMOLOLohnart>(flAlle.Where(w => w.AMALALohnartTyp == (int)AMALOEnumLohnartTyp.Zeitminute && w.AMALABerechnungsTyp == (int)AMALOEnumLohnartBerechnungsarten.Arbeitsminute && w.AMALAVorerfassung == null)))
                            {
                                // false replaces the missing value, which also takes the row out
                                // of the filter for any later run.
                                f.AMALAVorerfassung = false;
                                // Each changed row goes to Update on the same context that
                                // SaveChanges is called on below.
                                AMADBLOLohnart.Update(db_Mandant, f, true);

                            }
                        }

                        // Called once after the loop, on the same context every Update used.
                        db_Mandant.SaveChanges();

                    }
                }
                catch (Exception ex)
                {
                    // The exception is thrown on to Version_DatenupgradeCore, which passes it
                    // further up and stops the ladder at 1040.
                    throw ex;
                }
        }

			#endregion // Versions_Core

        #endregion // Mandant
    }
}

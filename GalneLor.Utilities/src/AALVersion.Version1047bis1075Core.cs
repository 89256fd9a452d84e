/*
 * Moves one mandant's database forward through a fixed chain of version steps, with targets from
 * 1047 to 1075, each step running its own AOMandantContextUpdate_NNNN migration. Every
 * Version_NNNN_Core method tests the shared static AktuelleDatenbankVersionMandant against its own
 * target and against GLProgrammDBVersionMandant. If both tests pass, it runs Up(), raises the
 * shared value, stores it under MADBVE for the mandant, and writes an info log line. Each guard
 * reads the value the previous step left, so callers must invoke the steps in ascending order for
 * a database to pass through every migration in between. A step that throws ends the chain there,
 * and the version stays at the last completed step.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Resources.Resources;
using System;
namespace GalneLor.Utilities
{
    public static partial class AALVersion
    {
        #region NEU - Versions-Änderung aktualisieren...

        /// <summary>
        /// Applies the 1047 migration for one mandant. pMandant supplies the ID under which the new
        /// version is stored and logged.
        /// </summary>
        public static void Version_1047_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Both tests must hold. With the recorded version at 1046 and the program expecting
            // 1075, 1046 < 1047 and 1046 < 1075, so the step runs. At 1047 or above it is skipped,
            // so calling it again changes nothing.
            if (AktuelleDatenbankVersionMandant < 1047)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        // A new migration object is built on every call, and nothing from it is
                        // kept after the step.
                        var AOMandantUpdate1047 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1047();
                        // Up() runs before any bookkeeping, so the version is raised only after
                        // the schema change returns without throwing.
                        AOMandantUpdate1047.Up();
                        // The shared static value is raised first because the next step's guard
                        // reads it directly, not the stored parameter.
                        AktuelleDatenbankVersionMandant = 1047;
                        // Persists the version as text under the key MADBVE for this mandant's ID,
                        // so a later start begins above 1047 instead of repeating this migration.
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        // Logged after the store, using the already raised value. The line is the
                        // upgrade text, the mandant label and ID in parentheses, then the new
                        // version followed by (MADBVE).
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        // Any exception from Up(), the parameter write or the log call reaches the
                        // caller, which stops the remaining steps.
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Second step. It assumes Version_1047_Core already ran when the database started below
        /// 1047, because it reads the value that step set.
        /// </summary>
        public static void Version_1048_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Worked case: recorded 1047 and program 1050 gives 1047 < 1048 and 1047 < 1050, so
            // the 1048 migration runs. With the program at 1047 the second test fails and nothing
            // changes.
            if (AktuelleDatenbankVersionMandant < 1048)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1048 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1048();
                        // If Up() throws, the lines below never run, so the shared version stays
                        // at 1047 and MADBVE keeps its previous text.
                        AOMandantUpdate1048.Up();
                        AktuelleDatenbankVersionMandant = 1048;
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        // The rethrow leaves the step counter where the failed migration found it,
                        // so a later run retries 1048.
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// The 1049 step follows the same pattern: guard, migrate, raise, store, log.
        /// </summary>
        public static void Version_1049_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Called on a database already recorded at 1060, 1060 < 1049 is false and the step
            // does nothing, whatever the program version is.
            if (AktuelleDatenbankVersionMandant < 1049)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1049 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1049();
                        AOMandantUpdate1049.Up();
                        // The new value is assigned before the store. If SetMandantDBParameter
                        // then throws, the shared value already reads 1049 while MADBVE still
                        // holds the older number.
                        AktuelleDatenbankVersionMandant = 1049;
                        // The key string must match what the version is later read from; every
                        // step in this file writes the same key.
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Runs the 1050 migration when the recorded version is below both 1050 and the program's
        /// expected version.
        /// </summary>
        public static void Version_1050_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Example: recorded 1049 and program 1049 means 1049 < 1050 holds but 1049 < 1049 does
            // not, so the step is skipped and the chain effectively stops at 1049.
            if (AktuelleDatenbankVersionMandant < 1050)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1050 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1050();
                        // The migration runs inside the try, so its failure skips the version
                        // update below.
                        AOMandantUpdate1050.Up();
                        // Setting exactly 1050, not an increment, keeps the recorded value equal
                        // to the last migration applied.
                        AktuelleDatenbankVersionMandant = 1050;
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1051. Like the others, it returns silently when either guard fails, with no log
        /// entry.
        /// </summary>
        public static void Version_1051_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // The second test compares the current version, not 1051, with the program version.
            // Recorded 1050 and program 1051 passes both tests.
            if (AktuelleDatenbankVersionMandant < 1051)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1051 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1051();
                        // After this returns, the schema matches 1051 and the lines below record
                        // that fact.
                        AOMandantUpdate1051.Up();
                        AktuelleDatenbankVersionMandant = 1051;
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        // The ID goes through ToString() here and in the store, so the log and the
                        // parameter name the same mandant.
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1052. Ascending calls 1051 then 1052 on a database at 1050, with the program at
        /// 1052, apply both migrations.
        /// </summary>
        public static void Version_1052_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Trace of that sequence: after 1051 ran, the value is 1051, and 1051 < 1052 and 1051
            // < 1052, so this runs and leaves 1052.
            if (AktuelleDatenbankVersionMandant < 1052)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1052 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1052();
                        // A fresh 1052 migration object is built and run once per call that passes
                        // the guards.
                        AOMandantUpdate1052.Up();
                        AktuelleDatenbankVersionMandant = 1052;
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        // The exception surfaces to the caller without further handling, so no
                        // partial version record is written for 1052.
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1053. Continuing the trace above, the value is 1052 and the program is at 1052.
        /// </summary>
        public static void Version_1053_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Then 1052 < 1053 holds but 1052 < 1052 does not, so this and every later step are
            // skipped.
            if (AktuelleDatenbankVersionMandant < 1053)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1053 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1053();
                        AOMandantUpdate1053.Up();
                        // Recorded only after Up() finished; the store and log below report 1053.
                        AktuelleDatenbankVersionMandant = 1053;
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1054, the last step before the 1060 step in this file.
        /// </summary>
        public static void Version_1054_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // A database recorded at 1053 with the program at 1054 or higher passes both tests
            // here.
            if (AktuelleDatenbankVersionMandant < 1054)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1054 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1054();
                        AOMandantUpdate1054.Up();
                        AktuelleDatenbankVersionMandant = 1054;
                        // After this write, a restart reads 1054 and the 1047 to 1054 steps all
                        // skip on their first test.
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Directly after the 1054 step, so a database recorded at 1054 goes straight to the 1060
        /// migration.
        /// </summary>
        public static void Version_1060_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Trace: recorded 1054 and program 1075 gives 1054 < 1060 and 1054 < 1075, so this
            // runs and sets 1060 in one step.
            if (AktuelleDatenbankVersionMandant < 1060)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1060 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1060();
                        // This migration is the only schema change between 1054 and 1060 in this
                        // sequence.
                        AOMandantUpdate1060.Up();
                        // Jumping to 1060 makes the steps below target 1061 and up, and the
                        // earlier steps see a value above their targets.
                        AktuelleDatenbankVersionMandant = 1060;
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1061, which reads the value the 1060 step left.
        /// </summary>
        public static void Version_1061_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Recorded 1060 and program 1060 fails the second test, so no 1061 work is done on a
            // program that expects 1060.
            if (AktuelleDatenbankVersionMandant < 1061)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1061 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1061();
                        AOMandantUpdate1061.Up();
                        AktuelleDatenbankVersionMandant = 1061;
                        // Every step stores into the same MADBVE entry; the latest successful step
                        // wins.
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1062. A failure in 1061 never reaches here, because that exception propagates
        /// out of the sequence first.
        /// </summary>
        public static void Version_1062_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Recorded 1061 and program 1070: 1061 < 1062 and 1061 < 1070, so it runs.
            if (AktuelleDatenbankVersionMandant < 1062)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1062 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1062();
                        // The 1062 migration class name carries the same number that is written as
                        // the version below.
                        AOMandantUpdate1062.Up();
                        AktuelleDatenbankVersionMandant = 1062;
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1063, run only after 1062 when the calls are ascending.
        /// </summary>
        public static void Version_1063_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // If 1075 had been called first, the value would already be 1075 and this test would
            // skip the 1063 migration for good.
            if (AktuelleDatenbankVersionMandant < 1063)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1063 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1063();
                        AOMandantUpdate1063.Up();
                        // Assigning 1063 here is what lets the 1064 guard pass on the next call.
                        AktuelleDatenbankVersionMandant = 1063;
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1064, following the pattern of the earlier steps.
        /// </summary>
        public static void Version_1064_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // A database still recorded at 1047 would also pass these tests, since 1047 < 1064,
            // but it would then skip migrations 1048 to 1063.
            if (AktuelleDatenbankVersionMandant < 1064)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1064 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1064();
                        AOMandantUpdate1064.Up();
                        AktuelleDatenbankVersionMandant = 1064;
                        // The value stored here is the single source a later start reads from
                        // MADBVE for this mandant.
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1065.
        /// </summary>
        public static void Version_1065_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Recorded 1064 and program 1065 passes both tests; afterwards 1065 < 1065 blocks
            // every later step.
            if (AktuelleDatenbankVersionMandant < 1065)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1065 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1065();
                        AOMandantUpdate1065.Up();
                        AktuelleDatenbankVersionMandant = 1065;
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        // On failure, the shared value stays 1064, so retrying the sequence starts
                        // again at this step.
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1066.
        /// </summary>
        public static void Version_1066_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // The first test alone makes the step idempotent: a second call after success sees
            // 1066 < 1066 as false.
            if (AktuelleDatenbankVersionMandant < 1066)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1066 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1066();
                        // Run exactly once per successful upgrade past 1065.
                        AOMandantUpdate1066.Up();
                        AktuelleDatenbankVersionMandant = 1066;
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1067.
        /// </summary>
        public static void Version_1067_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Recorded 1066 and program 1068 gives 1066 < 1067 and 1066 < 1068, so the migration
            // runs.
            if (AktuelleDatenbankVersionMandant < 1067)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1067 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1067();
                        AOMandantUpdate1067.Up();
                        AktuelleDatenbankVersionMandant = 1067;
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        // The info entry is written only when the migration ran, so missing
                        // entries mean the step was skipped or failed.
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1068. Continuing the previous trace, the value is now 1067 and the program is at
        /// 1068.
        /// </summary>
        public static void Version_1068_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // 1067 < 1068 and 1067 < 1068 both hold, so this runs, and the 1069 step then fails
            // its second test.
            if (AktuelleDatenbankVersionMandant < 1068)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1068 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1068();
                        AOMandantUpdate1068.Up();
                        AktuelleDatenbankVersionMandant = 1068;
                        // This write marks 1068 as applied for the mandant whose ID is passed in.
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1069.
        /// </summary>
        public static void Version_1069_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Skipped without any log when the program expects 1068 or less, as the trace above
            // shows.
            if (AktuelleDatenbankVersionMandant < 1069)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1069 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1069();
                        // The migration runs against the mandant database; this code passes it no
                        // connection or mandant ID.
                        AOMandantUpdate1069.Up();
                        AktuelleDatenbankVersionMandant = 1069;
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1070.
        /// </summary>
        public static void Version_1070_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Recorded 1069 and program 1075 gives 1069 < 1070 and 1069 < 1075, so it runs.
            if (AktuelleDatenbankVersionMandant < 1070)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1070 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1070();
                        AOMandantUpdate1070.Up();
                        AktuelleDatenbankVersionMandant = 1070;
                        // The number is converted with ToString() before storing, so MADBVE holds
                        // the decimal text 1070.
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1071.
        /// </summary>
        public static void Version_1071_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Needs the value left by 1070. Without that call the value would still be 1069, and
            // this step would apply 1071 on top of a schema still at 1069.
            if (AktuelleDatenbankVersionMandant < 1071)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        // The migration object goes out of scope at the end of the try block.
                        var AOMandantUpdate1071 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1071();
                        AOMandantUpdate1071.Up();
                        AktuelleDatenbankVersionMandant = 1071;
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1072.
        /// </summary>
        public static void Version_1072_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Recorded 1071 and program 1072 passes. The program then being at 1072 halts the
            // chain after this step.
            if (AktuelleDatenbankVersionMandant < 1072)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1072 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1072();
                        AOMandantUpdate1072.Up();
                        AktuelleDatenbankVersionMandant = 1072;
                        // From here on, the stored and shared values both read 1072 unless a later
                        // step advances them.
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1073.
        /// </summary>
        public static void Version_1073_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Recorded 1072 and program 1073: 1072 < 1073 and 1072 < 1073, so this runs.
            if (AktuelleDatenbankVersionMandant < 1073)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1073 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1073();
                        AOMandantUpdate1073.Up();
                        AktuelleDatenbankVersionMandant = 1073;
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        // A failure here leaves 1072 recorded both in memory and in MADBVE.
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Step to 1074.
        /// </summary>
        public static void Version_1074_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // The same two-part guard applies: below 1074 and below the program's expected
            // version.
            if (AktuelleDatenbankVersionMandant < 1074)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1074 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1074();
                        AOMandantUpdate1074.Up();
                        AktuelleDatenbankVersionMandant = 1074;
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        // The value logged is 1074, read after the assignment above.
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                }
        }

        /// <summary>
        /// Last step in this sequence. After it runs, the recorded version is 1075 and every guard
        /// above fails on later calls.
        /// </summary>
        public static void Version_1075_Core(AAPMOMandant pMandant, bool pAufrufAusDatensicherung)
        {
            // Recorded 1074 and program 1075 gives 1074 < 1075 and 1074 < 1075, so the final
            // migration runs. Afterwards 1075 < 1075 is false, so a repeat call does nothing.
            if (AktuelleDatenbankVersionMandant < 1075)
                if (AktuelleDatenbankVersionMandant < GLProgrammDBVersionMandant)
                {
                    try
                    {
                        var AOMandantUpdate1075 = new GalneLor.Utilities.Datenbank.MigrationsCore.Mandant.AOMandantContextUpdate_1075();
                        AOMandantUpdate1075.Up();
                        // With 1075 recorded, a program expecting 1075 finds the mandant database
                        // fully migrated through this chain.
                        AktuelleDatenbankVersionMandant = 1075;
                        AMADBParameter.SetMandantDBParameter("MADBVE", AktuelleDatenbankVersionMandant.ToString(), pMandant.AAPMAMandantID);
                        AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, AOResource.TRC_DBMandant_UpgradeVersion + " (" + AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + ") " + AktuelleDatenbankVersionMandant.ToString() + " (MADBVE)");
                    }
                    catch (System.Exception ex)
                    {
                        // A failed final step leaves the mandant at 1074, and the exception
                        // reaches the code that started the sequence.
                        throw ex;
                    }
                }
        }

        #endregion
    }
}

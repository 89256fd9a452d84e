/*
 * Writes the application's trace output to one log file in the log subfolder of the configuration
 * folder. On first use, the static constructor turns a numeric setting into a TraceSwitch level.
 * Unless that level is Off, it opens the file in append mode and adds a TextWriterTraceListener to
 * the global Trace listeners; if that fails, the process ends. The Write overloads check the
 * switch, prefix level messages with user, time and level label, trim the file once it passes
 * 3,000,000 bytes, and flush after each line.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Security.Principal;
using System.Diagnostics;


using GalneLor.Model;
using GalneLor.Resources;

namespace GalneLor.Global
{
    /// <summary>
    /// Both overrides ignore their message, so a listener of this type produces no output.
    /// </summary>
    public class FileLogTraceListener : TraceListener
    {

        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
        }
    }


    public static class AALGlobalLog
    {
        /// <summary>
        /// The three path fields and ListenerLog are filled only by CreatOrOpenLogFile, so they
        /// stay null while logging is off.
        /// </summary>
        public static string GLLogFileName;
        public static string GLLogFilePfad;
        public static string GLLogFilePfadAndName;
        public static TraceSwitch GLGalneLorLog;
        public static TextWriterTraceListener ListenerLog;


        /// <summary>
        /// Runs once, on first access to the class, so the level read from
        /// AALGlobal.GLLogFileTraceLevel is fixed for the process. Values 0 to 3 map to Off, Error,
        /// Warning and Info; any other value, negative ones included, maps to Verbose.
        /// </summary>
        static AALGlobalLog()
        {

            GLGalneLorLog = new TraceSwitch("GalneLorLog", "GalneLor Logfile");

            if (AALGlobal.GLLogFileTraceLevel == 0)
            {
                GLGalneLorLog.Level = TraceLevel.Off;
            }
            else if (AALGlobal.GLLogFileTraceLevel == 1)
            {
                GLGalneLorLog.Level = TraceLevel.Error;
            }
            else if (AALGlobal.GLLogFileTraceLevel == 2)
            {
                GLGalneLorLog.Level = TraceLevel.Warning;
            }
            else if (AALGlobal.GLLogFileTraceLevel == 3)
            {
                GLGalneLorLog.Level = TraceLevel.Info;
            }
            else
            {
                GLGalneLorLog.Level = TraceLevel.Verbose;
            }


            // Opening the file needs the switch level set above, because CreatOrOpenLogFile checks
            // GalneLorLogOn itself.
            if (GalneLorLogOn() == true)
            {
                try
                {
                    if (CreatOrOpenLogFile() == false)
                    {
                        // A false result means the file could not be opened and the user has
                        // already seen the error box; the process then ends with exit code 0.
                        System.Environment.Exit(0);
                    }
                }
                catch (Exception e)
                {
                    Write(TraceLevel.Error, e.Message, true);
                }
            }

        }


        /// <summary>
        /// Returns true when logging is off or the listener was added. After an exception it
        /// returns false and reports the error in a message box that tells the user the application
        /// will end, instead of rethrowing.
        /// </summary>
        public static bool CreatOrOpenLogFile()
        {

            bool blnRueckgabe = true;
            bool blnLogVorhanden = false;

            if (GalneLorLogOn() == true)
            {

                try
                {
                    GLLogFileName = "GalneLor.Log";
                    string temppath = AALGlobal.GLApplikationsKonfigPfade + "\\log";
                    if (!Directory.Exists(temppath))
                    {
                        Directory.CreateDirectory(temppath);
                    }
                    GLLogFilePfad = temppath;
                    GLLogFilePfadAndName = GLLogFilePfad + "\\" + GLLogFileName;

                    // Existence is checked before the FileStream is created, because
                    // FileMode.Append creates a missing file and would hide that it is new.
                    if (File.Exists(GLLogFilePfadAndName))
                    {
                        blnLogVorhanden = true;
                    }

                    // FileShare.ReadWrite lets other handles read and write the file while this
                    // stream holds it open.
                    FileStream fsLogfile = new FileStream(GLLogFilePfadAndName, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);

                    // File permissions are set only for a freshly created file.
                    if (blnLogVorhanden == false)
                    {
                        AALGlobal.SetFileBerechtigung(GLLogFilePfadAndName);
                    }

                    ListenerLog = new TextWriterTraceListener(fsLogfile, "GalneLorLog");

                    // Each call adds another listener to the global Trace.Listeners collection,
                    // and every Trace.WriteLineIf in this class goes to all registered listeners.
                    Trace.Listeners.Add(ListenerLog);
                }
                catch (Exception e)
                {

                    blnRueckgabe = false;               

                    string _messageString = e.Message + System.Environment.NewLine + System.Environment.NewLine + "Die Applikation wird beendet.";

                    AALGlobal.SetMouseCursorToNull();

                    MessageBox.Show(_messageString, GalneLor.Resources.Resources.AOResource.TXT_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
            }

            return blnRueckgabe;


        }


        /// <summary>
        /// Translates each group of the current Windows identity to an NTAccount name (DOMAIN\name
        /// form) and compares it with pGroupName using exact, case-sensitive equality. Translate
        /// throws for a group that cannot be mapped to an account name.
        /// </summary>
        public static bool IsUserInGroup(string pGroupName)
        {

            foreach (IdentityReference groups in WindowsIdentity.GetCurrent().Groups)
            {
                string strGroupName = groups.Translate(typeof(System.Security.Principal.NTAccount)).Value;

                if (pGroupName == strGroupName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Once the file exceeds 3,000,000 bytes, the oldest third of its lines is dropped: with
        /// 1000 lines, (int)(1000 * 0.33) = 330 are removed and 670 kept. The listener is closed
        /// first so its stream releases the file before the rewrite, and CreatOrOpenLogFile then
        /// reopens it in append mode.
        /// </summary>
        static void CheckGroesseLogfileTrim(string pFilename)
        {

            FileInfo info = new FileInfo(pFilename);

            if (Convert.ToDecimal(info.Length) > 3000000)
            {

                ListenerClose();

                List<string> file = [.. File.ReadAllLines(pFilename)];

                int iAnzahlZeilenDieGeloeschWerdenSollen = (int)(file.Count * 0.33);

                List<string> newlog = [.. file.Skip(iAnzahlZeilenDieGeloeschWerdenSollen)];

                File.WriteAllLines(pFilename, newlog);

                CreatOrOpenLogFile();

            }
        }
    
        /// <summary>
        /// TraceSwitch reports TraceError as true for every level from Error upward, so this
        /// returns true for any level except Off.
        /// </summary>
        public static bool GalneLorLogOn()
        {
            bool blnLogAktiv = false;

            if (GLGalneLorLog.TraceError == true)
            {
                blnLogAktiv = true;
            }
            else if (GLGalneLorLog.TraceWarning == true)
            {
                blnLogAktiv = true;
            }
            else if (GLGalneLorLog.TraceInfo == true)
            {
                blnLogAktiv = true;
            }
            else if (GLGalneLorLog.TraceVerbose == true)
            {
                blnLogAktiv = true;
            }

            return blnLogAktiv;
        }

        /// <summary>
        /// Only Error, Warning and Info are logged, each gated by its own switch flag; any other
        /// level, Verbose included, suppresses the line. A null or empty message writes nothing,
        /// but the mouse cursor is still reset when pSetMouseCursorNull is true.
        /// </summary>
        public static void Write(TraceLevel pLevel, string pMeldung, bool pSetMouseCursorNull = true, string pDatumZeit = "")
        {

            bool blnLogAktiv = false;
            string strBemerkung = "";

            if (pSetMouseCursorNull == true)
            {                
                AALGlobal.SetMouseCursorToNull();
            }

            if (!string.IsNullOrEmpty(pMeldung))
            {

                switch (pLevel)
                {
                    case TraceLevel.Error:
                        blnLogAktiv = GLGalneLorLog.TraceError;
                        strBemerkung = GalneLor.Resources.Resources.AOResource.TRC_Level_Error;
                        break;

                    case TraceLevel.Warning:
                        blnLogAktiv = GLGalneLorLog.TraceWarning;
                        strBemerkung = GalneLor.Resources.Resources.AOResource.TRC_Level_Warning;                       
                        break;

                    case TraceLevel.Info:
                        blnLogAktiv = GLGalneLorLog.TraceInfo;
                        strBemerkung = GalneLor.Resources.Resources.AOResource.TRC_Level_Info;
                        break;

                    default:
                        blnLogAktiv = false;
                        break;
                }


                // Without a logged-in user or user name, lines are attributed to "ADMIN".
                string anName = "ADMIN";
                if (AALGlobal.GLAngemeldeterBenutzer != null && !string.IsNullOrEmpty(AALGlobal.GLAngemeldeterBenutzer.AAPBEBenutzer))
                {
                    anName = AALGlobal.GLAngemeldeterBenutzer.AAPBEBenutzer;
                }

                // The size check runs only when this message will actually be written.
                if (blnLogAktiv == true)
                {
                    CheckGroesseLogfileTrim(GLLogFilePfadAndName);
                }

                // Fields are user, timestamp, level label and message, separated by tabs. A
                // non-empty pDatumZeit replaces the generated timestamp verbatim.
                if (string.IsNullOrEmpty(pDatumZeit))
                {
                    Trace.WriteLineIf(blnLogAktiv, anName + "\t" + DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff") + "\t" + strBemerkung + "\t" + pMeldung);
                }
                else
                {
                    Trace.WriteLineIf(blnLogAktiv, anName + "\t" + pDatumZeit + "\t" + strBemerkung + "\t" + pMeldung);
                }

                // Flushing after each line puts the entry on disk without waiting for the writer's
                // buffer to fill.
                ListenerFlush();

            }
        }

        /// <summary>
        /// Writes the bare message, with no user, time or level prefix, whenever any level is on,
        /// and never trims the file.
        /// </summary>
        public static void Write(string pMeldung)
        {

            Trace.WriteLineIf(GalneLorLogOn(), pMeldung);

            ListenerFlush();
        }

        /// <summary>
        /// Writes an 80-character dash separator line under the same condition as the bare Write.
        /// </summary>
        public static void WriteLine()
        {

            try
            {
                string strLinie = "--------------------------------------------------------------------------------";
                Trace.WriteLineIf(GalneLorLogOn(), strLinie);

                ListenerFlush();

            }
            catch (Exception)
            {
                throw;
            }
            
        }

        /// <summary>
        /// Both helpers do nothing while logging is off or before a listener exists.
        /// </summary>
        public static void ListenerFlush()
        {
            if (GalneLorLogOn() && ListenerLog != null)
            {
                ListenerLog.Flush();
            }
        }

        public static void ListenerClose()
        {
            if (GalneLorLogOn() && ListenerLog != null)
            {
                ListenerLog.Close();
            }
        }

    }
}

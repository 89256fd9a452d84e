/*
 * Reads and writes three kinds of XML settings files and copies their values to and from static
 * structures on AALGlobal: an application file under ProgramData, a per-user file under roaming
 * AppData, and one M#########.xml file per client beside it. The path methods must run first,
 * because every reader and writer returns without action while its path is empty; the static
 * constructor sets the user path, loads the user file and adapts its theme. Readers take only
 * elements that have text, and they write a first file when none exists. Writers either rebuild a
 * whole file or update elements in place. Exceptions are logged, not thrown.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;

using System.Windows;
using DevExpress.Xpf.Core;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Holds no settings of its own. Every value read or written here lives in static fields of
    /// AALGlobal and its structures. The XML element names are repeated as string literals in the
    /// readers, the writers and the updaters, so a renamed element has to be changed in each of
    /// those places.
    /// </summary>
    public static class AOUKonfigurationsDateien
    {
        /// <summary>
        /// Converted with Convert.ToString and passed as the key argument to AALEncryption for the
        /// outgoing mail password: to Encrypt in CreateBenutzerKonfigurationen and
        /// SetBenutzerKonfigurationen, and to Decrypt in GetBenutzerKonfigurationen. All three
        /// calls must see the same value, or a stored password cannot be read back with the key
        /// used to write it. The database password in the application file uses a separate literal
        /// key instead.
        /// </summary>
        private static int MVectorVerwschluesselung = 1001;

        #region  *** Construktoren ***

        /// <summary>
        /// Statischer Konstruktor wird immer zu erst ausgeführt
        /// </summary>
        static AOUKonfigurationsDateien()
        {
            //Der statische Konstruktor wird die Benutzerkonfiguration hohlen
            // Benutzerkonfigurationspfad setzen
            SetBenutzerKonfigurationenPfad();

            // Runs once, before the first use of any member of the class.
            // SetBenutzerKonfigurationenPfad must come first, because GetBenutzerKonfigurationen
            // does nothing while GLBenutzerKonfigPfadeUndName is empty. The path itself stays
            // empty unless AALGlobal.GLApplikationsPfad is already filled when the class is first
            // touched; in that case no user settings are loaded here and the in-memory structure
            // keeps its defaults.
            GetBenutzerKonfigurationen();
            // Runs after the load so that it sees the theme name from the file. An exchanged name
            // is changed only in memory and reaches the file the next time a writer saves the user
            // settings.
            ThemeUmschluesselung();
        }


        #endregion

        #region  *** Appliaktionskonfigurtionen ***

        /// <summary>
        /// Setzt den Applikationskonfigurationspfad
        /// Ist der Anwendungsordner auf einem Netzlaufwerk muss die Applikation als Administrator gestartet werden
        /// </summary>
        public static void SetApplikationsKonfigurationenPfad()
        {
            // Both fields are cleared first. When the application path is empty, when ProgramData
            // cannot be found, or when an exception occurs, they stay empty instead of keeping an
            // earlier path. SetApplikationsKonfigurationen, UpdateApplikationsKonfigurationen and
            // GetApplikationsKonfigurationen test for empty and then return without touching any
            // file.
            AALGlobal.GLApplikationsKonfigPfade = string.Empty;
            AALGlobal.GLApplikationsKonfigPfadeUndName = String.Empty;
            string lProgrammdaten = string.Empty;
            string lConfiguration = string.Empty;
            
            // The start parameter folder replaces ProgramData only when GLServerInstallation is
            // also true; a given folder without that flag is ignored. ProgramData is read from the
            // PROGRAMDATA environment variable, which gives null when it is not set, and then no
            // path is built. Any exception in this block is logged by the catch and leaves the
            // fields as cleared above.
            try
            {
                // Sind schon Konfigurationen vorhanden
                if (!String.IsNullOrEmpty(AALGlobal.GLApplikationsPfad))
                {
                    
                   //**************************************************
                   // Zusammenbau von Pfade und Name
                    //**************************************************   

                    // Der Windowsordner mit den Programmdaten
                    if (!String.IsNullOrEmpty(AALGlobal.GLStartParameterProgrammdateVerzeichnis) && (AALGlobal.GLServerInstallation == true))
                        {
                            //Wurden Startparameter mit dem Programm geliefert z.B. das der Programmordner ein Serverordner ist im folgender Form /programmdatenverzeichnis=<Verzeichnis> 
                            // So wird der Konfigurationsordner in diesem Ordner erstellt
                            lProgrammdaten = AALGlobal.GLStartParameterProgrammdateVerzeichnis;
                        }
                        else
                        {
                            // Der Standartordner wo die Programmdaten liegen
                            lProgrammdaten = Environment.GetEnvironmentVariable("PROGRAMDATA");
                        }


                        //Prüfen ob die Variable gefüllt ist
                        if (!string.IsNullOrEmpty(lProgrammdaten))
                        {
                            // Wurde ein Konfigurationsordner mitgegeben
                            if (!string.IsNullOrEmpty(AALGlobal.GLStartParameterConfig))
                            {
                                // The name given at start is used as it stands instead of the
                                // hash. Installations started with the same name therefore share
                                // one folder, and the same name also picks the per-user folder in
                                // SetBenutzerKonfigurationenPfad.
                                lConfiguration = AALGlobal.GLStartParameterConfig;
                            }                           
                            else
                            {
                                // Erstellen eines Hashcodes mit MD5
                                lConfiguration = AOUTools.GetMd5Hash(MD5.Create(), AALGlobal.GLApplikationsPfad);
                            }
              
                            // The result is ProgramData (or the start parameter folder) +
                            // \GalneLor\ + config name. Without a config name, the hash of the
                            // application path is used. This gives each installation folder its
                            // own settings folder. Running the program from another folder
                            // produces another hash and starts with a new, empty settings folder.
                            AALGlobal.GLApplikationsKonfigPfade = lProgrammdaten + "\\GalneLor\\" + lConfiguration;
                            // This combined path is the one the readers and writers of the
                            // application file open. SetApplikationsKonfigurationen creates only
                            // the folder path before saving. The file name part comes from
                            // AALGlobal.GLApplikationsKonfigFileName.
                            AALGlobal.GLApplikationsKonfigPfadeUndName = AALGlobal.GLApplikationsKonfigPfade + "\\" + AALGlobal.GLApplikationsKonfigFileName;
                        }
                    }
            }
            catch (Exception lException)
            {
                // GetBaseException returns the innermost exception, so the log shows the first
                // cause instead of a wrapping exception.
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Erstellen der AppAplikations.Config oder Einträge werden geändert in der Konfigurationsdatei
        /// </summary>
        public static void SetApplikationsKonfigurationen(AALStrukApplikationsKonfigurationen pApplikationsKonfiguration)
        {
            // The document is built from nothing and saved over the whole file, so any element not
            // produced in this call is gone afterwards. That covers fields whose Update flag is
            // false, empty values, and the lizenzierung and elm blocks, which
            // GetApplikationsKonfigurationen reads but this method never writes.
            // UpdateApplikationsKonfigurationen is the method that changes single elements of an
            // existing file.
            XmlDocument lDoc = new XmlDocument();
            // Captured before saving, because after Save the file always exists and a first
            // creation could no longer be told apart from a rewrite.
            bool lAppConfigVorhanden = false;

            // A failure before Save leaves the file untouched. A failure in SetFileBerechtigung
            // after Save leaves the new file written but without the permission step. Both cases
            // are only logged.
            try
            {
                // Prüfen ob Außergwöhnliche Fehler sind
                if (pApplikationsKonfiguration != null && !string.IsNullOrEmpty(AALGlobal.GLApplikationsKonfigPfade))
                {
                    // Prüfen ob die Datei schon vorhanden ist
                    if (System.IO.File.Exists(AALGlobal.GLApplikationsKonfigPfadeUndName))
                    {
                        lAppConfigVorhanden = true;
                    }

                    //Erstellen des Xmldokumentes*****************************************
                    XmlDeclaration lXmlDeclaration = lDoc.CreateXmlDeclaration("1.0", null, null);
                    // With Encoding set, the saved declaration names utf-8, which matches the
                    // UTF-8 StreamReader the readers of this file use.
                    lXmlDeclaration.Encoding = "utf-8";
                    lDoc.AppendChild(lXmlDeclaration);

                    //Erstellen der Knoten Application Root
                    XmlNode lApplicationroot = lDoc.CreateElement("configuration");
                    // configuration, appSettings and the two containers below form the paths
                    // configuration/appSettings/datenbank/ and configuration/appSettings/logfile/
                    // that the reader and the updater select. A renamed element has to be renamed
                    // there as well.
                    lDoc.AppendChild(lApplicationroot);

                    //Erstellen der Knoten appSetiings
                    XmlNode lAppSettings = lDoc.CreateElement("appSettings");
                    lApplicationroot.AppendChild(lAppSettings);

                    //Erstellen der Knoten datenbank im appSetiings
                    XmlNode lDatenbanken = lDoc.CreateElement("datenbank");
                    // The datenbank container is always written, even when none of its children
                    // are. The reader then finds no child elements and keeps every database global
                    // as it was.
                    lAppSettings.AppendChild(lDatenbanken);

                    // Erstellen des Datenbanksystems
                    if (pApplikationsKonfiguration.DatenbankSystemUpdate == true)
                    {
                        XmlElement lDatenbankSystem = lDoc.CreateElement("datenbankSystem");
                        if (lDatenbankSystem != null && lDatenbankSystem.ParentNode != null)
                        {
                            lDatenbankSystem.ParentNode.RemoveAll();
                        }

                        // All six database values follow one rule: an element is written only when
                        // its Update flag is true and its text is non-empty. Example:
                        // DatenbankSystemUpdate true with an empty DatenbankSystem writes no
                        // datenbankSystem element, and a later UpdateApplikationsKonfigurationen
                        // for that field then finds no element to change.
                        if (!string.IsNullOrEmpty(pApplikationsKonfiguration.DatenbankSystem))
                        {
                            lDatenbankSystem.InnerText = pApplikationsKonfiguration.DatenbankSystem.ToString();
                            lDatenbanken.AppendChild(lDatenbankSystem);
                        }
                    }
                    
                    // Erstellen des Datenbankverzeichnis
                    if (pApplikationsKonfiguration.DatenbankVerzeichnisUpdate == true)
                    {
                        XmlElement lDatenbankVerzeichnis = lDoc.CreateElement("datenbankVerzeichnis");
                        if (!string.IsNullOrEmpty(pApplikationsKonfiguration.DatenbankVerzeichnis))
                        {
                            lDatenbankVerzeichnis.InnerText = pApplikationsKonfiguration.DatenbankVerzeichnis.ToString();
                            // The folder text is stored exactly as passed; nothing here checks
                            // whether the directory exists.
                            lDatenbanken.AppendChild(lDatenbankVerzeichnis);
                        }
                    }

                    // Erstellen des Datenbankdatenbankserver
                    if (pApplikationsKonfiguration.DatenbankServerUpdate == true)
                    {
                        XmlElement lDatenbankServer = lDoc.CreateElement("datenbankServer");
                        if (!string.IsNullOrEmpty(pApplikationsKonfiguration.DatenbankServer))
                        {
                            lDatenbankServer.InnerText = pApplikationsKonfiguration.DatenbankServer.ToString();
                            lDatenbanken.AppendChild(lDatenbankServer);
                        }
                    }

                    // Erstellen des Datenbankserverportes
                    if (pApplikationsKonfiguration.DatenbankServerPortUpdate == true)
                    {
                        XmlElement lDatenbankServerPort = lDoc.CreateElement("datenbankServerPort");
                        if (!string.IsNullOrEmpty(pApplikationsKonfiguration.DatenbankServerPort))
                        {
                            // The port is kept as text, both in the structure and in the file. No
                            // number check happens on either side, unlike the trace level.
                            lDatenbankServerPort.InnerText = pApplikationsKonfiguration.DatenbankServerPort.ToString();
                            lDatenbanken.AppendChild(lDatenbankServerPort);
                        }
                    }

                    // Erstellen des Datenbankbenutzer
                    if (pApplikationsKonfiguration.DatenbankBenutzerUpdate == true)
                    {
                        XmlElement lDatenbankBenutzer = lDoc.CreateElement("datenbankBenutzer");
                        if (!string.IsNullOrEmpty(pApplikationsKonfiguration.DatenbankBenutzer))
                        {
                            lDatenbankBenutzer.InnerText = pApplikationsKonfiguration.DatenbankBenutzer.ToString();
                            lDatenbanken.AppendChild(lDatenbankBenutzer);
                        }
                    }

                    // Erstellen des Datenbankkennwort
                    if (pApplikationsKonfiguration.DatenbankKennwortUpdate == true)
                    {
                        XmlElement lDatenbankKennwort = lDoc.CreateElement("datenbankKennwort");
                        if (!string.IsNullOrEmpty(pApplikationsKonfiguration.DatenbankKennwort))
                        {
                            // The password text is written exactly as passed.
                            // GetApplikationsKonfigurationen hands whatever it finds in this
                            // element to AALEncryption.Decrypt, so the text stored here has to be
                            // in the form Decrypt reads.
                            lDatenbankKennwort.InnerText = pApplikationsKonfiguration.DatenbankKennwort.ToString();
                            lDatenbanken.AppendChild(lDatenbankKennwort);
                        }
                    }

                    //Erstellen der Knoten logfile im appSetiings
                    XmlNode lLogfiles = lDoc.CreateElement("logfile");
                    // The logfile container is written like datenbank, even when traceLevel is
                    // left out.
                    lAppSettings.AppendChild(lLogfiles);

                    // Erstellen Logfile Level
                    if (pApplikationsKonfiguration.LogfileTraceLevelUpdate == true)
                    {
                        XmlElement lLogfileTraceLevel = lDoc.CreateElement("traceLevel");
                        if (lLogfileTraceLevel != null && lLogfileTraceLevel.ParentNode != null)
                        {
                            lLogfileTraceLevel.ParentNode.RemoveAll();
                        }
                        
                        if (lLogfileTraceLevel != null && !string.IsNullOrEmpty(pApplikationsKonfiguration.LogfileTraceLevel))
                        {
                            // Written as given. GetApplikationsKonfigurationen applies it only
                            // when AALGlobal.IsNumeric accepts the text, so a non-numeric level is
                            // stored but ignored on every read.
                            lLogfileTraceLevel.InnerText = pApplikationsKonfiguration.LogfileTraceLevel.ToString();
                            lLogfiles.AppendChild(lLogfileTraceLevel);
                        }                        
                    }

                    //Speichen der Applikationskonfigurationen in die Datei
                    //Erstellen des Ordner für die Applikationskonfigurationen
                    AALGlobal.CreateDirectoryIfNotExist(AALGlobal.GLApplikationsKonfigPfade);
                    // The folder is created just before this because Save throws when the
                    // directory under ProgramData does not exist yet. That is the case on the
                    // first start with a new installation folder or configuration name.
                    lDoc.Save(AALGlobal.GLApplikationsKonfigPfadeUndName);

                    // Permissions are set only when the file did not exist before this call, using
                    // the flag captured at the start. A rewrite of an existing file makes no
                    // second call.
                    if (lAppConfigVorhanden == false)
                    {
                        // Außerhalb der OnMethode da diese Benutzerabhängig ist
                        AALGlobal.SetFileBerechtigung(AALGlobal.GLApplikationsKonfigPfadeUndName);
                    }                
                }
            }
            catch (Exception lException)
            {
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), true);
            }

    }

        /// <summary>
        /// Auswertung der Aplikationskonfgurationen
        /// </summary>
        public static void UpdateApplikationsKonfigurationen(AALStrukApplikationsKonfigurationen pApplikationsKonfiguration)
        {
            // Works on the existing file instead of rebuilding it, so elements whose Update flag
            // is false keep their stored text. When the file does not exist yet, nothing happens;
            // SetApplikationsKonfigurationen creates it.
            XmlDocument lDoc = new XmlDocument();

            try
            {
                // Prüfen ob sich ein Applikationskonfigurationspfad ausgewählt hat
                if (pApplikationsKonfiguration != null && (!String.IsNullOrEmpty(AALGlobal.GLApplikationsKonfigPfadeUndName)) && (AALGlobal.FileExist(AALGlobal.GLApplikationsKonfigPfadeUndName)))
                {
                    //Beschreiben des Konfigurationsfiles
                    // lesen xml 
                    lDoc = new XmlDocument();

                    // UTF-8 with byte order mark detection: a BOM at the start of the file
                    // overrides the given encoding, so a file saved as UTF-16 with a BOM still
                    // loads. 4096 is the size of the read buffer.
                    System.IO.StreamReader lSR = new System.IO.StreamReader(AALGlobal.GLApplikationsKonfigPfadeUndName, System.Text.Encoding.UTF8, true, 4096);
                    lDoc.Load(lSR);

                    //Datenbankkonfiguration
                    string lDBKonfigPfad = "configuration/appSettings/datenbank/";

                    // Erstellen des Datenbanksystem
                    if (pApplikationsKonfiguration.DatenbankSystemUpdate == true)
                    {
                        // Each flagged element must already exist. SelectSingleNode returns null
                        // for a missing one, the assignment throws, the catch logs it and the Save
                        // at the end is never reached, so none of the changes from this call are
                        // written. Files from SetApplikationsKonfigurationen contain only the
                        // elements that had a value when they were written.
                        lDoc.SelectSingleNode(lDBKonfigPfad + "datenbankSystem").InnerText = pApplikationsKonfiguration.DatenbankSystem;
                    }

                    // Erstellen des Datenbankverzeichnis
                    if (pApplikationsKonfiguration.DatenbankVerzeichnisUpdate == true)
                    {
                        // Unlike in SetApplikationsKonfigurationen, an empty value is not skipped
                        // here. A flagged field with an empty string clears the element text, and
                        // the reader then keeps the current global value instead of applying the
                        // empty one.
                        lDoc.SelectSingleNode(lDBKonfigPfad + "datenbankVerzeichnis").InnerText = pApplikationsKonfiguration.DatenbankVerzeichnis;
                    }

                    // Erstellen des Datenbankserver
                    if (pApplikationsKonfiguration.DatenbankServerUpdate == true)
                    {
                        lDoc.SelectSingleNode(lDBKonfigPfad + "datenbankServer").InnerText = pApplikationsKonfiguration.DatenbankServer;
                    }

                    // Erstellen des Datenbankserverport
                    if (pApplikationsKonfiguration.DatenbankServerPortUpdate == true)
                    {
                        lDoc.SelectSingleNode(lDBKonfigPfad + "datenbankServerPort").InnerText = pApplikationsKonfiguration.DatenbankServerPort;
                    }

                    // Erstellen des Datenbankbenutzer
                    if (pApplikationsKonfiguration.DatenbankBenutzerUpdate == true)
                    {
                        lDoc.SelectSingleNode(lDBKonfigPfad + "datenbankBenutzer").InnerText = pApplikationsKonfiguration.DatenbankBenutzer;
                    }

                    // Erstellen des Datenbankkennwort
                    if (pApplikationsKonfiguration.DatenbankKennwortUpdate == true)
                    {
                        // The password goes into the file as passed, as in
                        // SetApplikationsKonfigurationen, and is decrypted on the next read.
                        lDoc.SelectSingleNode(lDBKonfigPfad + "datenbankKennwort").InnerText = pApplikationsKonfiguration.DatenbankKennwort;
                    }

                    //Logfile Konfiguration
                    string lLFKonfigPfad = "configuration/appSettings/logfile/";

                    // Erstellen des Logfile Level
                    if (pApplikationsKonfiguration.LogfileTraceLevelUpdate == true)
                    {
                        lDoc.SelectSingleNode(lLFKonfigPfad + "traceLevel").InnerText = pApplikationsKonfiguration.LogfileTraceLevel;
                    }

                    // The reader still holds the file open. Closing it here releases the file
                    // before Save writes to the same path.
                    lSR.Close();

                    // Speichen der Applikationskonfigurationen in die Datei
                    lDoc.Save(AALGlobal.GLApplikationsKonfigPfadeUndName);
                }
            }
            catch (Exception lException)
            {
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), false);
            }
        }


        /// <summary>
        /// Aktiviert die Anwendungskonfigurationen von der XML Datei in die Datenbanktabellen der Klasse 
        /// Anwendungskonfigurationen
        /// </summary>
        public static void GetApplikationsKonfigurationen()
        {
            // Copies the application file into AALGlobal. A value is taken only when its element
            // exists and has non-empty text, so anything missing or empty keeps what the global
            // already held. Reading stops at the first exception, and values taken before it stay
            // applied. When the file is missing, a first file is written instead and logging is
            // set up at Info level.
            try
            {
                // Used only in the missing-file branch. Its two flags are set there, and its field
                // values, whatever its constructor leaves in them, become the content of the first
                // file.
                AALStrukApplikationsKonfigurationen lAppConfiguration = new AALStrukApplikationsKonfigurationen();

                //Feststellen ob die Konfigurations Datei vorhanden ist
                if (!string.IsNullOrEmpty(AALGlobal.GLApplikationsKonfigPfadeUndName))
                {
                    // Feststellen ob Konfigurationen sind vorhanden, wenn nicht sind es die Standartsconfigurationen und im Programmvereichnis wird die Datei geschrieben
                    // Also erstellen wir die Pfade für die die Standartseinstellungen und schreiben in die Datei
                    if (AALGlobal.FileExist(AALGlobal.GLApplikationsKonfigPfadeUndName))
                    {
                        // lesen xml 
                        XmlDocument lDoc = new XmlDocument();

                        System.IO.StreamReader lSR = new System.IO.StreamReader(AALGlobal.GLApplikationsKonfigPfadeUndName, System.Text.Encoding.UTF8, true, 4096);
                        lDoc.Load(lSR);
                        // The reader is closed right after Load, before any of the parsing below
                        // that might throw; this method never writes back to the file.
                        lSR.Close();

                        //Kontrolle der Datenbankeinstellungen
                        string lKnotenCOnfigPfad = "configuration/appSettings/datenbank/"; //inBase64 configuration/appSettings/datenbank/  Y29uZmlndXJhdGlvbi9hcHBTZXR0aW5ncy9kYXRlbmJhbmsv

                        // Ermittelung des Datenbanksystem
                        XmlNode lDBSystem = lDoc.SelectSingleNode(lKnotenCOnfigPfad + "datenbankSystem");
                        // Example: an element <datenbankSystem></datenbankSystem> has an empty
                        // InnerText, so GLDatenbankSystem keeps its previous value instead of
                        // being cleared.
                        if (lDBSystem != null && (!string.IsNullOrEmpty(lDBSystem.InnerText)))
                        {
                            AALGlobal.GLDatenbankSystem = lDBSystem.InnerText;
                        }

                        // Ermittelung des Datenbankverzeichnis
                        XmlNode lDBVerzeichnis = lDoc.SelectSingleNode(lKnotenCOnfigPfad + "datenbankVerzeichnis");
                        if (lDBVerzeichnis != null && (!string.IsNullOrEmpty(lDBVerzeichnis.InnerText)))
                        {
                            // The database folder text is copied as stored, without checking that
                            // the directory exists.
                            AALGlobal.GLDatenbankVerzeichnis = lDBVerzeichnis.InnerText;
                        }

                        // Ermittelung des Datenbankserver
                        XmlNode lDBServer = lDoc.SelectSingleNode(lKnotenCOnfigPfad + "datenbankServer");
                        if (lDBServer != null && (!string.IsNullOrEmpty(lDBServer.InnerText)))
                        {
                            // Server and port are copied as text; GLDatenbankServerPort is not
                            // checked for a number here.
                            AALGlobal.GLDatenbankServer = lDBServer.InnerText;
                        }

                        // Ermittelung des Datenbankserverport
                        XmlNode lDBServerPort = lDoc.SelectSingleNode(lKnotenCOnfigPfad + "datenbankServerPort");
                        if (lDBServerPort != null && (!string.IsNullOrEmpty(lDBServerPort.InnerText)))
                        {
                            AALGlobal.GLDatenbankServerPort = lDBServerPort.InnerText;
                        }

                        // Ermittelung des Datenbankbenutzer
                        XmlNode lDBBenutzer = lDoc.SelectSingleNode(lKnotenCOnfigPfad + "datenbankBenutzer");
                        if (lDBBenutzer != null && (!string.IsNullOrEmpty(lDBBenutzer.InnerText)))
                        {
                            AALGlobal.GLDatenbankBenutzer = lDBBenutzer.InnerText;
                        }

                        // Ermittelung des Datenbankkennwort
                        XmlNode lDBKennwort = lDoc.SelectSingleNode(lKnotenCOnfigPfad + "datenbankKennwort");
                        if (lDBKennwort != null && (!string.IsNullOrEmpty(lDBKennwort.InnerText)))
                        {
                            // The global is cleared before decrypting. If Decrypt throws, the
                            // catch leaves an empty password instead of one from an earlier read,
                            // and the trace level, license server and certificate elements after
                            // this point are not read either.
                            AALGlobal.GLDatenbankKennwort = "";
                            string lCipherTextKennwort = lDBKennwort.InnerText;

                            if (!string.IsNullOrEmpty(lCipherTextKennwort))
                            {
                                // The key argument is a literal of this method, not the
                                // MVectorVerwschluesselung value used for the mail password in the
                                // user file, so the two passwords are handled with different keys.
                                AALGlobal.GLDatenbankKennwort = AALEncryption.Decrypt(lCipherTextKennwort, "<DB-KENNWORT-SCHLUESSEL>");
                            }                           
                        }

                        //Kontrolle der Logfileeinstellungen
                        string lLFKnotenKonfigPfad = "configuration/appSettings/logfile/";

                        // Ermittelung des Logfile Level
                        XmlNode lLFTraceLevel = lDoc.SelectSingleNode(lLFKnotenKonfigPfad + "traceLevel");
                        if (lLFTraceLevel != null && (!string.IsNullOrEmpty(lLFTraceLevel.InnerText)))
                        {
                            // Text that AALGlobal.IsNumeric rejects never reaches Convert.ToInt32
                            // and leaves GLLogFileTraceLevel unchanged.
                            if (AALGlobal.IsNumeric(lLFTraceLevel.InnerText))
                            {
                                AALGlobal.GLLogFileTraceLevel = Convert.ToInt32(lLFTraceLevel.InnerText);
                            }                           
                        }

                        // Ermittelung des Lizenzservers (ohne Eintrag bleibt dieser Rechner)
                        XmlNode lKeygenServer = lDoc.SelectSingleNode("configuration/appSettings/lizenzierung/keygenServer");
                        // The lizenzierung block is read here, but SetApplikationsKonfigurationen
                        // never produces it. It exists only when put into the file by other means,
                        // and a rebuild of the file by that method removes it again.
                        if (lKeygenServer != null && (!string.IsNullOrEmpty(lKeygenServer.InnerText)))
                        {
                            // The value goes into a static field of KGTools rather than into
                            // AALGlobal. Without the element, that field keeps whatever value it
                            // already has.
                            Lizenzierung.KeyGenKlassenV1.KGTools.MKEYGEN_SERVER = lKeygenServer.InnerText;
                        }

                        // Ermittelung der Kennwörter der ELM-Zertifikate (ClientCertificate.p12 in ELM/Prod und ELM/Test)
                        XmlNode lELMProdKennwort = lDoc.SelectSingleNode("configuration/appSettings/elm/prodClientCertificatePwd");
                        // Like lizenzierung, the elm block is only read by this class, never
                        // written. Both certificate passwords are taken as plain text, without the
                        // Decrypt call used for datenbankKennwort.
                        if (lELMProdKennwort != null && (!string.IsNullOrEmpty(lELMProdKennwort.InnerText)))
                        {
                            AALGlobal.GLELMKonfiguration_Version_4_0.Prod_ClientCertificateFilePwd = lELMProdKennwort.InnerText;
                        }
                        XmlNode lELMTestKennwort = lDoc.SelectSingleNode("configuration/appSettings/elm/testClientCertificatePwd");
                        if (lELMTestKennwort != null && (!string.IsNullOrEmpty(lELMTestKennwort.InnerText)))
                        {
                            AALGlobal.GLELMKonfiguration_Version_4_0.TEST_ClientCertificateFilePwd = lELMTestKennwort.InnerText;
                        }
                    }
                    else
                    {
                        //Wenn es sich nicht um eine Setupapplikation handelt sollen die Informationen in eine XML Datei geschrieben werden
                        lAppConfiguration.DatenbankSystemUpdate = true;
                        // Only these two flags are set, so the first file holds at most
                        // datenbankSystem and traceLevel, each only when the fresh structure has
                        // non-empty text for it. With empty defaults, the file contains just the
                        // empty datenbank and logfile containers.
                        lAppConfiguration.LogfileTraceLevelUpdate = true;
                        // SetApplikationsKonfigurationen also needs the folder path. Both that
                        // path and the combined path tested above come from
                        // SetApplikationsKonfigurationenPfad.
                        SetApplikationsKonfigurationen(lAppConfiguration);

                        // 3 is the numeric value of TraceLevel.Info in System.Diagnostics, so the
                        // stored number and the log level set next agree. The log file is opened
                        // only in this first-start branch; when the file exists, this method
                        // leaves the log as it is.
                        AALGlobal.GLLogFileTraceLevel = 3; //Info
                        // Setzen des Level sauber
                        AALGlobalLog.GLGalneLorLog.Level = TraceLevel.Info;
                        // Logdatei
                        AALGlobalLog.CreatOrOpenLogFile();
                    }
                }
            }
            catch (Exception lException)
            {
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(),true);
            }       
        }

        #endregion

        #region ***  Benutzerkonfiguration ***

        /// <summary>
        /// Setzt den BenutzerKonfigurationenPfad
        /// </summary>
        public static void SetBenutzerKonfigurationenPfad()
        {
            // Cleared first for the same reason as the application paths.
            // GetBenutzerKonfigurationen, CreateBenutzerKonfigurationen and the client-file
            // methods test these fields and do nothing while they are empty.
            AALGlobal.GLBenutzerKonfigPfade = String.Empty;
            AALGlobal.GLBenutzerKonfigPfadeUndName = String.Empty;
            string lAppDatenverzeichnis = string.Empty;
            string lConfiguration = string.Empty;

            // The folder is chosen as for the application file: the start parameter folder only
            // when GLServerInstallation is true, otherwise the roaming AppData folder from
            // Environment.SpecialFolder.ApplicationData. With the same configuration name or hash,
            // the user folder and the ProgramData folder end in the same last segment.
            try
            {
                // Sind schon Konfigurationen vorhanden
                if (!String.IsNullOrEmpty(AALGlobal.GLApplikationsPfad))
                {
                    // Der Windowsordner AppData
                    if (!String.IsNullOrEmpty(AALGlobal.GLStartParameterAppDataVerzeichnis) && (AALGlobal.GLServerInstallation == true))
                    {
                        //Wurden Startparameter mit dem Programm geliefert z.B. das der Programmordner ein Serverordner ist im folgender Form /appdatenverzeichnis=<Verzeichnis> 
                        // So wird der Konfigurationsordner in diesem Ordner erstellt
                        lAppDatenverzeichnis = AALGlobal.GLStartParameterAppDataVerzeichnis;
                    }
                    else
                    {
                        // Der Standartordner wo die Programmdaten liegen
                        lAppDatenverzeichnis = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    }

                    //Prüfen ob die Variable gefüllt ist
                    if (!string.IsNullOrEmpty(lAppDatenverzeichnis))
                    {
                            // Wurde ein Konfigurationsordner mitgegeben
                            if (!string.IsNullOrEmpty(AALGlobal.GLStartParameterConfig))
                            {
                                // The same start parameter as in
                                // SetApplikationsKonfigurationenPfad, so one name selects both the
                                // machine-wide and the per-user settings folder.
                                lConfiguration = AALGlobal.GLStartParameterConfig;
                            }
                            else
                            {
                               // Erstellen eines Hashcodes mit MD5
                               lConfiguration = AOUTools.GetMd5Hash(MD5.Create(), AALGlobal.GLApplikationsPfad);
                            }

                            // Example: AppData "C:\Users\x\AppData\Roaming" with config name "abc"
                            // gives "C:\Users\x\AppData\Roaming\GalneLor\abc". The user file and
                            // all M#########.xml client files live in this folder.
                            AALGlobal.GLBenutzerKonfigPfade = lAppDatenverzeichnis + "\\GalneLor\\" + lConfiguration;
                            // The user-file methods test only this combined path, while the
                            // client-file methods use the folder alone. The DevExpress layout path
                            // set next ends in a backslash, unlike these two paths.
                            AALGlobal.GLBenutzerKonfigPfadeUndName = AALGlobal.GLBenutzerKonfigPfade + "\\" + AALGlobal.GLBenutzerKonfigFileName;
                        // Pfade für Einstellungen für Devexpresslayout
                        AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad = AALGlobal.GLBenutzerKonfigPfade + "\\DevExpressLayout\\";

                    }
                }
            }
            catch (Exception lException)
            {
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), true);
            }
        }



        /// <summary>
        /// Holt die Konfiguarionen des Benutzers aus der XML Datei und speichert sie in der Arbeitsspeicherstruktur da von AALGlobal
        /// </summary> 
        public static void GetBenutzerKonfigurationen()
        {
            // Copies the user file into AALGlobal.GLBenutzerKonfigurationen. An element counts
            // only when it exists with non-empty text, so missing values keep the in-memory
            // defaults. Numbers and yes/no values go through Convert.ToInt32 and
            // Convert.ToBoolean, which throw on text they cannot parse; the catch then logs it and
            // every later element is left unread. When the file does not exist, the current
            // in-memory values are written as the first file.
            try
            {
                //Feststellen ob es ein Konfigurationsverzeichnis gibt
                if (!string.IsNullOrEmpty(AALGlobal.GLBenutzerKonfigPfadeUndName))
                {
                    // Feststellen ob Konfigurationen sind vorhanden
                    if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfigPfadeUndName))
                    {
                        // lesen xml 
                        XmlDocument lDoc = new XmlDocument();

                        // Opened like the application file: UTF-8 with byte order mark detection
                        // and a 4096-byte buffer.
                        System.IO.StreamReader lSR = new System.IO.StreamReader(AALGlobal.GLBenutzerKonfigPfadeUndName, System.Text.Encoding.UTF8, true, 4096);
                        if (lSR != null)
                        {
                            lDoc.Load(lSR);
                            // Closed right after Load; nothing in this method writes back to the
                            // file.
                            lSR.Close();

                            //Kontrolle der Benutzerkonfigurationen

                            //Konstanten
                            string lBenuterKonfigPfad = "configuration/userSettings/";
                            // Each prefix ends in a slash, so a lookup is the prefix plus the
                            // element name, for example
                            // configuration/userSettings/dbSicherung/dbSicherungZielTyp. The
                            // container names must match the ones the writers create.
                            string lDBSicherungKonfigPfad = "configuration/userSettings/dbSicherung/";
                            string lKonfigPfadPostausgangsserver = "configuration/userSettings/postAusgangsServer/";
                            string lKonfigPfadAbsenderEMailAdresse = "configuration/userSettings/absenderEMailAdresse/";


                            // Ermittelung der Sprache
                            XmlNode lSprache = lDoc.SelectSingleNode(lBenuterKonfigPfad + "sprache");
                            if (lSprache != null && (!string.IsNullOrEmpty(lSprache.InnerText)))
                            {
                                // The null-forgiving operator only silences the compiler. A null
                                // GLBenutzerKonfigurationen throws here, the catch logs it, and no
                                // user setting is read.
                                AALGlobal.GLBenutzerKonfigurationen!.Sprache = lSprache.InnerText;
                            }

                            // Ermittelung des Themes
                            XmlNode lTheme = lDoc.SelectSingleNode(lBenuterKonfigPfad + "theme");
                            if (lTheme != null && !string.IsNullOrEmpty(lTheme.InnerText))
                            {
                                // The name is taken as stored. ThemeUmschluesselung, which the
                                // static constructor runs after this method, replaces any name the
                                // current theme list does not have.
                                AALGlobal.GLBenutzerKonfigurationen!.Theme = lTheme.InnerText;
                            }

                            // Ermittelung der Schriftart
                            XmlNode lFontFamily = lDoc.SelectSingleNode(lBenuterKonfigPfad + "fontFamily");
                            if (lFontFamily != null && !string.IsNullOrEmpty(lFontFamily.InnerText))
                            {
                                AALGlobal.GLBenutzerKonfigurationen!.FontFamily = lFontFamily.InnerText;
                            }

                            // Ermittelung des Zoomseinstellungen
                            XmlNode lZoomInProzent = lDoc.SelectSingleNode(lBenuterKonfigPfad + "zoomInProzent");
                            if (lZoomInProzent != null && !string.IsNullOrEmpty(lZoomInProzent.InnerText))
                            {
                                // Example: <zoomInProzent>110</zoomInProzent> gives 110, while
                                // text such as 110% throws in Convert.ToInt32 and ends the read at
                                // this point.
                                AALGlobal.GLBenutzerKonfigurationen!.ZoomInProzent = Convert.ToInt32(lZoomInProzent.InnerText);
                            }

                            // Letzte gestartete Mandantenid
                            XmlNode lLetzteMandantenID = lDoc.SelectSingleNode(lBenuterKonfigPfad + "letzteMandatenID");
                            if (lLetzteMandantenID != null && !string.IsNullOrEmpty(lLetzteMandantenID.InnerText))
                            {
                                // The element is spelled letzteMandatenID here and in both
                                // writers. All three places must keep the same spelling for the
                                // value to be found again.
                                AALGlobal.GLBenutzerKonfigurationen!.LetzteMandantenID = Convert.ToInt32(lLetzteMandantenID.InnerText);
                            }

                            // Direktaufruf Mandant
                            XmlNode lMandantDirektAufrufAktiv = lDoc.SelectSingleNode(lBenuterKonfigPfad + "mandantDirektAufrufAktiv");
                            if (lMandantDirektAufrufAktiv != null && !string.IsNullOrEmpty(lMandantDirektAufrufAktiv.InnerText))
                            {
                                // Convert.ToBoolean accepts True and False in any letter case,
                                // which covers the True and False that bool.ToString produces in
                                // the writers. Other text, such as 1 or yes, throws.
                                AALGlobal.GLBenutzerKonfigurationen!.MandantDirektAufrufAktiv = Convert.ToBoolean(lMandantDirektAufrufAktiv.InnerText);
                            }

                            // Letzte Adressenanzeigeart
                            XmlNode lLetzteMandantenAdresseAnzeigeArt = lDoc.SelectSingleNode(lBenuterKonfigPfad + "letzteMandantenAdresseAnzeigeart");
                            if (lLetzteMandantenAdresseAnzeigeArt != null && !string.IsNullOrEmpty(lLetzteMandantenAdresseAnzeigeArt.InnerText))
                            {
                                // The writers store this number only when it is above 0, so a file
                                // never holds 0 for it, and in that case the in-memory default
                                // stays.
                                AALGlobal.GLBenutzerKonfigurationen!.LetzteMandantenAdresseAnzeigeArt = Convert.ToInt32(lLetzteMandantenAdresseAnzeigeArt.InnerText);
                            }

                            // Enter durch Tab ersetzen
                            XmlNode lTastaturSteuerungEnterAlsTabAktiv = lDoc.SelectSingleNode(lBenuterKonfigPfad + "tastaturSteuerungEnterAlsTabAktiv");
                            if (lTastaturSteuerungEnterAlsTabAktiv != null && !string.IsNullOrEmpty(lTastaturSteuerungEnterAlsTabAktiv.InnerText))
                            {
                                AALGlobal.GLBenutzerKonfigurationen!.TastaturSteuerungEnterAlsTabAktiv = Convert.ToBoolean(lTastaturSteuerungEnterAlsTabAktiv.InnerText);
                            }


                            XmlNode lFensterDarstellung = lDoc.SelectSingleNode(lBenuterKonfigPfad + "fensterDarstellung");
                            if (lFensterDarstellung != null && !string.IsNullOrEmpty(lFensterDarstellung.InnerText))
                            {
                                AALGlobal.GLBenutzerKonfigurationen!.FensterDarstellung = lFensterDarstellung.InnerText;
                            }

                            //Datenbakensicherungseinstellungen***************************************************
                           

                            XmlNode lDBSicherungZielTyp = lDoc.SelectSingleNode(lDBSicherungKonfigPfad + "dbSicherungZielTyp");
                            if (lDBSicherungZielTyp != null && !string.IsNullOrEmpty(lDBSicherungZielTyp.InnerText))
                            {
                                // In SetBenutzerKonfigurationen the target type decides which of
                                // dbSicherungLaufwerk (type 10) and dbSicherungVerzeichnis (type
                                // 20) the file keeps. This reader takes both whenever they are
                                // present.
                                AALGlobal.GLBenutzerKonfigurationen!.DBSicherungZielTyp = Convert.ToInt32(lDBSicherungZielTyp.InnerText);
                            }

                            XmlNode lDBSicherungLaufwerk = lDoc.SelectSingleNode(lDBSicherungKonfigPfad + "dbSicherungLaufwerk");
                            if (lDBSicherungLaufwerk != null && !string.IsNullOrEmpty(lDBSicherungLaufwerk.InnerText))
                            {
                                AALGlobal.GLBenutzerKonfigurationen!.DBSicherungLaufwerk = lDBSicherungLaufwerk.InnerText;
                            }

                            XmlNode lDBSicherungVerzeichnis = lDoc.SelectSingleNode(lDBSicherungKonfigPfad + "dbSicherungVerzeichnis");
                            if (lDBSicherungVerzeichnis != null && !string.IsNullOrEmpty(lDBSicherungVerzeichnis.InnerText))
                            {
                                AALGlobal.GLBenutzerKonfigurationen!.DBSicherungVerzeichnis = lDBSicherungVerzeichnis.InnerText;
                            }

                            XmlNode lDBSicherungBeiProgrammendeAktiv = lDoc.SelectSingleNode(lDBSicherungKonfigPfad + "dbSicherungBeiProgrammendeAktiv");
                            if (lDBSicherungBeiProgrammendeAktiv != null && !string.IsNullOrEmpty(lDBSicherungBeiProgrammendeAktiv.InnerText))
                            {
                                // Each writer writes both backup flags whether they are true or
                                // false, so in files from this class these lookups find an
                                // element.
                                AALGlobal.GLBenutzerKonfigurationen!.DBSicherungBeiProgrammendeAktiv = Convert.ToBoolean(lDBSicherungBeiProgrammendeAktiv.InnerText);
                            }

                            XmlNode lDBSicherungDatumImDateinamenAktiv = lDoc.SelectSingleNode(lDBSicherungKonfigPfad + "dbSicherungDatumImDateinamenAktiv");
                            if (lDBSicherungDatumImDateinamenAktiv != null && !string.IsNullOrEmpty(lDBSicherungDatumImDateinamenAktiv.InnerText))
                            {
                                AALGlobal.GLBenutzerKonfigurationen!.DBSicherungDatumImDateinamenAktiv = Convert.ToBoolean(lDBSicherungDatumImDateinamenAktiv.InnerText);
                            }

                            XmlNode lDBSicherungZurueckHolenVerzeichnis = lDoc.SelectSingleNode(lDBSicherungKonfigPfad + "dbSicherungZurueckHolenVerzeichnis");
                            if (lDBSicherungZurueckHolenVerzeichnis != null && !string.IsNullOrEmpty(lDBSicherungZurueckHolenVerzeichnis.InnerText))
                            {
                                AALGlobal.GLBenutzerKonfigurationen!.DBSicherungZurueckHolenVerzsichnis = lDBSicherungZurueckHolenVerzeichnis.InnerText;
                            }
                            

                            //Postausgangsservereinstellungen***************************************************

                            XmlNode lServer = lDoc.SelectSingleNode(lKonfigPfadPostausgangsserver + "server");
                            if (lServer != null && (!String.IsNullOrEmpty(lServer.InnerText)))
                            {
                                // KonfigurationPostausgangsserver must exist in memory. A null one
                                // throws here and ends the read, including the sender addresses
                                // further down.
                                AALGlobal.GLBenutzerKonfigurationen!.KonfigurationPostausgangsserver!.Server = lServer.InnerText;
                            }

                            XmlNode lPort = lDoc.SelectSingleNode(lKonfigPfadPostausgangsserver + "port");
                            if(lPort != null && (!String.IsNullOrEmpty(lPort.InnerText)))
                            {
                                // The writers leave port out when Port has no value or is 0 or
                                // less, so a file without the element keeps the in-memory Port.
                                AALGlobal.GLBenutzerKonfigurationen!.KonfigurationPostausgangsserver!.Port = Convert.ToInt32(lPort.InnerText);
                            }

                            XmlNode lSSLAktivNode = lDoc.SelectSingleNode(lKonfigPfadPostausgangsserver + "sslAktiv");
                            if (lSSLAktivNode != null && !String.IsNullOrEmpty(lSSLAktivNode.InnerText))
                            {
                                // The SSL and authentication flags exist in the file only inside
                                // postAusgangsServer, which the writers add only for a non-empty
                                // server name. Without that element, these flags keep their
                                // in-memory values.
                                AALGlobal.GLBenutzerKonfigurationen!.KonfigurationPostausgangsserver!.SSLAktiv = Convert.ToBoolean(lSSLAktivNode.InnerText);
                            }

                            XmlNode lName = lDoc.SelectSingleNode(lKonfigPfadPostausgangsserver + "benutzerName");
                            if (lName != null && (!String.IsNullOrEmpty(lName.InnerText)))
                            {
                                AALGlobal.GLBenutzerKonfigurationen!.KonfigurationPostausgangsserver!.Benutzername = lName.InnerText;
                            }

                            XmlNode lAuthentifizierungAktiv = lDoc.SelectSingleNode(lKonfigPfadPostausgangsserver + "authentifizierungAktiv");
                            if (lAuthentifizierungAktiv != null && (!String.IsNullOrEmpty(lAuthentifizierungAktiv.InnerText)))
                            {
                                AALGlobal.GLBenutzerKonfigurationen!.KonfigurationPostausgangsserver!.AuthentifizierungAktiv = Convert.ToBoolean(lAuthentifizierungAktiv.InnerText);
                            }

                            XmlNode lKennwort = lDoc.SelectSingleNode(lKonfigPfadPostausgangsserver + "kennwort");
                            if (lKennwort != null && (!String.IsNullOrEmpty(lKennwort.InnerText)))
                            {
                                string lCipherText = lKennwort.InnerText;
                                // Decrypted with the MVectorVerwschluesselung string, the same
                                // argument the writers pass to Encrypt. A failure in Decrypt ends
                                // the read here.
                                AALGlobal.GLBenutzerKonfigurationen!.KonfigurationPostausgangsserver!.Kennwort = AALEncryption.Decrypt(lCipherText, Convert.ToString(MVectorVerwschluesselung));
                            }


                            //Absender EMailAdressen***************************************************

                            foreach (XmlNode lKonfigEmail in lDoc.SelectNodes(lKonfigPfadAbsenderEMailAdresse + "eMailAdresse"))
                            {
                                // One entry per eMailAdresse element under absenderEMailAdresse,
                                // in document order. Each needs an ID attribute and anzeigeName,
                                // eMail and default children. A missing one yields null, the
                                // access throws, and that entry and all later ones are skipped;
                                // the ! operators only silence the compiler.
                                AALStrukBenutzerAbsenderEMailAdressen lAbsenderEMailAdresse = new AALStrukBenutzerAbsenderEMailAdressen();

                                lAbsenderEMailAdresse.AbsenderEMailAdresseID = Convert.ToInt32(lKonfigEmail.Attributes!["ID"]!.Value);
                                lAbsenderEMailAdresse.Anzeigename = lKonfigEmail.SelectSingleNode("anzeigeName").InnerText;
                                lAbsenderEMailAdresse.EMailAdresse = lKonfigEmail.SelectSingleNode("eMail").InnerText;
                                // default holds True or False as written by
                                // SetBenutzerKonfigurationAbsenderEMailAdresse.
                                lAbsenderEMailAdresse.Default = Convert.ToBoolean(lKonfigEmail.SelectSingleNode("default").InnerText);

                                // Entries are added to the list already in memory without clearing
                                // it first, so calling this method twice in one session lists each
                                // address twice.
                                AALGlobal.GLBenutzerKonfigurationen!.ListAbsenderEMailAdresse!.Add(lAbsenderEMailAdresse);
                            }

                        }
                    }
                    else
                    {
                        //Wenn die Konfigurationsdatei nicht vorhanden ist wird ein leere xml Datei mit den Standarteinstellungen erstellt
                        //Schreibt die Inhalte der Benutzerdateien in eine xml Datei
                        CreateBenutzerKonfigurationen(AALGlobal.GLBenutzerKonfigurationen!);
                    }
                }
            }
            catch (Exception lException)
            {
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Erstellen der Knotenstruktur (Root) des XML Dokumentes der XML Datei des Benutzer
        /// </summary>
        public static void CreateBenutzerKonfigurationen(AALStrukBenutzerKonfigurationen pBenutzerKonfiguration)
        {
            // Builds the whole user file from the structure and saves it over any existing file.
            // This also drops the absenderEMailAdresse block, which only
            // SetBenutzerKonfigurationAbsenderEMailAdresse writes. Strings are written only when
            // non-empty, numbers only when above 0, and yes/no values always. A null
            // pBenutzerKonfiguration or an empty user folder writes nothing.
            XmlDocument lDoc = new XmlDocument();

            try
            {
                // Prüfen ob Außergwöhnliche Fehler sind
                if (pBenutzerKonfiguration != null && !string.IsNullOrEmpty(AALGlobal.GLBenutzerKonfigPfade))
                {
                    //Erstellen des Xmldokumentes*****************************************
                    XmlDeclaration lXmlDeclaration = lDoc.CreateXmlDeclaration("1.0", null, null);
                    lXmlDeclaration.Encoding = "utf-8";
                    lDoc.AppendChild(lXmlDeclaration);

                    //Erstellen der Knoten Application Root
                    XmlNode lApplicationroot = lDoc.CreateElement("configuration");
                    lDoc.AppendChild(lApplicationroot);

                    //Erstellen der Knoten appSetiings
                    XmlNode lUserSettings = lDoc.CreateElement("userSettings");
                    // The element names under userSettings must match the paths that
                    // GetBenutzerKonfigurationen reads and SetBenutzerKonfigurationen updates.
                    lApplicationroot.AppendChild(lUserSettings);

                    // Erstellen der Sprache
                    XmlElement lSprache = lDoc.CreateElement("sprache");
                    if (!string.IsNullOrEmpty(pBenutzerKonfiguration.Sprache))
                    {
                        lSprache.InnerText = pBenutzerKonfiguration.Sprache.ToString();
                        lUserSettings.AppendChild(lSprache);
                    }
                    // Erstellen des Theme
                    XmlElement lTheme = lDoc.CreateElement("theme");
                    if (!string.IsNullOrEmpty(pBenutzerKonfiguration.Theme))
                    {
                        lTheme.InnerText = pBenutzerKonfiguration.Theme.ToString();
                        lUserSettings.AppendChild(lTheme);
                    }
                    // Erstellen der Schriftart
                    XmlElement lFontFamiliy = lDoc.CreateElement("fontFamily");
                    if (!string.IsNullOrEmpty(pBenutzerKonfiguration.FontFamily))
                    {
                        lFontFamiliy.InnerText = pBenutzerKonfiguration.FontFamily.ToString();
                        lUserSettings.AppendChild(lFontFamiliy);
                    }
                    // Erstellen Zoom in Prozent
                    XmlElement lZoomInProzent = lDoc.CreateElement("zoomInProzent");
                    // Example: ZoomInProzent 0 writes no zoomInProzent element, and the reader
                    // then keeps whatever zoom value is in memory.
                    if (pBenutzerKonfiguration.ZoomInProzent > 0)
                    {
                        lZoomInProzent.InnerText = pBenutzerKonfiguration.ZoomInProzent.ToString();
                        lUserSettings.AppendChild(lZoomInProzent);
                    }

                    // Erstellen letzte gestartete Mandantenid
                    XmlElement lLetzteMandantenID = lDoc.CreateElement("letzteMandatenID");
                    if (pBenutzerKonfiguration.LetzteMandantenID > 0)
                    {
                        lLetzteMandantenID.InnerText = pBenutzerKonfiguration.LetzteMandantenID.ToString();
                        lUserSettings.AppendChild(lLetzteMandantenID);
                    }

                    // Erstellen Mandantendirektaufrufseinstellung
                    XmlElement lMandantDirektAufrufAktiv = lDoc.CreateElement("mandantDirektAufrufAktiv");
                    // Written for both true and false, as True or False from bool.ToString, which
                    // Convert.ToBoolean in the reader reads back.
                    lMandantDirektAufrufAktiv.InnerText = pBenutzerKonfiguration.MandantDirektAufrufAktiv.ToString();
                    lUserSettings.AppendChild(lMandantDirektAufrufAktiv);


                    // Erstellen letzte gestartete Adressenanzeigeart
                    XmlElement lLetzteMandantenAdresseAnzeigeArt = lDoc.CreateElement("letzteMandantenAdresseAnzeigeart");
                    // Same rule as for zoom and the client ID: 0 or less writes no element.
                    if (pBenutzerKonfiguration.LetzteMandantenAdresseAnzeigeArt > 0)
                    {
                        lLetzteMandantenAdresseAnzeigeArt.InnerText = pBenutzerKonfiguration.LetzteMandantenAdresseAnzeigeArt.ToString();
                        lUserSettings.AppendChild(lLetzteMandantenAdresseAnzeigeArt);
                    }

                    // Durch Enter durch Tab ersetzen
                    XmlElement lTastaturSteuerungEnterAlsTabAktiv = lDoc.CreateElement("tastaturSteuerungEnterAlsTabAktiv");
                    // Like the client direct-call flag, this is always written, so the file always
                    // states this setting.
                    lTastaturSteuerungEnterAlsTabAktiv.InnerText = pBenutzerKonfiguration.TastaturSteuerungEnterAlsTabAktiv.ToString();
                    lUserSettings.AppendChild(lTastaturSteuerungEnterAlsTabAktiv);

                    // Fensterdarstellung
                    XmlElement lFensterdarstellung = lDoc.CreateElement("fensterDarstellung");
                    if (!string.IsNullOrEmpty(pBenutzerKonfiguration.FensterDarstellung))
                    {
                        lFensterdarstellung.InnerText = pBenutzerKonfiguration.FensterDarstellung.ToString();
                        lUserSettings.AppendChild(lFensterdarstellung);
                    }

                    //Datenbakensicherungseinstellungen***************************************************

                    //Erstellen der Knoten appSetiings
                    XmlNode lDBSicherung = lDoc.CreateElement("dbSicherung");
                    // The dbSicherung container is always added, even when only its two yes/no
                    // children end up in it.
                    lUserSettings.AppendChild(lDBSicherung);

                    XmlElement lDBSicherungZielTyp = lDoc.CreateElement("dbSicherungZielTyp");
                    // With target type 0 no dbSicherungZielTyp element is written;
                    // SetBenutzerKonfigurationen likewise writes the type only when it is above 0.
                    if (pBenutzerKonfiguration.DBSicherungZielTyp > 0)
                    {
                        lDBSicherungZielTyp.InnerText = pBenutzerKonfiguration.DBSicherungZielTyp.ToString();
                        lDBSicherung.AppendChild(lDBSicherungZielTyp);
                    }

                    XmlElement lDBSicherungLaufwerk = lDoc.CreateElement("dbSicherungLaufwerk");
                    if (!string.IsNullOrEmpty(pBenutzerKonfiguration.DBSicherungLaufwerk))
                    {
                        lDBSicherungLaufwerk.InnerText = pBenutzerKonfiguration.DBSicherungLaufwerk.ToString();
                        // Drive and folder are both written when set, whatever the target type.
                        // Only SetBenutzerKonfigurationen keeps just the one that matches the
                        // type.
                        lDBSicherung.AppendChild(lDBSicherungLaufwerk);
                    }

                    XmlElement lDBSicherungVerzeichnis = lDoc.CreateElement("dbSicherungVerzeichnis");
                    if (!string.IsNullOrEmpty(pBenutzerKonfiguration.DBSicherungVerzeichnis))
                    {
                        lDBSicherungVerzeichnis.InnerText = pBenutzerKonfiguration.DBSicherungVerzeichnis.ToString();
                        lDBSicherung.AppendChild(lDBSicherungVerzeichnis);
                    }

                    XmlElement lDBSicherungBeiProgrammendeAktiv = lDoc.CreateElement("dbSicherungBeiProgrammendeAktiv");
                    lDBSicherungBeiProgrammendeAktiv.InnerText = pBenutzerKonfiguration.DBSicherungBeiProgrammendeAktiv.ToString();
                    lDBSicherung.AppendChild(lDBSicherungBeiProgrammendeAktiv);

                    XmlElement lDBSicherungDatumImDateinamenAktiv = lDoc.CreateElement("dbSicherungDatumImDateinamenAktiv");
                    lDBSicherungDatumImDateinamenAktiv.InnerText = pBenutzerKonfiguration.DBSicherungDatumImDateinamenAktiv.ToString();
                    lDBSicherung.AppendChild(lDBSicherungDatumImDateinamenAktiv);

                    XmlElement lDBSicherungZurueckHolenVerzeichnis = lDoc.CreateElement("dbSicherungZurueckHolenVerzeichnis");
                    if (!string.IsNullOrEmpty(pBenutzerKonfiguration.DBSicherungZurueckHolenVerzsichnis))
                    {
                        lDBSicherungZurueckHolenVerzeichnis.InnerText = pBenutzerKonfiguration.DBSicherungZurueckHolenVerzsichnis.ToString();
                        lDBSicherung.AppendChild(lDBSicherungZurueckHolenVerzeichnis);
                    }
                    

                    //Postausgangsservereinstellungen***************************************************

                    // Daten für den Postausgang
                    // Wir erstellen einen gesammten Knoten nur dann wenn ein Inhalt vorhanden ist
                    XmlNode lKonfigPostausgansserver = lDoc.CreateElement("postAusgangsServer");

                    if (lKonfigPostausgansserver != null && lKonfigPostausgansserver.ParentNode != null)
                    {
                        lKonfigPostausgansserver.ParentNode.RemoveAll();
                    }

                       // Erstellen des Servers
                       if (!string.IsNullOrEmpty(pBenutzerKonfiguration.KonfigurationPostausgangsserver!.Server))
                       {
                            // The postAusgangsServer container is attached only when a server name
                            // exists. With an empty name, none of the mail settings are written,
                            // including port and password. A null KonfigurationPostausgangsserver
                            // throws on the check before this, and nothing is saved.
                            lUserSettings.AppendChild(lKonfigPostausgansserver);

                            XmlElement lServer = lDoc.CreateElement("server");

                            if (!string.IsNullOrEmpty(pBenutzerKonfiguration.KonfigurationPostausgangsserver!.Server))
                            {
                                lServer.InnerText = pBenutzerKonfiguration.KonfigurationPostausgangsserver!.Server.ToString();
                                lKonfigPostausgansserver.AppendChild(lServer);
                            }

                            // Erstellen des Portes
                            XmlElement lPort = lDoc.CreateElement("port");

                            // Port is nullable, and both a missing value and a value of 0 or less
                            // leave the port element out. Example: Port 587 writes
                            // <port>587</port>.
                            if (pBenutzerKonfiguration.KonfigurationPostausgangsserver.Port.HasValue && pBenutzerKonfiguration.KonfigurationPostausgangsserver.Port > 0)

                            {
                                lPort.InnerText = pBenutzerKonfiguration.KonfigurationPostausgangsserver.Port.ToString();
                                lKonfigPostausgansserver.AppendChild(lPort);
                            }

                            // Erstellen Iab ssl aktiv
                            XmlElement lSSLAktiv = lDoc.CreateElement("sslAktiv");                            
                            // The SSL and authentication flags are always written inside the
                            // container, as True or False.
                            lSSLAktiv.InnerText = pBenutzerKonfiguration.KonfigurationPostausgangsserver.SSLAktiv.ToString();
                            lKonfigPostausgansserver.AppendChild(lSSLAktiv);

                            // Erstellen des Benutzernamen
                            XmlElement lBenutzerName = lDoc.CreateElement("benutzerName");

                            if (!string.IsNullOrEmpty(pBenutzerKonfiguration.KonfigurationPostausgangsserver.Benutzername))
                            {
                                lBenutzerName.InnerText = pBenutzerKonfiguration.KonfigurationPostausgangsserver.Benutzername.ToString();
                                lKonfigPostausgansserver.AppendChild(lBenutzerName);
                            }

                            // Erstellen Authentifizierung aktiv
                            XmlElement lAuthentifizierungAktiv = lDoc.CreateElement("authentifizierungAktiv");
                            lAuthentifizierungAktiv.InnerText = pBenutzerKonfiguration.KonfigurationPostausgangsserver.AuthentifizierungAktiv.ToString();
                            lKonfigPostausgansserver.AppendChild(lAuthentifizierungAktiv);

                            // Erstellen des Kennwort
                            XmlElement lKennwort = lDoc.CreateElement("kennwort");

                            if (!string.IsNullOrEmpty(pBenutzerKonfiguration.KonfigurationPostausgangsserver.Kennwort))
                            {
                                // Only the result of Encrypt is stored, with the
                                // MVectorVerwschluesselung string as key;
                                // GetBenutzerKonfigurationen decrypts it with the same string. An
                                // empty password writes no element.
                                lKennwort.InnerText = AALEncryption.Encrypt(pBenutzerKonfiguration.KonfigurationPostausgangsserver.Kennwort.ToString(), Convert.ToString(MVectorVerwschluesselung));
                                lKonfigPostausgansserver.AppendChild(lKennwort);
                            }
                        }


                        //Speichen der Konfigurationen in die Datei
                        //Erstellen des Verzeichnis
                        AALGlobal.CreateDirectoryIfNotExist(AALGlobal.GLBenutzerKonfigPfade);
                        // The folder is created just before this because this can be the first
                        // write into a new AppData folder. The check at the top tests the folder
                        // path, while the save uses the combined path with the file name.
                        lDoc.Save(AALGlobal.GLBenutzerKonfigPfadeUndName);                
                    }
            }
            catch (Exception lException)
            {
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), true);
            }
        }


        /// <summary>
        /// Setzt oder Updatet die Benutzerkonfigurationen
        /// </summary>
        public static void SetBenutzerKonfigurationen(AALStrukBenutzerKonfigurationen pBenutzerKonfiguration)
        {
            // Updates the existing user file in place: each value is written into its element, or
            // the element is appended when missing. Empty strings and numbers of 0 or less are
            // skipped and keep what the file held; for example, an empty Theme leaves the stored
            // theme unchanged. Yes/no values are always written. Without an existing file nothing
            // happens; CreateBenutzerKonfigurationen writes the first one.
            try
            {
                // Prüfen ob sich ein Benutzerkonfigurationspfad ausgewählt hat
                if (!String.IsNullOrEmpty(AALGlobal.GLBenutzerKonfigPfadeUndName) && (pBenutzerKonfiguration != null) && (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfigPfadeUndName)))
                {                                       
                    //Öffnen des Dokumentes
                    XmlDocument lDoc = new XmlDocument();
                    // Loading from the path picks the encoding from the byte order mark and the
                    // declaration, instead of using the UTF-8 StreamReader the reader uses.
                    lDoc.Load(AALGlobal.GLBenutzerKonfigPfadeUndName);

                    if (lDoc != null)
                    {
                        // Das Root Dokument
                        XmlNode lXmlRoot = lDoc.DocumentElement;

                        //Verwendet man Felder die neuer sind wenn doch nicht aktualisiert, so müssen sie erst in die Datei kommen
                        XmlNode lConfiguration = lDoc.SelectSingleNode("configuration");
                        //wenn es die configuration(Root Knoten in Xmlfile) nicht gibt so wird sie eingefügt
                        if (lConfiguration == null)
                        {
                            XmlElement lConfigurationteil = lDoc.CreateElement("configuration");
                            lXmlRoot!.AppendChild(lConfigurationteil);
                            lConfiguration = lDoc.SelectSingleNode("configuration");
                        }

                        // Die geladenen Einstellungen ermitteln
                        XmlNode lUserSettings = lDoc.SelectSingleNode("configuration/userSettings");
                        //wenn es die Teilbereich nicht gibt so wird sie neu eingefügt
                        if (lUserSettings == null)
                        {
                            XmlElement lUserConfiguration = lDoc.CreateElement("userSettings");
                            // userSettings is added when missing so that the appends below have a
                            // parent.
                            lConfiguration!.AppendChild(lUserConfiguration);
                            lUserSettings = lDoc.SelectSingleNode("configuration/userSettings");
                        }

                        // Die geladenen Einstellungen der Datenbanksicherung ermitteln
                        XmlNode lXmlDBSicherung = lDoc.SelectSingleNode("configuration/userSettings/dbSicherung");
                        //wenn es die Teilbereich nicht gibt so wird sie neu eingefügt
                        if (lXmlDBSicherung == null)
                        {
                            XmlElement lDBSicherung = lDoc.CreateElement("dbSicherung");
                            // dbSicherung is added the same way so that the backup values below
                            // have a container.
                            lUserSettings!.AppendChild(lDBSicherung);
                            lXmlDBSicherung = lDoc.SelectSingleNode("configuration/userSettings/dbSicherung");
                        }

                        // Die geladenen Einstellungen der Postingangsserver ermitteln
                        XmlNode lXmlPostAusgansServer = lDoc.SelectSingleNode("configuration/userSettings/postAusgangsServer");                      


                        // + Pfade setzen
                        string lKonfigPfad = "configuration/userSettings/"; //inBase64 configuration/userSettings/   Y29uZmlndXJhdGlvbi91c2VyU2V0dGluZ3Mv
                        // These prefixes must match the container names created above, since every
                        // lookup below goes by full path from the document.
                        string lKonfigSicherungPfad = "configuration/userSettings/dbSicherung/";
                        string lPostausgangsserverPfad = "configuration/userSettings/postAusgangsServer/";
                

                        //Xml File aktualisieren Updaten************* 

                        // Wenn der Inhalt zu Setzen ist und der Knoten noch nicht vorhanden ist wird er vorher erstellt


                        // Allgemeine Konfigurationen
                        if (!string.IsNullOrEmpty(pBenutzerKonfiguration.Sprache))
                        {
                            // The pattern for all values below is the same: select by full path,
                            // overwrite InnerText when the element is found, otherwise create the
                            // element and append it to its container.
                            XmlNode lSprache = lDoc.SelectSingleNode(lKonfigPfad + "sprache");
                            if (lSprache != null)
                            {
                                lSprache.InnerText = pBenutzerKonfiguration.Sprache;
                            }
                            else
                            {
                                XmlElement lSpracheElem = lDoc.CreateElement("sprache");
                                lSpracheElem.InnerText = pBenutzerKonfiguration.Sprache;
                                lUserSettings!.AppendChild(lSpracheElem);
                            }
                        }

                        // Theme
                        if (!string.IsNullOrEmpty(pBenutzerKonfiguration.Theme))
                        {
                            XmlNode lTheme = lDoc.SelectSingleNode(lKonfigPfad + "theme");
                            if (lTheme != null)
                            {
                                lTheme.InnerText = pBenutzerKonfiguration.Theme;
                            }
                            else
                            {
                                XmlElement lThemeElem = lDoc.CreateElement("theme");
                                lThemeElem.InnerText = pBenutzerKonfiguration.Theme;
                                lUserSettings!.AppendChild(lThemeElem);
                            }
                        }                        

                        // Schriftfamily
                        if (!string.IsNullOrEmpty(pBenutzerKonfiguration.FontFamily))
                        {
                            XmlNode lFontFamily = lDoc.SelectSingleNode(lKonfigPfad + "fontFamily");
                            if (lFontFamily != null)
                            {
                                lFontFamily.InnerText = pBenutzerKonfiguration.FontFamily;
                            }
                            else
                            {
                                XmlElement lFontFamilyElem = lDoc.CreateElement("fontFamily");
                                lFontFamilyElem.InnerText = pBenutzerKonfiguration.FontFamily;
                                lUserSettings!.AppendChild(lFontFamilyElem);
                            }
                        }

                        // Zoom in Prozent
                        if (pBenutzerKonfiguration.ZoomInProzent > 0)
                        {
                            // Zoom, last client ID and address display type are updated only when
                            // above 0, so a 0 in memory keeps the number stored in the file.
                            XmlNode lZoomInProzent = lDoc.SelectSingleNode(lKonfigPfad + "zoomInProzent");
                            if (lZoomInProzent != null)
                            {
                                lZoomInProzent.InnerText = pBenutzerKonfiguration.ZoomInProzent.ToString();
                            }
                            else
                            {
                                XmlElement lZoomInProzentElem = lDoc.CreateElement("zoomInProzent");
                                lZoomInProzentElem.InnerText = pBenutzerKonfiguration.ZoomInProzent.ToString();
                                lUserSettings!.AppendChild(lZoomInProzentElem);
                            }
                        }

                        // Letzte Mandant ID
                        if (pBenutzerKonfiguration.LetzteMandantenID > 0)
                        {
                            XmlNode lLetzteMandantenID = lDoc.SelectSingleNode(lKonfigPfad + "letzteMandatenID");
                            if (lLetzteMandantenID != null)
                            {
                                lLetzteMandantenID.InnerText = pBenutzerKonfiguration.LetzteMandantenID.ToString();
                            }
                            else
                            {
                                XmlElement lLetzteMandantenIDElem = lDoc.CreateElement("letzteMandatenID");
                                lLetzteMandantenIDElem.InnerText = pBenutzerKonfiguration.LetzteMandantenID.ToString();
                                lUserSettings!.AppendChild(lLetzteMandantenIDElem);
                            }
                        }

                        // Mandant bei Aufruf direkt anzeigen
                        XmlNode lMandantDirektAufrufAktiv = lDoc.SelectSingleNode(lKonfigPfad + "mandantDirektAufrufAktiv");
                        // Yes/no values have no skip rule. The current True or False is always
                        // written, and the element is created when missing.
                        if (lMandantDirektAufrufAktiv != null)
                        {
                            lMandantDirektAufrufAktiv.InnerText = pBenutzerKonfiguration.MandantDirektAufrufAktiv.ToString();
                        }
                        else
                        {
                            XmlElement lMandantDirektAufrufAktivElem = lDoc.CreateElement("mandantDirektAufrufAktiv");
                            lMandantDirektAufrufAktivElem.InnerText = pBenutzerKonfiguration.MandantDirektAufrufAktiv.ToString();
                            lUserSettings!.AppendChild(lMandantDirektAufrufAktivElem);
                        }

                        // Letzte Mandantenadressenanzeigeart
                        if (pBenutzerKonfiguration.LetzteMandantenAdresseAnzeigeArt > 0)
                        {
                            XmlNode lLetzteMandantenAdresseAnzeigeArt = lDoc.SelectSingleNode(lKonfigPfad + "letzteMandantenAdresseAnzeigeart");
                            if (lLetzteMandantenAdresseAnzeigeArt != null)
                            {
                                lLetzteMandantenAdresseAnzeigeArt.InnerText = pBenutzerKonfiguration.LetzteMandantenAdresseAnzeigeArt.ToString();
                            }
                            else
                            {
                                XmlElement lLetzteMandantenAdresseAnzeigeArtElem = lDoc.CreateElement("letzteMandantenAdresseAnzeigeart");
                                lLetzteMandantenAdresseAnzeigeArtElem.InnerText = pBenutzerKonfiguration.LetzteMandantenAdresseAnzeigeArt.ToString();
                                lUserSettings!.AppendChild(lLetzteMandantenAdresseAnzeigeArtElem);
                            }
                        }

                        // Tastatursteuerunng enter als Tab interpretieren
                        XmlNode lTastaturSteuerungEnterAlsTabAktiv = lDoc.SelectSingleNode(lKonfigPfad + "tastaturSteuerungEnterAlsTabAktiv");
                        if (lTastaturSteuerungEnterAlsTabAktiv != null)
                        {
                            lTastaturSteuerungEnterAlsTabAktiv.InnerText = pBenutzerKonfiguration.TastaturSteuerungEnterAlsTabAktiv.ToString();
                        }
                        else
                        {
                            XmlElement lTastaturSteuerungEnterAlsTabAktivElem = lDoc.CreateElement("tastaturSteuerungEnterAlsTabAktiv");
                            lTastaturSteuerungEnterAlsTabAktivElem.InnerText = pBenutzerKonfiguration.TastaturSteuerungEnterAlsTabAktiv.ToString();
                            lUserSettings!.AppendChild(lTastaturSteuerungEnterAlsTabAktivElem);
                        }

                        // Fensterdarstellung
                       if (!string.IsNullOrEmpty(pBenutzerKonfiguration.FensterDarstellung))
                        {
                            XmlNode lFensterdarstellung = lDoc.SelectSingleNode(lKonfigPfad + "fensterDarstellung");
                            if (lFensterdarstellung != null)
                            {
                                // Window display text follows the string rule: an empty value
                                // keeps the stored text.
                                lFensterdarstellung.InnerText = pBenutzerKonfiguration.FensterDarstellung;
                            }
                            else
                            {
                                XmlElement lFensterdarstellungElem = lDoc.CreateElement("fensterDarstellung");
                                lFensterdarstellungElem.InnerText = pBenutzerKonfiguration.FensterDarstellung;
                                lUserSettings!.AppendChild(lFensterdarstellungElem);
                            }
                        }

                       // Prüfung ob der Knoten noch vorhanden ist wenn nicht wird er neu erstellt
                       if (lXmlDBSicherung == null)
                       {
                            XmlElement lDBSicherung = lDoc.CreateElement("dbSicherung");
                            lUserSettings!.AppendChild(lDBSicherung);
                       }

                       // Selected again so that lXmlDBSicherung points at the container in the
                       // document, whether it came from the file or was created above.
                       lXmlDBSicherung = lDoc.SelectSingleNode("configuration/userSettings/dbSicherung");

                        // Zielort der Datensicherung
                        if (pBenutzerKonfiguration.DBSicherungZielTyp > 0)
                        {
                            // The target type is written only above 0, so setting it to 0 keeps
                            // the old type in the file, while the drive and folder below are both
                            // removed for 0.
                            XmlNode lDBSicherungZielTyp = lDoc.SelectSingleNode(lKonfigSicherungPfad + "dbSicherungZielTyp");
                            if (lDBSicherungZielTyp != null)
                            {
                                lDBSicherungZielTyp.InnerText = pBenutzerKonfiguration.DBSicherungZielTyp.ToString();
                            }
                            else
                            {
                                XmlElement lDBSicherungZielTypElem = lDoc.CreateElement("dbSicherungZielTyp");
                                lDBSicherungZielTypElem.InnerText = pBenutzerKonfiguration.DBSicherungZielTyp.ToString();
                                lXmlDBSicherung!.AppendChild(lDBSicherungZielTypElem);
                            }
                        }

                        // Laufwerk des Datensicherungsziels
                        if(pBenutzerKonfiguration.DBSicherungZielTyp == 10)
                        {
                            // Type 10 keeps the drive. An empty DBSicherungLaufwerk with type 10
                            // leaves any stored drive in place.
                            if (!string.IsNullOrEmpty(pBenutzerKonfiguration.DBSicherungLaufwerk))
                            {
                                XmlNode lDBSicherungLaufwerk = lDoc.SelectSingleNode(lKonfigSicherungPfad + "dbSicherungLaufwerk");
                                if (lDBSicherungLaufwerk != null)
                                {
                                    lDBSicherungLaufwerk.InnerText = pBenutzerKonfiguration.DBSicherungLaufwerk;
                                }
                                else
                                {
                                    XmlElement lDBSicherungLaufwerkElem = lDoc.CreateElement("dbSicherungLaufwerk");
                                    lDBSicherungLaufwerkElem.InnerText = pBenutzerKonfiguration.DBSicherungLaufwerk;
                                    lXmlDBSicherung!.AppendChild(lDBSicherungLaufwerkElem);
                                }
                            }                            
                        }
                        else
                        {
                            // wenn es den Teilknoten gibt muss er entfernt werden
                            XmlNode lDBSicherungLaufwerkNode = lDoc.SelectSingleNode(lKonfigSicherungPfad + "dbSicherungLaufwerk");
                            if (lDBSicherungLaufwerkNode != null)
                            {
                                // Every type other than 10 removes a stored drive. Example:
                                // switching from 10 to 20 with DBSicherungVerzeichnis set removes
                                // dbSicherungLaufwerk and writes dbSicherungVerzeichnis, so only
                                // the setting for the current type stays.
                                lXmlDBSicherung.RemoveChild(lDBSicherungLaufwerkNode);
                            }
                        }

                        // Verzeichnis des Datensicherungsziels
                        if (pBenutzerKonfiguration.DBSicherungZielTyp == 20)
                        {
                            if (!string.IsNullOrEmpty(pBenutzerKonfiguration.DBSicherungVerzeichnis))
                            {                             
                             XmlNode lDBSicherungVerzeichnis = lDoc.SelectSingleNode(lKonfigSicherungPfad + "dbSicherungVerzeichnis");
                             if (lDBSicherungVerzeichnis != null)
                             {
                                 lDBSicherungVerzeichnis.InnerText = pBenutzerKonfiguration.DBSicherungVerzeichnis;
                              }
                              else
                              {
                                 XmlElement lDBSicherungVerzeichnisElem = lDoc.CreateElement("dbSicherungVerzeichnis");
                                 lDBSicherungVerzeichnisElem.InnerText = pBenutzerKonfiguration.DBSicherungVerzeichnis;
                                 lXmlDBSicherung!.AppendChild(lDBSicherungVerzeichnisElem);
                              }
                            }
                        }
                        else
                        {
                            // wenn es den Teilknoten gibt muss er entfernt werden
                            XmlNode lDBSicherungLaufwerkNode = lDoc.SelectSingleNode(lKonfigSicherungPfad + "dbSicherungVerzeichnis");
                            if (lDBSicherungLaufwerkNode != null)
                            {
                                // The same rule applies to the folder: every type other than 20
                                // removes it, so with type 0 neither drive nor folder remains.
                                lXmlDBSicherung.RemoveChild(lDBSicherungLaufwerkNode);
                            }
                        }

                        // Datensicherung bei ProgrammEnde aktiv
                        XmlNode lDBSicherungBeiProgrammendeAktiv = lDoc.SelectSingleNode(lKonfigSicherungPfad + "dbSicherungBeiProgrammendeAktiv");
                        if (lDBSicherungBeiProgrammendeAktiv != null)
                        {
                            lDBSicherungBeiProgrammendeAktiv.InnerText = pBenutzerKonfiguration.DBSicherungBeiProgrammendeAktiv.ToString();
                        }
                        else
                        {
                            XmlElement lDBSicherungBeiProgrammendeAktivElem = lDoc.CreateElement("dbSicherungBeiProgrammendeAktiv");
                            lDBSicherungBeiProgrammendeAktivElem.InnerText = pBenutzerKonfiguration.DBSicherungBeiProgrammendeAktiv.ToString();
                            // Both backup flags are always written, as with the other yes/no
                            // values.
                            lXmlDBSicherung!.AppendChild(lDBSicherungBeiProgrammendeAktivElem);
                        }

                        // Datum im Dateinamen aktiv
                        XmlNode lDBSicherungDatumImDateinamenAktiv = lDoc.SelectSingleNode(lKonfigSicherungPfad + "dbSicherungDatumImDateinamenAktiv");
                        if (lDBSicherungDatumImDateinamenAktiv != null)
                        {
                            lDBSicherungDatumImDateinamenAktiv.InnerText = pBenutzerKonfiguration.DBSicherungDatumImDateinamenAktiv.ToString();
                        }
                        else
                        {
                            XmlElement lDBSicherungDatumImDateinamenAktivElem = lDoc.CreateElement("dbSicherungDatumImDateinamenAktiv");
                            lDBSicherungDatumImDateinamenAktivElem.InnerText = pBenutzerKonfiguration.DBSicherungDatumImDateinamenAktiv.ToString();
                            lXmlDBSicherung!.AppendChild(lDBSicherungDatumImDateinamenAktivElem);
                        }

                        // DB Zurückholen Verzeichnis
                        if (!string.IsNullOrEmpty(pBenutzerKonfiguration.DBSicherungZurueckHolenVerzsichnis))
                        {
                            XmlNode lDBSicherungZurueckHolenVerzeichnis = lDoc.SelectSingleNode(lKonfigSicherungPfad + "dbSicherungZurueckHolenVerzeichnis");
                            if (lDBSicherungZurueckHolenVerzeichnis != null)
                            {
                                // The restore folder follows the string rule and does not depend
                                // on the target type.
                                lDBSicherungZurueckHolenVerzeichnis.InnerText = pBenutzerKonfiguration.DBSicherungZurueckHolenVerzsichnis;
                            }
                            else
                            {
                                XmlElement lDBSicherungZurueckHolenVerzeichnisElem = lDoc.CreateElement("dbSicherungZurueckHolenVerzeichnis");
                                lDBSicherungZurueckHolenVerzeichnisElem.InnerText = pBenutzerKonfiguration.DBSicherungZurueckHolenVerzsichnis;
                                lXmlDBSicherung!.AppendChild(lDBSicherungZurueckHolenVerzeichnisElem);
                            }
                        }

                        // POSTAUsgangserver aktualisieren
                        XmlElement lPostAusgansServerUnterknotten = null!;

                        // Prüfung ob der Knoten noch vorhanden ist wenn nicht wird er neu erstellt
                        if (lXmlPostAusgansServer == null)
                        {
                            // A missing container is created here and also kept in
                            // lPostAusgansServerUnterknotten, so it can be taken out again below
                            // when no server is set.
                            lPostAusgansServerUnterknotten = lDoc.CreateElement("postAusgangsServer");
                            lUserSettings.AppendChild(lPostAusgansServerUnterknotten);
                        }

                        // Selected again so that the code below works on the container in the
                        // document, whether it was found or just created.
                        lXmlPostAusgansServer = lDoc.SelectSingleNode("configuration/userSettings/postAusgangsServer");

                        // Erstellen des Konfigurationskonten
                        if (string.IsNullOrEmpty(pBenutzerKonfiguration.KonfigurationPostausgangsserver!.Server))
                        {                         
                            if (lPostAusgansServerUnterknotten != null)
                            {
                                // Only a container created in this call is removed. An existing
                                // postAusgangsServer stays, with all its stored values, when
                                // Server is empty.
                                lXmlPostAusgansServer.ParentNode.RemoveChild(lPostAusgansServerUnterknotten);
                            }                              
                          
                        }
                        else
                        {

                            // Erstellen des Servers
                            if (!string.IsNullOrEmpty(pBenutzerKonfiguration.KonfigurationPostausgangsserver.Server))
                            {
                                
                                // Erstellen des Server neu wenn noch nicht vorhanden
                                XmlNode lPostausgangsserverServer = lDoc.SelectSingleNode(lPostausgangsserverPfad + "server");
                                if (lPostausgangsserverServer != null)
                                {
                                    lPostausgangsserverServer.InnerText = pBenutzerKonfiguration.KonfigurationPostausgangsserver.Server.ToString();
                                }
                                else
                                {
                                    // Erstellen des Unterordner
                                    XmlElement lServer = lDoc.CreateElement("server");
                                    lServer.InnerText = pBenutzerKonfiguration.KonfigurationPostausgangsserver.Server.ToString();                                 
                                    lXmlPostAusgansServer.AppendChild(lServer);
                                }
                            }
                            
                            // Erstellen des Portes
                            if (pBenutzerKonfiguration.KonfigurationPostausgangsserver.Port > 0)
                            {

                                // Erstellen des Port neu wenn noch nicht vorhanden
                                XmlNode lPostausgangsserverPort = lDoc.SelectSingleNode(lPostausgangsserverPfad + "port");
                                // Port > 0 is false when Port has no value, so a missing port
                                // keeps the one in the file.
                                if (lPostausgangsserverPort != null)
                                {
                                    lPostausgangsserverPort.InnerText = pBenutzerKonfiguration.KonfigurationPostausgangsserver.Port.ToString();
                                }
                                else
                                {
                                    // Erstellen des Unterordner
                                    XmlElement lPortElem = lDoc.CreateElement("port");
                                    lPortElem.InnerText = pBenutzerKonfiguration.KonfigurationPostausgangsserver.Port.ToString();
                                    lXmlPostAusgansServer.AppendChild(lPortElem);
                                }
                            }
                      

                            // Erstellen ssl aktiv
                            XmlNode lPostAusgansServerSSLAktiv = lDoc.SelectSingleNode(lPostausgangsserverPfad + "sslAktiv");
                            if (lPostAusgansServerSSLAktiv != null)
                            {
                                // The SSL and authentication flags are always written while a
                                // server name is set.
                                lPostAusgansServerSSLAktiv.InnerText = pBenutzerKonfiguration.KonfigurationPostausgangsserver.SSLAktiv.ToString();
                            }
                            else
                            {
                                // Erstellen des Unterordner
                                XmlElement lSSLAktivElem = lDoc.CreateElement("sslAktiv");
                                lSSLAktivElem.InnerText = pBenutzerKonfiguration.KonfigurationPostausgangsserver.SSLAktiv.ToString();
                                lXmlPostAusgansServer.AppendChild(lSSLAktivElem);
                            }


                            // Erstellen des Benutzernamen
                            if (!string.IsNullOrEmpty(pBenutzerKonfiguration.KonfigurationPostausgangsserver.Benutzername))
                            {
                                // Erstellen des BenutzerName neu wenn noch nicht vorhanden
                                XmlNode lPostausgangsserverBenutzerName = lDoc.SelectSingleNode(lPostausgangsserverPfad + "benutzerName");
                                if (lPostausgangsserverBenutzerName != null)
                                {
                                    // An empty user name keeps the stored one, by the string rule.
                                    lPostausgangsserverBenutzerName.InnerText = pBenutzerKonfiguration.KonfigurationPostausgangsserver.Benutzername.ToString();
                                }
                                else
                                {
                                    // Erstellen des Unterordner
                                    XmlElement lBenutzerName = lDoc.CreateElement("benutzerName");
                                    lBenutzerName.InnerText = pBenutzerKonfiguration.KonfigurationPostausgangsserver.Benutzername.ToString();
                                    lXmlPostAusgansServer.AppendChild(lBenutzerName);
                                }
                            }

                            // Erstellen Authentifizierung aktiv
                            XmlNode lAuthentifizierungAktiv = lDoc.SelectSingleNode(lPostausgangsserverPfad + "authentifizierungAktiv");
                            if (lAuthentifizierungAktiv != null)
                            {
                                lAuthentifizierungAktiv.InnerText = pBenutzerKonfiguration.KonfigurationPostausgangsserver.AuthentifizierungAktiv.ToString();
                            }
                            else
                            {
                                // Erstellen des Unterordner
                                XmlElement lAuthentifizierungAktivElem = lDoc.CreateElement("authentifizierungAktiv");
                                lAuthentifizierungAktivElem.InnerText = pBenutzerKonfiguration.KonfigurationPostausgangsserver.AuthentifizierungAktiv.ToString();
                                lXmlPostAusgansServer.AppendChild(lAuthentifizierungAktivElem);
                            }

                            // Erstellen des Kennwort nur falls eine Authentifizierung notwendig ist
                            if (pBenutzerKonfiguration.KonfigurationPostausgangsserver.AuthentifizierungAktiv)
                            { 
                                XmlNode lPostausgangsserverKennwort = lDoc.SelectSingleNode(lPostausgangsserverPfad + "kennwort");
                                if (lPostausgangsserverKennwort != null)
                                {
                                    // Kennwort must not be null while authentication is on.
                                    // ToString on null throws, the catch logs it and the save at
                                    // the end is skipped, so none of the changes from this call
                                    // reach the file. The password is encrypted anew on every
                                    // save.
                                    string lInnerTxt = pBenutzerKonfiguration.KonfigurationPostausgangsserver.Kennwort.ToString();
                                    lPostausgangsserverKennwort.InnerText = AALEncryption.Encrypt(lInnerTxt, Convert.ToString(MVectorVerwschluesselung));
                                }
                                else
                                {
                                    // Erstellen des Unterordner
                                    XmlElement lKennwort = lDoc.CreateElement("kennwort");
                                    string lInnerTxt = pBenutzerKonfiguration.KonfigurationPostausgangsserver.Kennwort.ToString();
                                    lKennwort.InnerText = AALEncryption.Encrypt(lInnerTxt, Convert.ToString(MVectorVerwschluesselung));
                                    lXmlPostAusgansServer.AppendChild(lKennwort);
                                }
                            }
                            else
                            {
                                // Wenn die Authentifizierung nicht aktiv ist so wird der Teilknoten Kennwort entfernt
                                XmlNode lKennwortNode = lDoc.SelectSingleNode(lPostausgangsserverPfad + "kennwort");
                                if (lKennwortNode != null)
                                {
                                    // With authentication off, a stored password is removed from
                                    // the file; the in-memory Kennwort is left as it is.
                                    lXmlPostAusgansServer.RemoveChild(lKennwortNode);
                                }

                            }
                        }

                        // Änderung in der Datei durch ersetzen
                        lDoc.Save(AALGlobal.GLBenutzerKonfigPfadeUndName);
                    }
                }
            }
            catch (Exception lException)
            {
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), true);                
            }
        }

        /// <summary>
        /// Setzt oder Updatet die Benutzerkonfigurationen mit der Einstellung für die AbsenderEmailadresse
        /// </summary>
        public static void SetBenutzerKonfigurationAbsenderEMailAdresse(List<AALStrukBenutzerAbsenderEMailAdressen> pListBenutzerAbsenderEMailAdressen)
        {
            // Replaces the whole absenderEMailAdresse block instead of editing entries. The old
            // element is removed, a new one is built from the list, the file is saved, and only
            // then is the in-memory list replaced, so a failure before the save leaves both file
            // and memory unchanged. Nothing happens when the user file does not exist.
            try
            {
                // Prüfen ob sich ein Benutzerkonfigurationspfad ausgewählt hat
                if ((!string.IsNullOrEmpty(AALGlobal.GLBenutzerKonfigPfadeUndName)) && (pListBenutzerAbsenderEMailAdressen != null) && (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfigPfadeUndName)))
                {
                    //Öffnen des Dokumentes
                    XmlDocument lDoc = new XmlDocument();
                    lDoc.Load(AALGlobal.GLBenutzerKonfigPfadeUndName);

                    if (lDoc != null)
                    {
                        //AbsenderEmailadresse******************
                        XmlNode lXmlUserSettings = lDoc.SelectSingleNode("configuration/userSettings");

                        //Konstanten
                        string lDaten = "configuration/userSettings/";

                        // wenn es die Konfiguration schon gibt muss sie um neuer Daten ergänzt werden
                        // Prüfung ob die EmailSignatur jemals vorhanden war wenn ja so soll sie entfernt werden
                        XmlNode lKonfigAbsenderEmailAdressen = lDoc.SelectSingleNode(lDaten + "absenderEMailAdresse");
                        // When the file has no configuration/userSettings, lXmlUserSettings is
                        // null and the append below throws for a non-empty list; the catch logs it
                        // and the file is not saved.
                        if (lKonfigAbsenderEmailAdressen != null)
                        {
                            lXmlUserSettings.RemoveChild(lKonfigAbsenderEmailAdressen);
                        }

                        // Prüfen ob EmailAdressen vorhanden sind
                        if (pListBenutzerAbsenderEMailAdressen.Count > 0)
                        {
                            //Erstellen der Knoten für die Absender Emailadressen
                            XmlNode lAbsenderEmailAdreesen = lDoc.CreateElement("absenderEMailAdresse");
                            // An empty list adds no container, so the file then holds no sender
                            // addresses at all.
                            lXmlUserSettings.AppendChild(lAbsenderEmailAdreesen);

                            XmlNode lKonfigAbsenderEmailAdressenNeu = lDoc.SelectSingleNode("configuration/userSettings/absenderEMailAdresse");

                            foreach (AALStrukBenutzerAbsenderEMailAdressen lABusenderEMail in pListBenutzerAbsenderEMailAdressen)
                            {
                                XmlElement lEMail = lDoc.CreateElement("eMailAdresse");
                                XmlAttribute lAttribute = lDoc.CreateAttribute("ID");
                                // Each entry becomes an eMailAdresse element with an ID attribute
                                // and anzeigeName, eMail and default children, the shape
                                // GetBenutzerKonfigurationen reads. Example: ID 2 with Default
                                // false gives ID="2" and <default>False</default>.
                                lAttribute.Value = lABusenderEMail.AbsenderEMailAdresseID.ToString();
                                lEMail.Attributes.SetNamedItem(lAttribute);
                                // The entry is attached before its children are added; the
                                // children still end up inside it when the document is saved.
                                lKonfigAbsenderEmailAdressenNeu.AppendChild(lEMail);

                                XmlElement lAnzeigename = lDoc.CreateElement("anzeigeName");
                                lAnzeigename.InnerText = lABusenderEMail.Anzeigename;
                                lEMail.AppendChild(lAnzeigename);

                                XmlElement lEmail = lDoc.CreateElement("eMail");
                                lEmail.InnerText = lABusenderEMail.EMailAdresse;
                                lEMail.AppendChild(lEmail);

                                XmlElement lDefault = lDoc.CreateElement("default");
                                lDefault.InnerText = lABusenderEMail.Default.ToString();
                                lEMail.AppendChild(lDefault);
                            }
                        }

                        lDoc.Save(AALGlobal.GLBenutzerKonfigPfadeUndName);

                        //Updaten der Absenderemailadressen
                        AALGlobal.GLBenutzerKonfigurationen!.ListAbsenderEMailAdresse.Clear();
                        // Clear empties the previous list object, which also affects any code
                        // still holding it. The global then gets a new list copied from the
                        // argument, so later changes to the caller's list do not reach it.
                        AALGlobal.GLBenutzerKonfigurationen!.ListAbsenderEMailAdresse = new List<AALStrukBenutzerAbsenderEMailAdressen>(pListBenutzerAbsenderEMailAdressen);
                                                
                    }
                }
            }
            catch (Exception lException)
            {
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), true);
            }
        }


        /// <summary>
        /// Umsteigen auf die Theme bei herüberwechseln auf eine neue DevexpressVersion
        /// </summary>
        public static void ThemeUmschluesselung()
        {
            // Only the in-memory theme name changes and nothing is saved here, so the file keeps
            // the old name until a writer saves the user settings.
            try
            {
                // Auf dem einstellungen vorhanden
                if (AALGlobal.GLBenutzerKonfigurationen != null && !string.IsNullOrEmpty(AALGlobal.GLBenutzerKonfigurationen.Theme))
                {
                    // GetListTheme supplies the themes available now. A null or empty list leaves
                    // the stored name unchanged.
                    List<Theme> lThemeList = AALGlobal.GetListTheme();

                    if (lThemeList != null && lThemeList.Count > 0)
                    {
                        // Bei einem Wechsel der Versionen ändern sich die Themes auch, weshalb einige nicht mehr vorhanden sind
                        // so ersetzen wir die vermissten Themes hier mit Ersatz anderen und auch unter Office2019*
                        if (lThemeList.Where(w => w.Name == AALGlobal.GLBenutzerKonfigurationen.Theme).FirstOrDefault() == null)
                        {
                            // Reached only when no theme in the list has exactly this name; the
                            // comparison is case-sensitive. Example: a stored
                            // Theme.Office2016WhiteSE.Name becomes Theme.Office2019White.Name,
                            // while a name found in the list is kept.
                            if (AALGlobal.GLBenutzerKonfigurationen.Theme == Theme.VS2017Dark.Name ||
                                AALGlobal.GLBenutzerKonfigurationen.Theme == Theme.Office2016BlackSE.Name ||
                                AALGlobal.GLBenutzerKonfigurationen.Theme == Theme.Office2016Black.Name ||
                                AALGlobal.GLBenutzerKonfigurationen.Theme == Theme.Office2010Black.Name)
                            {
                                AALGlobal.GLBenutzerKonfigurationen.Theme = Theme.Office2019Black.Name;
                            }

                            else if (AALGlobal.GLBenutzerKonfigurationen.Theme == Theme.Office2016White.Name ||
                                     AALGlobal.GLBenutzerKonfigurationen.Theme == Theme.Office2016WhiteSE.Name )
                            {
                                AALGlobal.GLBenutzerKonfigurationen.Theme = Theme.Office2019White.Name;
                            }

                            else if (AALGlobal.GLBenutzerKonfigurationen.Theme == Theme.Office2016DarkGraySE.Name)
                            {
                                AALGlobal.GLBenutzerKonfigurationen.Theme = Theme.Office2019DarkGray.Name;
                            }

                            else if (AALGlobal.GLBenutzerKonfigurationen.Theme == Theme.Office2016Colorful.Name ||
                                     AALGlobal.GLBenutzerKonfigurationen.Theme == Theme.Office2016ColorfulSE.Name)
                            {
                                AALGlobal.GLBenutzerKonfigurationen.Theme = Theme.Office2019Colorful.Name;
                            }
                            else if (AALGlobal.GLBenutzerKonfigurationen.Theme == Theme.VS2017Blue.Name)
                            {
                                // Each branch compares with the Name of a DevExpress Theme. The
                                // replacement is not checked against the list, and any name that
                                // no branch matches becomes VS2019Light.
                                AALGlobal.GLBenutzerKonfigurationen.Theme = Theme.VS2019Blue.Name;
                            }
                            else if (AALGlobal.GLBenutzerKonfigurationen.Theme == Theme.VS2017Light.Name)
                            {
                                AALGlobal.GLBenutzerKonfigurationen.Theme = Theme.VS2019Light.Name;
                            }
                            else
                            {
                                //Standart Setzen auf VS2019Light
                                AALGlobal.GLBenutzerKonfigurationen.Theme = Theme.VS2019Light.Name;
                            }                           
                        }
                    }                  
                }
            }
            catch(Exception lException)
            {
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), true);
            }
        }

        #endregion

        #region *** Benutzer Mandantenkonfigurationen

        /// <summary>
        /// Liest die Benutzer Mandantenkonfigurationen aus der XML Datei des Benutzer
        /// </summary>
        public static void GetBenutzerMandantKonfigurationen(int pMandantID)
        {
            string lBenutzerMandantXMLDatei = string.Empty; //inBase64 configuration/userSettings/lohn/   Y29uZmlndXJhdGlvbi91c2VyU2V0dGluZ3MvbG9obi8=
            
            try
            {
                // Only the user folder is needed, not the user file path, because the client file
                // sits in that folder.
                if (!String.IsNullOrEmpty(AALGlobal.GLBenutzerKonfigPfade))
                {
                    // D9 pads the ID with leading zeros to nine digits. Example: client 42 gives
                    // M000000042.xml. CreateBenutzerMandantKonfigurationen and
                    // SetBenutzerMandantKonfigurationen build the same name, so all three must
                    // keep this format.
                    string lBenutzerMandantXMLDateiName = "M" + pMandantID.ToString("D9") + ".xml";
                    
                    // When the file is missing, the current in-memory client settings are written
                    // as its first content and nothing is read. That write is skipped for an ID of
                    // 0 or less, so such an ID gets no file from here.
                    if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfigPfade + "\\" + lBenutzerMandantXMLDateiName))
                    {
                        // lesen xml 
                        XmlDocument lDoc = new XmlDocument();

                        System.IO.StreamReader lSR = new System.IO.StreamReader(AALGlobal.GLBenutzerKonfigPfade + "\\" + lBenutzerMandantXMLDateiName, System.Text.Encoding.UTF8, true, 4096);
                        if (lSR != null)
                        {
                            lDoc.Load(lSR);
                            // Closed right after Load; the sections below only read the document.
                            lSR.Close();

                            //Allgmeine - BenutzerMandantkonfigurationen
                            if (AALGlobal.GLBenutzerMandantKonfigurationen!.ALLGBenutzerMandantKonfigurationen != null)
                            {
                                string lAlgemeinPfad = "configuration/userSettings/allgemein/";

                                //Letztes gestartete Modul
                                XmlNode lLetzesModul = lDoc.SelectSingleNode(lAlgemeinPfad + "letztesAktiveModul");
                                if (lLetzesModul != null && (!String.IsNullOrEmpty(lLetzesModul.InnerText)))
                                {
                                    // CreateBenutzerMandantKonfigurationen does not write
                                    // allgemein. It appears only after
                                    // SetBenutzerMandantKonfigurationen has run with
                                    // ALLGBenutzerMandantKonfigurationen set.
                                    AALGlobal.GLBenutzerMandantKonfigurationen.ALLGBenutzerMandantKonfigurationen!.LetztesAktiveModul = lLetzesModul.InnerText;
                                }
                            }

                            //Lohn - BenutzerMandantkonfigurationen
                            if (AALGlobal.GLBenutzerMandantKonfigurationen!.LOHNBenutzerMandantKonfigurationen != null)
                            { 
                                // Lohnkonstanten
                                string lLohnKonfigPfad = "configuration/userSettings/lohn/";


                                // Ermittelung des Status des Feldes Mitarbeiterraister in der Lohnkonfigurations
                                XmlNode lStatusMitarbeiterRaister = lDoc.SelectSingleNode(lLohnKonfigPfad + "mitarbeiterAuswahlStatus");
                                if (lStatusMitarbeiterRaister != null && (!String.IsNullOrEmpty(lStatusMitarbeiterRaister.InnerText)))
                                {
                                    // Convert.ToInt32 throws on non-numeric text, which ends the
                                    // read at this point; the remaining lohn values and the fibu
                                    // section are then not read.
                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.MitarbeiterAuswahlStatus = Convert.ToInt32(lStatusMitarbeiterRaister.InnerText);
                                }

                                // Ermittelung des letzten Kalenderjahres in der Lohnkonfigurations
                                XmlNode lLetzesJahr = lDoc.SelectSingleNode(lLohnKonfigPfad + "letztesKalenderjahr");
                                if (lLetzesJahr != null && (!String.IsNullOrEmpty(lLetzesJahr.InnerText)))
                                {
                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.LetztesKalenderjahr = Convert.ToInt32(lLetzesJahr.InnerText);
                                }

                                // Ermittelung der Avisierungssteuerung im Zahlungsauftrag
                                XmlNode lZahlungsauftragAvisierungssteuerung = lDoc.SelectSingleNode(lLohnKonfigPfad + "zahlungsauftragAvisierungsSteuerung");
                                if (lZahlungsauftragAvisierungssteuerung != null && (!String.IsNullOrEmpty(lZahlungsauftragAvisierungssteuerung.InnerText)))
                                {
                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.ZahlungsauftragAvisierungsSteuerung = Convert.ToInt32(lZahlungsauftragAvisierungssteuerung.InnerText);
                                }

                                // Ermittelung wie im Zahlungsauftrag sensible Daten dargestellt werden
                                XmlNode lZahlungsauftragVertrauchlicheDaten = lDoc.SelectSingleNode(lLohnKonfigPfad + "zahlungsauftragVertrauchlicheDaten");
                                if (lZahlungsauftragVertrauchlicheDaten != null && (!String.IsNullOrEmpty(lZahlungsauftragVertrauchlicheDaten.InnerText)))
                                {
                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.ZahlungsauftragVertrauchlicheDaten = Convert.ToBoolean(lZahlungsauftragVertrauchlicheDaten.InnerText);
                                }

                                // Ermittelung im Lohnausweis
                                XmlNode lAusweisDruckPositionAdresse = lDoc.SelectSingleNode(lLohnKonfigPfad + "lohnausweisDruckPositionAdresse");
                                if (lAusweisDruckPositionAdresse != null && (!String.IsNullOrEmpty(lAusweisDruckPositionAdresse.InnerText)))
                                {
                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.LohnausweisDruckpositionAdresse = Convert.ToInt32(lAusweisDruckPositionAdresse.InnerText);
                                }

                                // Ermittelung Lehnausweissortierung
                                XmlNode lLohnausweisSortierung = lDoc.SelectSingleNode(lLohnKonfigPfad + "lohnausweisSortierung");
                                if (lLohnausweisSortierung != null && (!String.IsNullOrEmpty(lLohnausweisSortierung.InnerText)))
                                {
                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.LohnausweisSortierung = Convert.ToInt32(lLohnausweisSortierung.InnerText);
                                }

                                // Ermittelung Lohnabrechnungsortierung
                                XmlNode lLohnabrechnungSortierung = lDoc.SelectSingleNode(lLohnKonfigPfad + "lohnabrechnungSortierung");
                                if (lLohnabrechnungSortierung != null && (!String.IsNullOrEmpty(lLohnabrechnungSortierung.InnerText)))
                                {
                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.LohnabrechnungSortierung = Convert.ToInt32(lLohnabrechnungSortierung.InnerText);
                                }

                                // Ermittelung FIBU Schnittstelle
                                XmlNode lFibuSchnittstelle = lDoc.SelectSingleNode(lLohnKonfigPfad + "fibuSchnittstelle");
                                // The InnerText of an element with children is the joined text of
                                // all its descendants. A fibuSchnittstelle whose children are all
                                // empty therefore counts as missing, and no new structure is made.
                                if (lFibuSchnittstelle != null && (!String.IsNullOrEmpty(lFibuSchnittstelle.InnerText)))
                                {
                                    // Konfiguration FIBUSchnittstelle neu anlegen
                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle = new AALStrukLOHNBenutzerMandantKonfigurationenFibuSchnittstelle();

                                    // Ermittelung Lohndaten Übernehmen
                                    XmlNode lLohndatenUebernehmen = lFibuSchnittstelle.SelectSingleNode("lohndatenUebernehmen");
                                    if (lLohndatenUebernehmen != null && (!String.IsNullOrEmpty(lLohndatenUebernehmen.InnerText)))
                                    {
                                        AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.LohndatenUebernehmen = Convert.ToBoolean(lLohndatenUebernehmen.InnerText);
                                    }

                                    // Ermittelung Auszahlungen Übernehmen
                                    XmlNode lAuszahlungenUebernehmen = lFibuSchnittstelle.SelectSingleNode("auszahlungenUebernehmen");
                                    if (lAuszahlungenUebernehmen != null && (!String.IsNullOrEmpty(lAuszahlungenUebernehmen.InnerText)))
                                    {
                                        AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.AuszahlungenUebernehmen = Convert.ToBoolean(lAuszahlungenUebernehmen.InnerText);
                                    }

                                    // Ermittelung Verzeichnis für den Export
                                    XmlNode lVerzeichnis = lFibuSchnittstelle.SelectSingleNode("verzeichnis");
                                    if (lVerzeichnis != null && (!String.IsNullOrEmpty(lVerzeichnis.InnerText)))
                                    {
                                        AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Verzeichnis = lVerzeichnis.InnerText;
                                    }

                                    // Ermittelung Einstellungen Lohndaten
                                    XmlNode lLohndaten = lFibuSchnittstelle.SelectSingleNode("lohndaten");
                                    // The same descendant-text rule applies: a lohndaten element
                                    // without any text, as written for a type of 10 or less,
                                    // leaves Lohndaten as the new FibuSchnittstelle has it.
                                    if (lLohndaten != null && (!String.IsNullOrEmpty(lLohndaten.InnerText)))
                                    {
                                        // Einstellung Unterkonfiguration
                                        AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Lohndaten = new AALStrukLOHNFibuSchnittstelleLohndaten();

                                        // Ermittelung Verdichtungstyp Lohndaten
                                        XmlNode lLohndatenVerdichtungsTyp = lLohndaten.SelectSingleNode("verdichtungsTyp");
                                        if (lLohndatenVerdichtungsTyp != null && (!String.IsNullOrEmpty(lLohndatenVerdichtungsTyp.InnerText)))
                                        {
                                            // Only the fields of the stored type are read: 20
                                            // reads fibuKontoBuchungstext, 30 reads
                                            // lohnartBuchungsTyp and lohnartFreierText, and 40
                                            // reads mitarbeiterBuchungsTyp. Other children are
                                            // ignored.
                                            AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Lohndaten.VerdichtungsTyp = Convert.ToInt32(lLohndatenVerdichtungsTyp.InnerText);

                                            // Wenn der Verdichtungstyp gleich 20
                                            if (AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Lohndaten.VerdichtungsTyp == 20)
                                            {
                                                // Ermittelung FibuKontoBuchungstext neu*
                                                XmlNode lFibuKontoBungstextn = lLohndaten.SelectSingleNode("fibuKontoBuchungstext");
                                                if (lFibuKontoBungstextn != null && (!String.IsNullOrEmpty(lFibuKontoBungstextn.InnerText)))
                                                {
                                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Lohndaten.FibuKontoBuchungstext = lFibuKontoBungstextn.InnerText;
                                                }                                               
                                            }

                                            if (AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Lohndaten.VerdichtungsTyp == 30)
                                            {
                                                // Ermittelung Lohnart Buchungstyp
                                                XmlNode lLohnartBuchungsTyp = lLohndaten.SelectSingleNode("lohnartBuchungsTyp");
                                                if (lLohnartBuchungsTyp != null && (!String.IsNullOrEmpty(lLohnartBuchungsTyp.InnerText)))
                                                {
                                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Lohndaten.LohnartBuchungsTyp = Convert.ToInt32(lLohnartBuchungsTyp.InnerText);
                                                }

                                                // Ermittelung Lohnart Freier Text 
                                                XmlNode lLohnartFreierText = lLohndaten.SelectSingleNode("lohnartFreierText");
                                                if (lLohnartFreierText != null && (!String.IsNullOrEmpty(lLohnartFreierText.InnerText)))
                                                {
                                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Lohndaten.LohnartFreierText = lLohnartFreierText.InnerText;
                                                }
                                            }

                                            if (AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Lohndaten.VerdichtungsTyp == 40)
                                            {
                                                // Ermittelung Mitarbeiter Buchungstyp
                                                XmlNode lMitarbeiterBuchungsTyp = lLohndaten.SelectSingleNode("mitarbeiterBuchungsTyp");
                                                if (lMitarbeiterBuchungsTyp != null && (!String.IsNullOrEmpty(lMitarbeiterBuchungsTyp.InnerText)))
                                                {
                                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Lohndaten.MitarbeiterBuchungsTyp = Convert.ToInt32(lMitarbeiterBuchungsTyp.InnerText);
                                                }                                               
                                            }
                                        }
                                    }

                                    // Ermittelung Einstellungen Auszahlungen
                                    XmlNode lAuszahlungen = lFibuSchnittstelle.SelectSingleNode("auszahlungen");
                                    // The auszahlungen block uses the same empty-text rule as
                                    // lohndaten.
                                    if (lAuszahlungen != null && (!String.IsNullOrEmpty(lAuszahlungen.InnerText)))
                                    {
                                        // Einstellung Unterkonfiguration
                                        AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Auszahlungen = new AALStrukLOHNFibuSchnittstelleAuszahlungen();

                                        // Ermittelung Verdichtungstyp Auszahlungsdaten
                                        XmlNode lAuszahlungVerdichtungsTyp = lAuszahlungen.SelectSingleNode("verdichtungsTyp");
                                        if (lAuszahlungVerdichtungsTyp != null && (!String.IsNullOrEmpty(lAuszahlungVerdichtungsTyp.InnerText)))
                                        {
                                            // Auszahlungen follows the same pattern with two
                                            // types: 20 reads the three fibuKonto texts, and 30
                                            // reads mitarbeiterBuchungsTyp and the three free
                                            // texts.
                                            AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Auszahlungen.VerdichtungsTyp = Convert.ToInt32(lAuszahlungVerdichtungsTyp.InnerText);

                                            // Wenn der Verdichtungstyp gleich 20
                                            if (AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Auszahlungen.VerdichtungsTyp == 20)
                                            {
                                                // Ermittelung FibuKontoBuchungstextLohnZahlung neu
                                                XmlNode lFibuKontoBuchungstextLohnZahlung = lAuszahlungen.SelectSingleNode("fibuKontoBuchungstextLohnZahlung");
                                                if (lFibuKontoBuchungstextLohnZahlung != null && (!String.IsNullOrEmpty(lFibuKontoBuchungstextLohnZahlung.InnerText)))
                                                {
                                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Auszahlungen.FibuKontoBuchungstextLohnZahlung = lFibuKontoBuchungstextLohnZahlung.InnerText;
                                                }

                                                // Ermittelung FibuKontoBuchungstextVorschuss neu
                                                XmlNode lFibuKontoBuchungstextVorschuss = lAuszahlungen.SelectSingleNode("fibuKontoBuchungstextVorschuss");
                                                if (lFibuKontoBuchungstextVorschuss != null && (!String.IsNullOrEmpty(lFibuKontoBuchungstextVorschuss.InnerText)))
                                                {
                                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Auszahlungen.FibuKontoBuchungstextVorschuss = lFibuKontoBuchungstextVorschuss.InnerText;
                                                }

                                                // Ermittelung FibuKontoBuchungstextRueckzahlung neu
                                                XmlNode lFibuKontoBuchungstextRueckzahlung = lAuszahlungen.SelectSingleNode("fibuKontoBuchungstextRueckzahlung");
                                                if (lFibuKontoBuchungstextRueckzahlung != null && (!String.IsNullOrEmpty(lFibuKontoBuchungstextRueckzahlung.InnerText)))
                                                {
                                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Auszahlungen.FibuKontoBuchungstextRueckzahlung = lFibuKontoBuchungstextRueckzahlung.InnerText;
                                                }
                                            }

                                            if (AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Auszahlungen.VerdichtungsTyp == 30)
                                            {
                                                // Ermittelung Mitarbeiter Buchungstyp
                                                XmlNode lMitarbeiterBuchungsTyp = lAuszahlungen.SelectSingleNode("mitarbeiterBuchungsTyp");
                                                if (lMitarbeiterBuchungsTyp != null && (!String.IsNullOrEmpty(lMitarbeiterBuchungsTyp.InnerText)))
                                                {
                                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Auszahlungen.MitarbeiterBuchungsTyp = Convert.ToInt32(lMitarbeiterBuchungsTyp.InnerText);
                                                }

                                                // Ermittelung Lohnart Freier Text Lohnzahlung
                                                XmlNode lMitarbeiterFreierTextVorschuhsss = lAuszahlungen.SelectSingleNode("mitarbeiterFreierTextLohnZahlung");
                                                if (lMitarbeiterFreierTextVorschuhsss != null && (!String.IsNullOrEmpty(lMitarbeiterFreierTextVorschuhsss.InnerText)))
                                                {
                                                    // The free texts are read for type 30 whatever
                                                    // mitarbeiterBuchungsTyp says, while
                                                    // SetBenutzerMandantKonfigurationen writes them only
                                                    // when that type is 10 or 20.
                                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Auszahlungen.MitarbeiterFreierTextLohnZahlung = lMitarbeiterFreierTextVorschuhsss.InnerText;
                                                }

                                                // Ermittelung Lohnart Freier Text Vorschuss
                                                XmlNode lMitarbeiterFreierTextLohnZZahlung = lAuszahlungen.SelectSingleNode("mitarbeiterFreierTextVorschuss");
                                                if (lMitarbeiterFreierTextLohnZZahlung != null && (!String.IsNullOrEmpty(lMitarbeiterFreierTextLohnZZahlung.InnerText)))
                                                {
                                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Auszahlungen.MitarbeiterFreierTextVorschuss = lMitarbeiterFreierTextLohnZZahlung.InnerText;
                                                }

                                                // Ermittelung Lohnart Freier Text Rueckzahlung
                                                XmlNode lMitarbeiterFreierTextRueckzahlung = lAuszahlungen.SelectSingleNode("mitarbeiterFreierTextRueckzahlung");
                                                if (lMitarbeiterFreierTextRueckzahlung != null && (!String.IsNullOrEmpty(lMitarbeiterFreierTextRueckzahlung.InnerText)))
                                                {
                                                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle.Auszahlungen.MitarbeiterFreierTextRueckzahlung = lMitarbeiterFreierTextRueckzahlung.InnerText;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            
                            // Fibu BenutzerMandantkonfigurationen holen
                            if (AALGlobal.GLBenutzerMandantKonfigurationen!.FIBUBenutzerMandantKonfigurationen != null)
                            {
                                //Konstanten
                                string lFIBUKonfigPfad = "configuration/userSettings/fibu/";

                                //Letzte verwendeten Buchungsperiode ermitteln
                                XmlNode lLetztePeriode = lDoc.SelectSingleNode(lFIBUKonfigPfad + "letztePeriode");
                                if (lLetztePeriode != null && (!String.IsNullOrEmpty(lLetztePeriode.InnerText)))
                                {
                                    // Both client-file writers write fibu whenever the FIBU part
                                    // is non-null, including a period of 0.
                                    AALGlobal.GLBenutzerMandantKonfigurationen.FIBUBenutzerMandantKonfigurationen!.LetzteBuchfuehrungsPeriode = Convert.ToInt32(lLetztePeriode.InnerText);
                                }
                            }
                        }
                    }
                    else
                    {
                        //Wenn die Datei nicht vorhanden ist wird sie mit StartBenutzerMandantkonfigurtionen erstellt
                        //Schreibt die Inhalte der Benutzerdateien in eine xml Datei
                        CreateBenutzerMandantKonfigurationen(pMandantID, AALGlobal.GLBenutzerMandantKonfigurationen!);                       
                    }
                }
            }
            catch (Exception lException)
            {
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Erstellen der XML Datei der BenutzerMandantkonfigurtionen
        /// </summary>
        public static void CreateBenutzerMandantKonfigurationen(int pMandantID, AALStrukBenutzerMandantKonfigurationen pBenutzerMandantKonfiguration)
        {
            string lBenuterMandantXMLDatei = string.Empty;
            string lBenuterMandantXMLNummer = string.Empty;


            // Das XML Dokument für die Datei
            XmlDocument lDoc = new XmlDocument();
            
            // Writes a new client file from the structure, overwriting any existing one. Unlike
            // the user file, every value of a present section is written, including 0 and False.
            // Only lohn and fibu are written; allgemein and the fibuSchnittstelle block under lohn
            // come later from SetBenutzerMandantKonfigurationen. An ID of 0 or less, a null
            // structure or an empty user folder writes nothing.
            try
            {
                // Prüfen ob notwendigen Eintrag da sind
                if (pMandantID > 0 && pBenutzerMandantKonfiguration != null && !string.IsNullOrEmpty(AALGlobal.GLBenutzerKonfigPfade))
                {
                    //Erstellen des Xmldokumentes*****************************************
                    XmlDeclaration lXmlDeclaration = lDoc.CreateXmlDeclaration("1.0", null, null);
                    lXmlDeclaration.Encoding = "utf-8";
                    lDoc.AppendChild(lXmlDeclaration);

                    //Erstellen der Knoten Application Root
                    XmlNode lApplicationroot = lDoc.CreateElement("configuration");
                    lDoc.AppendChild(lApplicationroot);

                    //Erstellen der Knoten appSetiings
                    XmlNode lUserSettings = lDoc.CreateElement("userSettings");
                    lApplicationroot.AppendChild(lUserSettings);                   

                    // Erstellen der Lohneinstellungen******************************//
                    // wenn sie nicht auf null
                    if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen != null)
                    {
                        XmlNode lLohn = lDoc.CreateElement("lohn");
                        // A null LOHN part writes no lohn element; a later
                        // SetBenutzerMandantKonfigurationen call with the part set creates it.
                        lUserSettings.AppendChild(lLohn);

                        // Erstellen MitarbeiterAuswahlstatur
                        XmlElement lMitarbeiterAuswahlStatus = lDoc.CreateElement("mitarbeiterAuswahlStatus");
                        // Example: MitarbeiterAuswahlStatus 0 is still written as 0, unlike the
                        // above-0 rule in the user file.
                        lMitarbeiterAuswahlStatus.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.MitarbeiterAuswahlStatus.ToString();
                        lLohn.AppendChild(lMitarbeiterAuswahlStatus);

                        // Erstellen Lezteskalenderjahr
                        XmlElement lLetztesKalenderjahr = lDoc.CreateElement("letztesKalenderjahr");
                        lLetztesKalenderjahr.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.LetztesKalenderjahr.ToString();
                        lLohn.AppendChild(lLetztesKalenderjahr);

                        // Erstellen Zahlungsauftrag Avisierungsteuerung
                        XmlElement lZahlungsauftragAvisierungsSteuerung = lDoc.CreateElement("zahlungsauftragAvisierungsSteuerung");
                        lZahlungsauftragAvisierungsSteuerung.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.ZahlungsauftragAvisierungsSteuerung.ToString();
                        lLohn.AppendChild(lZahlungsauftragAvisierungsSteuerung);

                        // Erstellen Zahlungsauftrag Vertrauchliche Daten anzeigen
                        XmlElement lZahlungsauftragVertrauchlicheDaten = lDoc.CreateElement("zahlungsauftragVertrauchlicheDaten");
                        lZahlungsauftragVertrauchlicheDaten.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.ZahlungsauftragVertrauchlicheDaten.ToString();
                        lLohn.AppendChild(lZahlungsauftragVertrauchlicheDaten);

                        // Erstellen Druckposition Adresse im Lohnausweis
                        XmlElement lLohnausweisDruckPositionAdresse = lDoc.CreateElement("lohnausweisDruckPositionAdresse");
                        lLohnausweisDruckPositionAdresse.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.LohnausweisDruckpositionAdresse.ToString();
                        lLohn.AppendChild(lLohnausweisDruckPositionAdresse);

                        // Erstellen Sortierung im Lohnausweis
                        XmlElement lLohnausweisSortierung = lDoc.CreateElement("lohnausweisSortierung");
                        lLohnausweisSortierung.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.LohnausweisSortierung.ToString();
                        lLohn.AppendChild(lLohnausweisSortierung);

                        // Erstellen Sortierung in der Lohnabrechnung
                        XmlElement lLohnabrechnungSortierung = lDoc.CreateElement("lohnabrechnungSortierung");
                        lLohnabrechnungSortierung.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.LohnabrechnungSortierung.ToString();
                        lLohn.AppendChild(lLohnabrechnungSortierung);
                    }
                    
                    // Erstellen der Fibueinstellungen******************************
                    // wenn sie nicht auf null
                    if (pBenutzerMandantKonfiguration.FIBUBenutzerMandantKonfigurationen != null)
                    {
                        XmlNode lFibu = lDoc.CreateElement("fibu");
                        // fibu holds only the last booking period, which is written even when it
                        // is 0.
                        lUserSettings.AppendChild(lFibu);

                        // Erstellen Letzte verwendete Buchungsperiode
                        XmlElement lLetztePeriode = lDoc.CreateElement("letztePeriode");
                        lLetztePeriode.InnerText = pBenutzerMandantKonfiguration.FIBUBenutzerMandantKonfigurationen.LetzteBuchfuehrungsPeriode.ToString();
                        lFibu.AppendChild(lLetztePeriode);
                    }                   

                    //Speichen der Konfigurationen in die Datei
                    lBenuterMandantXMLNummer = pMandantID.ToString("D9");
                    // The same name the reader builds: M plus the nine-digit ID, for example
                    // M000000042.xml for 42.
                    lBenuterMandantXMLDatei = "M" + lBenuterMandantXMLNummer + ".xml";
                    String lBenutzerMandantXmlPfade = AALGlobal.GLBenutzerKonfigPfade + "\\" + lBenuterMandantXMLDatei;

                    //Erstellen des Verzeichnis
                    AALGlobal.CreateDirectoryIfNotExist(AALGlobal.GLBenutzerKonfigPfade);

                    // The folder is created just before this because this can be the first file in
                    // a new user folder.
                    lDoc.Save(lBenutzerMandantXmlPfade);
                }
            }
            catch (Exception lException)
            {
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Schreibt die Datei mit den Mandanteninformationen
        /// </summary>
        public static void SetBenutzerMandantKonfigurationen(int pMandantID, AALStrukBenutzerMandantKonfigurationen pBenutzerMandantKonfiguration)
        {
            string lBenuterMandantXMLDatei = string.Empty;
            string lBenuterMandantXMLNummer = string.Empty;
            string lBenutzerMandantXmlPfade = string.Empty;

            // Updates an existing client file in place. Without the file nothing is written, so
            // GetBenutzerMandantKonfigurationen has to have created it first. Each value of a
            // present section is written, whatever it is. The fibuSchnittstelle block is the
            // exception: it is rebuilt and replaces the old block as a whole.
            try
            {
                if (!String.IsNullOrEmpty(AALGlobal.GLBenutzerKonfigPfade) && pBenutzerMandantKonfiguration != null && pMandantID > 0)
                {
                    lBenuterMandantXMLNummer = pMandantID.ToString("D9");
                    lBenuterMandantXMLDatei = "M" + lBenuterMandantXMLNummer + ".xml";
                    lBenutzerMandantXmlPfade = AALGlobal.GLBenutzerKonfigPfade + "\\" + lBenuterMandantXMLDatei;

                    if (AALGlobal.FileExist(lBenutzerMandantXmlPfade))
                    {
                        // Öffnen des Dokumentes
                        XmlDocument lDoc = new XmlDocument();
                        // Loaded from the path, so the encoding comes from the file itself.
                        lDoc.Load(lBenutzerMandantXmlPfade);

                        if (lDoc != null)
                        {
                            // Das Root Dokument
                            XmlNode lXmlRoot = lDoc.DocumentElement;

                            // Verwendet man Felder die neuer sind wenn doch nicht aktualisiert, so müssen sie erst in die Datei kommen
                            XmlNode lConfiguration = lDoc.SelectSingleNode("configuration");
                            // wenn es die configuration(Root Knoten in Xmlfile) nicht gibt so wird sie eingefügt
                            if (lConfiguration == null)
                            {
                                XmlElement lConfigurationteil = lDoc.CreateElement("configuration");
                                lXmlRoot.AppendChild(lConfigurationteil);
                                lConfiguration = lDoc.SelectSingleNode("configuration");
                            }

                            // Die geladenen Einstellungen ermitteln
                            XmlNode lUserSettings = lDoc.SelectSingleNode("configuration/userSettings");
                            // wenn es die Teilbereich nicht gibt so wird sie neu eingefügt
                            if (lUserSettings == null)
                            {
                                XmlElement lUserConfiguration = lDoc.CreateElement("userSettings");
                                lConfiguration.AppendChild(lUserConfiguration);
                                lUserSettings = lDoc.SelectSingleNode("configuration/userSettings");
                            }

                            //Xml File aktualisieren Updaten************* 

                            // Allgemein - Konfiguration--------------*

                            // Wenn der Knoten noch nicht vorhanden ist wird er vorher erstellt
                            if (pBenutzerMandantKonfiguration.ALLGBenutzerMandantKonfigurationen != null)
                            {
                                // Wirder der Knoten jemals verwendet ist es die erste Nutzung so wird er eingefügt
                                XmlNode lXmlAllgemeineinstellungen = lDoc.SelectSingleNode("configuration/userSettings/allgemein");
                                // allgemein is created on first use, because
                                // CreateBenutzerMandantKonfigurationen does not write it.
                                if (lXmlAllgemeineinstellungen == null)
                                {
                                    XmlElement lAllgmeineinstellungen = lDoc.CreateElement("allgemein");
                                    lUserSettings.AppendChild(lAllgmeineinstellungen);
                                    lXmlAllgemeineinstellungen = lDoc.SelectSingleNode("configuration/userSettings/allgemein");
                                }

                                // Pfad setzen für die Allgemeinen Konfigurationen+
                                string lAllgeKonfigPfad = "configuration/userSettings/allgemein/";

                                XmlNode lLetztesModul = lDoc.SelectSingleNode(lAllgeKonfigPfad + "letztesAktiveModul");
                                if (lLetztesModul != null)
                                {
                                    // The last active module is written without an empty check,
                                    // unlike the string rule of the user file.
                                    lLetztesModul.InnerText = pBenutzerMandantKonfiguration.ALLGBenutzerMandantKonfigurationen!.LetztesAktiveModul;
                                }
                                else
                                {
                                    XmlElement lLetztesModulElem = lDoc.CreateElement("letztesAktiveModul");
                                    lLetztesModulElem.InnerText = pBenutzerMandantKonfiguration.ALLGBenutzerMandantKonfigurationen!.LetztesAktiveModul;
                                    lXmlAllgemeineinstellungen!.AppendChild(lLetztesModulElem);
                                }

                            }

                            // Lohn - Konfiguration-------------- *
                            // Wirder der Knoten noch nicht vorhanden ist wird er vorher erstellt
                            if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen != null)
                            {
                                // Wirder der Knoten jemals verwendet ist es die erste Nutzung so wird er eingefügt
                                XmlNode lXmlLohneinstellungen = lDoc.SelectSingleNode("configuration/userSettings/lohn");
                                // lohn is created when missing, for example in a file written
                                // while the LOHN part was null.
                                if (lXmlLohneinstellungen == null)
                                {
                                    XmlElement lLohneinstellungen = lDoc.CreateElement("lohn");
                                    lUserSettings.AppendChild(lLohneinstellungen);
                                    lXmlLohneinstellungen = lDoc.SelectSingleNode("configuration/userSettings/lohn");
                                }

                                // Pfad setzen für die Lohnkonfigurationen
                                string lLohnKonfigPfad = "configuration/userSettings/lohn/";

                                // MitarbeiterstatusAuswahl
                                XmlNode lMitarbeiterAuswahlStatus = lDoc.SelectSingleNode(lLohnKonfigPfad + "mitarbeiterAuswahlStatus");
                                if (lMitarbeiterAuswahlStatus != null)
                                {
                                    // Every lohn value is written on each call, without the skip
                                    // rules of the user file.
                                    lMitarbeiterAuswahlStatus.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen!.MitarbeiterAuswahlStatus.ToString();
                                }
                                else
                                {
                                    XmlElement lMitarbeiterAuswahlStatusElem = lDoc.CreateElement("mitarbeiterAuswahlStatus");
                                    lMitarbeiterAuswahlStatusElem.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen!.MitarbeiterAuswahlStatus.ToString();
                                    lXmlLohneinstellungen!.AppendChild(lMitarbeiterAuswahlStatusElem);
                                }


                                // Prüfen ob das letztes Konfigurationsjahr verhanden ist wäre für die Einstellung einer eventuellen nächsten Jahressicht vorbehalten
                                XmlNode lLetztesKonfigurationsjahr = lDoc.SelectSingleNode(lLohnKonfigPfad + "letztesKalenderjahr");
                                if (lLetztesKonfigurationsjahr != null)
                                {
                                    lLetztesKonfigurationsjahr.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen!.LetztesKalenderjahr.ToString();
                                }
                                else
                                {
                                    XmlElement lLetztesKonfigurationsjahrElem = lDoc.CreateElement("letztesKalenderjahr");
                                    lLetztesKonfigurationsjahrElem.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen!.LetztesKalenderjahr.ToString();
                                    lXmlLohneinstellungen.AppendChild(lLetztesKonfigurationsjahrElem);
                                }
                                
                                // Prüfen ob die AvisierungsSteuerung im ZahlungsauftragVorhanden ist
                                XmlNode lZahlungsauftragAvisierungssteuerung = lDoc.SelectSingleNode(lLohnKonfigPfad + "zahlungsauftragAvisierungsSteuerung");
                                if (lZahlungsauftragAvisierungssteuerung != null)
                                {
                                    lZahlungsauftragAvisierungssteuerung.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen!.ZahlungsauftragAvisierungsSteuerung.ToString();
                                }
                                else
                                {
                                    XmlElement lZahlungsauftragAvisierungssteuerungElem = lDoc.CreateElement("zahlungsauftragAvisierungsSteuerung");
                                    lZahlungsauftragAvisierungssteuerungElem.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen!.ZahlungsauftragAvisierungsSteuerung.ToString();
                                    lXmlLohneinstellungen!.AppendChild(lZahlungsauftragAvisierungssteuerungElem);
                                }


                                // Prüfen ob die Einstellung vertrauliche Daten im Zahlungsauftrag vorhanden ist
                                XmlNode lZahlungsauftragVertrauchlicheDaten = lDoc.SelectSingleNode(lLohnKonfigPfad + "zahlungsauftragVertrauchlicheDaten");
                                if (lZahlungsauftragVertrauchlicheDaten != null)
                                {
                                    lZahlungsauftragVertrauchlicheDaten.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen!.ZahlungsauftragVertrauchlicheDaten.ToString();
                                }
                                else
                                {
                                    XmlElement lZahlungsauftragVertrauchlicheDatenElem = lDoc.CreateElement("zahlungsauftragVertrauchlicheDaten");
                                    lZahlungsauftragVertrauchlicheDatenElem.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen!.ZahlungsauftragVertrauchlicheDaten.ToString();
                                    lXmlLohneinstellungen!.AppendChild(lZahlungsauftragVertrauchlicheDatenElem);
                                }
                                
                                // Prüfen ob die der Lohnausweisdruckpositionadresse im Lohnausweis definiert ist
                                XmlNode lLohnausweisDruckPositionAdresse = lDoc.SelectSingleNode(lLohnKonfigPfad + "lohnausweisDruckPositionAdresse");
                                if (lLohnausweisDruckPositionAdresse != null)
                                {
                                    lLohnausweisDruckPositionAdresse.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen!.LohnausweisDruckpositionAdresse.ToString();
                                }
                                else
                                {
                                    XmlElement lLohnausweisDruckPositionAdresseElem = lDoc.CreateElement("lohnausweisDruckPositionAdresse");
                                    lLohnausweisDruckPositionAdresseElem.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen!.LohnausweisDruckpositionAdresse.ToString();
                                    lXmlLohneinstellungen!.AppendChild(lLohnausweisDruckPositionAdresseElem);
                                }

                                // Prüfen ob die Lohnausweissortierung definiert ist
                                XmlNode lLohnausweisSortierung = lDoc.SelectSingleNode(lLohnKonfigPfad + "lohnausweisSortierung");
                                if (lLohnausweisSortierung != null)
                                {
                                    lLohnausweisSortierung.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen!.LohnausweisSortierung.ToString();
                                }
                                else
                                {
                                    XmlElement lLohnausweisSortierungElem = lDoc.CreateElement("lohnausweisSortierung");
                                    lLohnausweisSortierungElem.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen!.LohnausweisSortierung.ToString();
                                    lXmlLohneinstellungen!.AppendChild(lLohnausweisSortierungElem);
                                }

                                // Prüfen ob die der Lohnabrechnungssortierung definiert ist
                                XmlNode lLohnabrechnungSortierung = lDoc.SelectSingleNode(lLohnKonfigPfad + "lohnabrechnungSortierung");
                                if (lLohnabrechnungSortierung != null)
                                {
                                    lLohnabrechnungSortierung.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen!.LohnabrechnungSortierung.ToString();
                                }
                                else
                                {
                                    XmlElement lLohnabrechnungSortierungElem = lDoc.CreateElement("lohnabrechnungSortierung");
                                    lLohnabrechnungSortierungElem.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen!.LohnabrechnungSortierung.ToString();
                                    lXmlLohneinstellungen!.AppendChild(lLohnabrechnungSortierungElem);
                                }
                                
                                // Wenn Fibu - Schnittstellkonfiguration definiert
                                if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen!.FibuSchnittstelle != null)
                                {
                                    // Knoten sofort erstellen da mehrere Zeilen einen Knoten benötigen
                                    XmlElement lFibuSchnittstelle = lDoc.CreateElement("fibuSchnittstelle");
                                    // Wenn es mindestens einen Wert in den Knoten gibt
                                    // Prüfen ob LohndatenUebernehmen definiert
                                    if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.LohndatenUebernehmen != null)
                                    {
                                        // Erstellen 
                                        XmlElement lLohndaten = lDoc.CreateElement("lohndatenUebernehmen");
                                        // Nullable yes/no values are written only when they have a
                                        // value. Without one the element is left out, and the
                                        // reader keeps the default of the new FibuSchnittstelle.
                                        lLohndaten.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.LohndatenUebernehmen.ToString();
                                        lFibuSchnittstelle.AppendChild(lLohndaten);
                                    }

                                    // Prüfen ob AuszahlungenUebernehmen definiert
                                    if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.AuszahlungenUebernehmen != null)
                                    {
                                        // Erstellen 
                                        XmlElement lLohndaten = lDoc.CreateElement("auszahlungenUebernehmen");
                                        lLohndaten.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.AuszahlungenUebernehmen.ToString();
                                        lFibuSchnittstelle.AppendChild(lLohndaten);
                                    }

                                    // Prüfen ob Verzeichnis definiert
                                    if (!String.IsNullOrEmpty(pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Verzeichnis))
                                    {
                                        // Erstellen 
                                        XmlElement lVerzeichnis = lDoc.CreateElement("verzeichnis");
                                        lVerzeichnis.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Verzeichnis;
                                        // The export folder follows the string rule: an empty
                                        // value writes no element.
                                        lFibuSchnittstelle.AppendChild(lVerzeichnis);
                                    }

                                    // Prüfen ob Lohndaten definiert
                                    if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Lohndaten != null)
                                    {
                                        // Unterknoten erstellen
                                        XmlElement lDatenLohndaten = lDoc.CreateElement("lohndaten");

                                        // Prüfen ob VerdichtungsTyp definiert
                                        if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Lohndaten.VerdichtungsTyp > 10)
                                        {
                                            // Erstellen 
                                            XmlElement lVerdichtungsTypLohndaten = lDoc.CreateElement("verdichtungsTyp");
                                            // The type is written only above 10. For 10 or less,
                                            // lohndaten stays empty and the reader skips the whole
                                            // block because it has no text. Example:
                                            // VerdichtungsTyp 10 gives an empty lohndaten element
                                            // and no Lohndaten structure on the next read.
                                            lVerdichtungsTypLohndaten.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Lohndaten.VerdichtungsTyp.ToString();
                                            lDatenLohndaten.AppendChild(lVerdichtungsTypLohndaten);

                                            // Prüfen ob VerdichtungsTyp gleich 20 ist gibt es einen Fibukontobuchungstext der gesetzt werden soll
                                            if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Lohndaten.VerdichtungsTyp == 20)
                                            {
                                                // Prüfen ob FibuKontoBuchungstext definiert
                                                if (!String.IsNullOrEmpty(pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Lohndaten.FibuKontoBuchungstext))
                                                {
                                                    // Erstellen 
                                                    XmlElement lFibuKontoBuchungstextSam = lDoc.CreateElement("fibuKontoBuchungstext");
                                                    lFibuKontoBuchungstextSam.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Lohndaten.FibuKontoBuchungstext;
                                                    lDatenLohndaten.AppendChild(lFibuKontoBuchungstextSam);
                                                }
                                            }

                                            // Prüfen ob VerdichtungsTyp gleich 30 ist gibt es einen Lohnart BuchungstypText der gesetzt werden soll
                                            if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Lohndaten.VerdichtungsTyp == 30)
                                            {
                                                // Prüfen ob LohnartBuchungsTyp definiert
                                                if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Lohndaten.LohnartBuchungsTyp > 0)
                                                {
                                                    // Erstellen 
                                                    XmlElement lLohnartBuchungsTypLohndaten = lDoc.CreateElement("lohnartBuchungsTyp");
                                                    // Example: type 30 with LohnartBuchungsTyp 20 and a
                                                    // free text writes lohnartBuchungsTyp 20 and
                                                    // lohnartFreierText. With LohnartBuchungsTyp 10 the
                                                    // text is left out, and 0 writes neither.
                                                    lLohnartBuchungsTypLohndaten.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Lohndaten.LohnartBuchungsTyp.ToString();
                                                    lDatenLohndaten.AppendChild(lLohnartBuchungsTypLohndaten);

                                                    // Läohnart Freier Text wenn Text anverlangt ist
                                                    if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Lohndaten.LohnartBuchungsTyp == 20 || pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Lohndaten.LohnartBuchungsTyp == 30)
                                                    {
                                                        // Prüfen ob LohnartFreierText definiert
                                                        if (!String.IsNullOrEmpty(pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Lohndaten.LohnartFreierText))
                                                        {
                                                            // Erstellen 
                                                            XmlElement lLohnartFreinerTextLohdaten = lDoc.CreateElement("lohnartFreierText");
                                                            lLohnartFreinerTextLohdaten.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Lohndaten.LohnartFreierText;
                                                            lDatenLohndaten.AppendChild(lLohnartFreinerTextLohdaten);
                                                        }
                                                    }
                                                }
                                            }

                                            // Prüfen ob VerdichtungsTyp gleich 40 ist gibt es einen Mitarbeiterabhängigenbuchung
                                            if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Lohndaten.VerdichtungsTyp == 40)
                                            {
                                                // Prüfen ob Mitarbeiterbuchungstyp definiert
                                                if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Lohndaten.MitarbeiterBuchungsTyp > 0)
                                                {
                                                    // Erstellen 
                                                    XmlElement lMitarbeiterbuchungsTypLohndaten = lDoc.CreateElement("mitarbeiterBuchungsTyp");
                                                    lMitarbeiterbuchungsTypLohndaten.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Lohndaten.MitarbeiterBuchungsTyp.ToString();
                                                    lDatenLohndaten.AppendChild(lMitarbeiterbuchungsTypLohndaten);
                                                }
                                            }
                                        }
                                        // lohndaten is attached even when it stayed empty, so the
                                        // reader finds it but treats it as absent.
                                        lFibuSchnittstelle.AppendChild(lDatenLohndaten);
                                    }

                                    // Prüfen ob Auszahlungen definiert
                                    if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen != null)
                                    {
                                        // Unterknoten erstellen
                                        XmlElement lDatenAuszahlungen = lDoc.CreateElement("auszahlungen");

                                        // Prüfen ob VerdichtungsTyp definiert
                                        if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.VerdichtungsTyp > 10)
                                        {
                                            // Erstellen 
                                            XmlElement lVerdichtungsTypAuszahlungen = lDoc.CreateElement("verdichtungsTyp");
                                            lVerdichtungsTypAuszahlungen.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.VerdichtungsTyp.ToString();
                                            // The same above-10 rule as for lohndaten.
                                            lDatenAuszahlungen.AppendChild(lVerdichtungsTypAuszahlungen);

                                            // Prüfen ob VerdichtungsTyp gleich 20 ist gibt es einen Fibukontobuchungstext der gesetzt werden soll
                                            if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.VerdichtungsTyp == 20)
                                            {
                                                // Prüfen ob FibuKontoBuchungstext definiert
                                                if (!String.IsNullOrEmpty(pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.FibuKontoBuchungstextLohnZahlung))
                                                {
                                                    // Erstellen 
                                                    XmlElement lFibuKontoBuchungstextSam = lDoc.CreateElement("fibuKontoBuchungstextLohnZahlung");
                                                    lFibuKontoBuchungstextSam.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.FibuKontoBuchungstextLohnZahlung;
                                                    lDatenAuszahlungen.AppendChild(lFibuKontoBuchungstextSam);
                                                }

                                                // Erstellen FibuKontoBuchungstextVorschuss
                                                if (!String.IsNullOrEmpty(pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.FibuKontoBuchungstextVorschuss))
                                                {
                                                    // Erstellen 
                                                    XmlElement lFibuKontoBuchungstextItemlevel = lDoc.CreateElement("fibuKontoBuchungstextVorschuss");
                                                    lFibuKontoBuchungstextItemlevel.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.FibuKontoBuchungstextVorschuss;
                                                    lDatenAuszahlungen.AppendChild(lFibuKontoBuchungstextItemlevel);
                                                }

                                                // Erstellen FibuKontoBuchungstextRueckzahlung
                                                if (!String.IsNullOrEmpty(pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.FibuKontoBuchungstextRueckzahlung))
                                                {
                                                    // Erstellen 
                                                    XmlElement lFibuKontoBuchungstextRueckzahlung = lDoc.CreateElement("fibuKontoBuchungstextRueckzahlung");
                                                    lFibuKontoBuchungstextRueckzahlung.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.FibuKontoBuchungstextRueckzahlung;
                                                    lDatenAuszahlungen.AppendChild(lFibuKontoBuchungstextRueckzahlung);
                                                }
                                            }

                                            // Prüfen ob VerdichtungsTyp gleich 30 ist gibt es einen Lohnart BuchungstypText der gesetzt werden soll
                                            if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.VerdichtungsTyp == 30)
                                            {
                                                // Prüfen ob LohnartBuchungsTyp definiert
                                                if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.MitarbeiterBuchungsTyp > 0)
                                                {
                                                    // Erstellen 
                                                    XmlElement lLohnartBuchungsTyp = lDoc.CreateElement("mitarbeiterBuchungsTyp");
                                                    // For type 30 the three free texts follow only when
                                                    // MitarbeiterBuchungsTyp is 10 or 20. Other values
                                                    // write the type alone, and 0 writes nothing.
                                                    lLohnartBuchungsTyp.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.MitarbeiterBuchungsTyp.ToString();
                                                    lDatenAuszahlungen.AppendChild(lLohnartBuchungsTyp);

                                                    // Mitarbeiter Freier Text wenn Text anverlangt ist
                                                    if (pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.MitarbeiterBuchungsTyp == 20 || pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.MitarbeiterBuchungsTyp == 10)
                                                    {
                                                        // Prüfen ob LohnartFreierText definiert
                                                        if (!String.IsNullOrEmpty(pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.MitarbeiterFreierTextLohnZahlung))
                                                        {
                                                            // Erstellen 
                                                            XmlElement lLohnartFreierTextAuszahlung = lDoc.CreateElement("mitarbeiterFreierTextLohnZahlung");
                                                            lLohnartFreierTextAuszahlung.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.MitarbeiterFreierTextLohnZahlung;
                                                            lDatenAuszahlungen.AppendChild(lLohnartFreierTextAuszahlung);
                                                        }

                                                        // Prüfen ob MitarbeiterFreierTextVorschuss definiert
                                                        if (!String.IsNullOrEmpty(pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.MitarbeiterFreierTextVorschuss))
                                                        {
                                                            // Erstellen 
                                                            XmlElement lMitarbeiterFreierTextItemtext = lDoc.CreateElement("mitarbeiterFreierTextVorschuss");
                                                            lMitarbeiterFreierTextItemtext.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.MitarbeiterFreierTextVorschuss;
                                                            lDatenAuszahlungen.AppendChild(lMitarbeiterFreierTextItemtext);
                                                        }

                                                        // Prüfen ob MitarbeiterFreierTextRueckzahlung definiert
                                                        if (!String.IsNullOrEmpty(pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.MitarbeiterFreierTextRueckzahlung))
                                                        {
                                                            // Erstellen 
                                                            XmlElement lMitarbeiterFreierTextItemlevel = lDoc.CreateElement("mitarbeiterFreierTextRueckzahlung");
                                                            lMitarbeiterFreierTextItemlevel.InnerText = pBenutzerMandantKonfiguration.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Auszahlungen.MitarbeiterFreierTextRueckzahlung;
                                                            lDatenAuszahlungen.AppendChild(lMitarbeiterFreierTextItemlevel);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // auszahlungen is attached even when empty, like
                                        // lohndaten.
                                        lFibuSchnittstelle.AppendChild(lDatenAuszahlungen);
                                    }

                                    // Nach dem Auslesen noch aktualisieren und neu in den Knotem einfügen
                                    string lFibuSchnittstellePfad = "configuration/userSettings/lohn/";
                                    // Looked up by full path after all earlier edits, so it finds
                                    // a block the file already had under lohn.
                                    XmlNode lFibuSchnittstelleNode = lDoc.SelectSingleNode(lFibuSchnittstellePfad + "fibuSchnittstelle");
                                    if (lFibuSchnittstelleNode != null)
                                    {
                                        // ReplaceChild puts the new block in the old block's
                                        // place, so elements the new block omits are gone from the
                                        // file. Without an old block, the new one is appended at
                                        // the end of lohn.
                                        lXmlLohneinstellungen.ReplaceChild(lFibuSchnittstelle, lFibuSchnittstelleNode);
                                    }
                                    else
                                    {
                                        lXmlLohneinstellungen.AppendChild(lFibuSchnittstelle);
                                    }
                                }                             
                            }
                    
                            // Fibu -Konfiguration--------------*

                            // Wenn der Knoten noch nicht vorhanden ist wird er vorher erstellt
                            if (pBenutzerMandantKonfiguration.FIBUBenutzerMandantKonfigurationen != null)
                            {
                                // Wirder der Knoten jemals verwendet ist es die erste Nutzung so wird er eingefügt
                                XmlNode lXmlFibueinstellungen = lDoc.SelectSingleNode("configuration/userSettings/fibu");
                                // fibu is created when missing, for example in a file written
                                // while the FIBU part was null.
                                if (lXmlFibueinstellungen == null)
                                {
                                    XmlElement lFibueinstellungen = lDoc.CreateElement("fibu");
                                    lUserSettings.AppendChild(lFibueinstellungen);
                                    lXmlFibueinstellungen = lDoc.SelectSingleNode("configuration/userSettings/fibu");
                                }

                                // Pfad setzen für die Fibukonfigurationen
                                string lFibuKonfigPfad = "configuration/userSettings/fibu/";

                                // Prüfen ob die letzte verwendete Buchungsperiode
                                XmlNode lLetztePeriode = lDoc.SelectSingleNode(lFibuKonfigPfad + "letztePeriode");
                                if (lLetztePeriode != null)
                                {
                                    // Written whatever its value and saved with the other sections
                                    // in one Save at the end; an exception anywhere before that
                                    // leaves the file unchanged.
                                    lLetztePeriode.InnerText = pBenutzerMandantKonfiguration.FIBUBenutzerMandantKonfigurationen!.LetzteBuchfuehrungsPeriode.ToString();
                                }
                                else
                                {
                                    XmlElement lLetztePeriodeElem = lDoc.CreateElement("letztePeriode");
                                    lLetztePeriodeElem.InnerText = pBenutzerMandantKonfiguration.FIBUBenutzerMandantKonfigurationen!.LetzteBuchfuehrungsPeriode.ToString();
                                    lXmlFibueinstellungen!.AppendChild(lLetztePeriodeElem);
                                }
                            }
                            // Änderung in der Datei durch ersetzen
                            lDoc.Save(lBenutzerMandantXmlPfade);
                        }                    
                    }
                }
            }
            catch (Exception lException)
            {
                AALGlobalLog.Write(TraceLevel.Error, lException.GetBaseException().ToString(), true);
            }
        }

        #endregion
    }
}

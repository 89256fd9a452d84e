using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;

namespace GalneLor.Global
{
    /// <summary>
    /// Global state of the program: start parameters, paths and file names, database system and
    /// connection strings, the logged-in user, the open client, calendar year and period, licence
    /// state, ELM settings and cached code lists. Helpers are in the other AALGlobal.*.cs files.
    /// </summary>
    public static partial class AALGlobal
    {
        #region Start parameters (command line)

        /// <summary>/config: name of the configuration folder (else the MD5 of the application path).</summary>
        public static string GLStartParameterConfig = string.Empty;
        /// <summary>Program data folder given at start (server installation only).</summary>
        public static string GLStartParameterProgrammdateVerzeichnis = string.Empty;
        /// <summary>AppData folder given at start (server installation only).</summary>
        public static string GLStartParameterAppDataVerzeichnis = string.Empty;
        public static bool GLStartParameterNoAutoUpdate = false;
        public static bool GLStartParameterReleaseCandidateAutoUpdate = false;
        /// <summary>--skipModifyAccessRulesOnFileCreate: leave the file access rules of new log, licence and configuration files alone.</summary>
        public static bool GLStartParameterSkipModifyAccessRulesOnFileCreate = false;

        public static bool GLServerInstallation = false;
        public static bool GLUseWin8NotificationsIfAvailable = true;
        public static bool GLInternetVerbindungVorhanden = false;
        public static bool GLTestDatenErzeugen = false;
        public static bool GLBrirelioTestDatenErzeugen = false;
        public static bool GLCloseInitialisierungsWizard = false;
        public static AALStartModule GLStartModule = AALStartModule.Center;

        #endregion

        #region Paths and file names

        /// <summary>Folder of the program (without trailing separator).</summary>
        public static string GLApplikationsPfad = AppContext.BaseDirectory.TrimEnd('\\', '/');
        public static string GLLocalAppDataPfad = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        public static string GLApplikationsKonfigPfade = string.Empty;
        public static string GLApplikationsKonfigPfadeUndName = string.Empty;
        public const string GLApplikationsKonfigFileName = "GalneLorKonfiguration.xml";

        public static string GLBenutzerKonfigPfade = string.Empty;
        public static string GLBenutzerKonfigPfadeUndName = string.Empty;
        public const string GLBenutzerKonfigFileName = "GalneLorBenutzerKonfiguration.xml";

        public static string GLAOLizenzPfade = string.Empty;
        public static string GLAOLizenzPfadeUndName = string.Empty;
        public const string GLAOLizenzFileName = "GalneLorLizenz.xml";

        /// <summary>Folder of the DevExpress layout files of the user.</summary>
        public static string GLBenutzerKonfiguartionsDevExpressPfad = string.Empty;
        public const string GLBenutzerKonfiguartionsXmlCEMainCenter = "CEMainCenter.xml";
        public const string GLBenutzerKonfiguartionsXmlGridMandant = "GridMandant.xml";
        public const string GLBenutzerKonfiguartionsXmlGridBenutzer = "GridBenutzer.xml";
        public const string GLBenutzerKonfiguartionsXmlGridSicherheitsGruppe = "GridSicherheitsGruppe.xml";
        public const string GLBenutzerKonfiguartionsXmlGridLOMitarbeiter = "GridLOMitarbeiter.xml";
        public const string GLBenutzerKonfiguartionsXmlGridLOLohnart = "GridLOLohnart.xml";
        public const string GLBenutzerKonfiguartionsXmlGridLOArbeitsstaette = "GridLOArbeitsstaette.xml";
        public const string GLBenutzerKonfiguartionsXmlGridLOQuellensteuer = "GridLOQuellensteuer.xml";
        public const string GLBenutzerKonfiguartionsXmlLOGridVersicherungAHVALV = "LOGridVersicherungAHVALV.xml";
        public const string GLBenutzerKonfiguartionsXmlLOGridVersicherungBVG = "LOGridVersicherungBVG.xml";
        public const string GLBenutzerKonfiguartionsXmlLOGridVersicherungFAK = "LOGridVersicherungFAK.xml";
        public const string GLBenutzerKonfiguartionsXmlLOGridVersicherungKTG = "LOGridVersicherungKTG.xml";
        public const string GLBenutzerKonfiguartionsXmlLOGridVersicherungUVG = "LOGridVersicherungUVG.xml";
        public const string GLBenutzerKonfiguartionsXmlLOGridVersicherungUVGZ = "LOGridVersicherungUVGZ.xml";
        public const string GLBenutzerKonfiguartionsXmlLOAbteilungDetail = "LOAbteilungDetail.xml";
        public const string GLBenutzerKonfiguartionsXmlLOGruppeDetail = "LOGruppeDetail.xml";
        public const string GLBenutzerKonfiguartionsXmlLOSpracheDetail = "LOSpracheDetail.xml";
        public const string GLBenutzerKonfiguartionsXmlLOReportDetail = "LOReportDetail.xml";
        public const string GLBenutzerKonfiguartionsXmlLOLohnartDetail = "LOLohnartDetail.xml";
        public const string GLBenutzerKonfiguartionsXmlLOLohndaten = "LOLohndaten.xml";
        public const string GLBenutzerKonfiguartionsXmlLOMitarbeiterDetail = "LOMitarbeiterDetail.xml";
        public const string GLBenutzerKonfiguartionsXmlLOMitarbeiterEinAustrittDetail = "LOMitarbeiterEinAustrittDetail.xml";
        public const string GLBenutzerKonfiguartionsXmlLOMitarbeiterKindDetail = "LOMitarbeiterKindDetail.xml";
        public const string GLBenutzerKonfiguartionsXmlLOMitarbeiterVorschussDetail = "LOMitarbeiterVorschussDetail.xml";
        public const string GLBenutzerKonfiguartionsXmlLOVersicherungDetailDetailBVG = "LOVersicherungDetailDetailBVG.xml";
        public const string GLBenutzerKonfiguartionsXmlLOVersicherungDetailDetailUVG = "LOVersicherungDetailDetailUVG.xml";
        public const string GLBenutzerKonfiguartionsXmlLOVersicherungDetailDetailUVGZKTG = "LOVersicherungDetailDetailUVGZKTG.xml";

        /// <summary>Interface folder Fibu/Lohn: INI file and the two sub folders.</summary>
        public const string GLFibuSchnittstelleINIFileName = "GalneLorSchnittstelle.ini";
        public const string GLFibuSchnittstelleUnterVerzeichnisFibuToLohn = "FibuToLohn";
        public const string GLFibuSchnittstelleUnterVerzeichnisLohnToFibu = "LohnToFibu";

        /// <summary>Remote support programs shipped beside the program.</summary>
        public static string GLSoftwareFernwartungPfadName = GLApplikationsPfad + "\\Fernwartung";
        public static string GLSoftwareFernwartungFilePfadAndNameSystem = GLSoftwareFernwartungPfadName + "\\GalneLorFernwartung.exe";
        public static string GLSoftwareFernwartungFenteniaFilePfadAndNameSystem = GLSoftwareFernwartungPfadName + "\\FenteniaFernwartung.exe";

        #endregion

        #region Logging, culture, version

        /// <summary>0 Off, 1 Error, 2 Warning, 3 Info, 4 Verbose (configuration node logfile/traceLevel).</summary>
        public static int GLLogFileTraceLevel = 3;
        public static CultureInfo GLDefaultCuture = new CultureInfo("de-CH");
        public static string GLCenterProdukteVersion = typeof(AALGlobal).Assembly.GetName().Version?.ToString() ?? string.Empty;

        #endregion

        #region Database system and connection strings

        /// <summary>
        /// Number of the database system as read from the configuration (datenbankSystem):
        /// 2 SQL Server, 3 MySQL/MariaDB, 5 SQLite (see GLEnumDatenbankSystem).
        /// </summary>
        public static string GLDatenbankSystem = string.Empty;

        /// <summary>The configured database system (GLDatenbankSystem) as enum value.</summary>
        public static GLEnumDatenbankSystem GLDatenbankSystemEnum
        {
            get
            {
                return short.TryParse(GLDatenbankSystem, out short value) ? (GLEnumDatenbankSystem)value : GLEnumDatenbankSystem.NichtDefiniert;
            }
        }

        public static string GLDatenbankVerzeichnis = string.Empty;
        public static string GLDatenbankServer = string.Empty;
        public static string GLDatenbankServerPort = string.Empty;
        public static string GLDatenbankBenutzer = string.Empty;
        public static string GLDatenbankKennwort = string.Empty;

        public static string GLDatenbankSystemConnectionString = string.Empty;
        public static string GLDatenbankApplikationConnectionString = string.Empty;
        public static string GLDatenbankMandantConnectionString = string.Empty;

        /// <summary>Access control chosen in the first-run wizard (AALEnumZugriffskontrollArt) and its password.</summary>
        public static int GLApplZugriffskontrollArt = 0;
        public static string GLApplZugriffskontrollKennwort = string.Empty;

        #endregion

        #region User, configuration, client, period

        public static AAPMOBenutzer GLAngemeldeterBenutzer = null;
        public static AAPMOApplKonfiguration GLAppKonfigurationDB = new AAPMOApplKonfiguration();
        public static AALStrukBenutzerKonfigurationen GLBenutzerKonfigurationen = new AALStrukBenutzerKonfigurationen();
        public static AALStrukBenutzerMandantKonfigurationen GLBenutzerMandantKonfigurationen = new AALStrukBenutzerMandantKonfigurationen();

        public static int GLAktuelleMandantenID = 0;
        public static AMAMOLOMandantLohn GLMandantLohn = null;
        public static int GLLOKalenderJahr = DateTime.Today.Year;
        public static int GLFIPeriodeID = 0;

        /// <summary>Set when data of the open screen was changed and not saved yet.</summary>
        public static bool GLDatenGeaendert = false;

        /// <summary>Opacity of the main window in percent (0..OPCITY_MAX_PERCENT) and zoom factor (1.0 = 100%).</summary>
        public const int OPCITY_MAX_PERCENT = 100;
        public static int GLAktuellerOpacityValue = OPCITY_MAX_PERCENT;
        public static double GLAktuellerZoomValue = 1.0d;

        #endregion

        #region Cached code lists of the system database

        public static ObservableCollection<ASYMOPlz> GLListPlz = new ObservableCollection<ASYMOPlz>();
        /// <summary>Countries including the codes 11 and 22.</summary>
        public static ObservableCollection<ASYMOStaaten> GLListStaaten = new ObservableCollection<ASYMOStaaten>();
        /// <summary>Countries without the codes 11 and 22.</summary>
        public static ObservableCollection<ASYMOStaaten> GLListLand = new ObservableCollection<ASYMOStaaten>();
        public static ObservableCollection<ASYMOKantone> GLListKantoneMitEX = new ObservableCollection<ASYMOKantone>();
        public static ObservableCollection<ASYMOKantone> GLListKantoneOhneEX = new ObservableCollection<ASYMOKantone>();
        public static List<ASYMOStrukGemeinde> GLListGemeinden = new List<ASYMOStrukGemeinde>();
        public static List<ASYMOWaehrung> GLListWaehrung = new List<ASYMOWaehrung>();

        #endregion

        #region Licence

        /// <summary>Licensing is in force.</summary>
        public static bool GLLizenzierungAktiv = true;
        public static AALStrukAktuellerMaschinenFingerprint GLAOMaschinenFingerprint = new AALStrukAktuellerMaschinenFingerprint();
        public static bool GLLizenzierungKeineLizenzModulLohnGemeldet = false;
        public static bool GLLizenzierungMaxOfflineOderBisDatumGemeldet = false;
        /// <summary>The machine's licence file as last read or written (AOULizenzierungXML); null when there is none.</summary>
        public static Lizenzierung.V01.AgroLizenzierung GLAOLizenzierungXML = null;
        /// <summary>Starts without reaching the licence server that are allowed, and from how many left the user is warned.</summary>
        public const int GLLizenzierungMaxAnzahlOfflineVersuche = 10;
        public const int GLLizenzierungAnzahlOfflineVersucheKritisch = 3;
        /// <summary>Days the program may run offline from the first offline start.</summary>
        public const int GLLizenzierungAnzahlMaxTageStartOffline = 30;

        #endregion

        #region ELM (electronic salary declaration)

        /// <summary>ELM version in use: 40 (ELM 4.0) or 50 (ELM 5.0).</summary>
        public static int GLELMVersion = 50;
        public static AALELMKonfiguration GLELMKonfiguration_Version_4_0 = new AALELMKonfiguration();
        public static AALELMKonfiguration GLELMKonfiguration_Version_5_0 = new AALELMKonfiguration();

        /// <summary>The last request (signed; signed only; encrypted) and response of the transmitter.</summary>
        public static string GLRequest = string.Empty;
        public static string GLRequestXMLNurSign = string.Empty;
        public static string GLRequestXMLVerschluesselt = string.Empty;
        public static string GLResponse = string.Empty;

        #endregion
    }

    /// <summary>
    /// Endpoints and certificate files of one ELM version. Every endpoint points at the distributor
    /// on this machine (LokalerDistributor; no configuration sets them), each target system at its
    /// own path, so that the own-URL targets (30, 40) can tell them apart.
    /// The production certificates serve the targets 10, 20 and 30, the test certificates the
    /// target 40 (AOUTools.GetTransmitterKonfiguration); the files lie in the program's ELM folder, the client
    /// certificates' passwords are read from the application configuration (AOUKonfigurationsDateien).
    /// </summary>
    public class AALELMKonfiguration
    {
        public const string LokalerDistributor = "http://127.0.0.1:8089/elm/";
        public static readonly string ZertifikatPfad = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GalneLor", "ELM");

        public string Prod_EndpointUrl { get; set; } = LokalerDistributor + "prod/";
        public string Showcase_EndpointUrl { get; set; } = LokalerDistributor + "showcase/";
        public string RefApps2_EndpointURL { get; set; } = LokalerDistributor + "refapps/";
        public string Qulitytool_EndpointURL { get; set; } = LokalerDistributor + "qualitytool/";
        public string MonitoringID { get; set; } = string.Empty;
        public string Prod_ClientCertificateFile { get; set; } = Path.Combine(ZertifikatPfad, "Prod", "ClientCertificate.p12");
        public string Prod_ClientCertificateFilePwd { get; set; } = string.Empty;
        public string Prod_ServiceCertificateFile { get; set; } = Path.Combine(ZertifikatPfad, "Prod", "ServiceCertificate.cer");
        public string TEST_ClientCertificateFile { get; set; } = Path.Combine(ZertifikatPfad, "Test", "ClientCertificate.p12");
        public string TEST_ClientCertificateFilePwd { get; set; } = string.Empty;
        public string TEST_ServiceCertificateFile { get; set; } = Path.Combine(ZertifikatPfad, "Test", "ServiceCertificate.cer");
    }
}

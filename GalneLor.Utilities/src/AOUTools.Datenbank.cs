using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using DevExpress.Xpf.WindowsUI;
using Microsoft.Data.Sqlite;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;

namespace GalneLor.Utilities
{
    /// <summary>
    /// AOUTools: connection strings and look-ups in the system, application and client databases.
    /// </summary>
    public static partial class AOUTools
    {
        #region Connection strings

        /// <summary>Name of the system database (lives in the QuadeRio folder for file databases).</summary>
        public const string DatenbankNameSystem = "GalneLorSystem";

        /// <summary>Name of the application database (lives in the KmuDaten folder for file databases).</summary>
        public const string DatenbankNameApplikation = "GalneLorApplikation";

        /// <summary>Name of a client's database, e.g. GalneLorMandant0001.</summary>
        public static string GetMandantDatenbankName(int pMandantID)
        {
            return "GalneLorMandant" + pMandantID.ToString("0000");
        }

        /// <summary>The folder of a client's files below KmuDaten, with a leading separator.</summary>
        public static string GetMandantVerzeichnisName(int pMandantID)
        {
            return Path.DirectorySeparatorChar + "M" + pMandantID.ToString("0000");
        }

        /// <summary>
        /// Connection string for a database of the configured system (AALGlobal.GLDatenbankSystem):
        /// SQLite files below the database folder (system DB in QuadeRio, application DB in
        /// KmuDaten, a client's DB in KmuDaten/Mnnnn), else the configured server.
        /// </summary>
        public static string GetConnectionString(string pDatenbankName, int pMandantID = 0)
        {
            switch (AALGlobal.GLDatenbankSystemEnum)
            {
                case AALGlobal.GLEnumDatenbankSystem.SLTE:
                    string folder = pDatenbankName == DatenbankNameSystem
                        ? Path.Combine(AALGlobal.GLDatenbankVerzeichnis, "QuadeRio")
                        : Path.Combine(AALGlobal.GLDatenbankVerzeichnis, "KmuDaten");
                    if (pMandantID > 0)
                    {
                        folder += GetMandantVerzeichnisName(pMandantID);
                    }

                    return new SqliteConnectionStringBuilder
                    {
                        DataSource = Path.Combine(folder, pDatenbankName + ".sqlite"),
                        Mode = SqliteOpenMode.ReadWriteCreate,
                        ForeignKeys = true
                    }.ToString();

                case AALGlobal.GLEnumDatenbankSystem.MSSD:
                case AALGlobal.GLEnumDatenbankSystem.LOCAL:
                    return "Data Source=" + AALGlobal.GLDatenbankServer + ";Initial Catalog=" + pDatenbankName + ";User ID=" + AALGlobal.GLDatenbankBenutzer
                        + ";Password=" + AALGlobal.GLDatenbankKennwort + ";Integrated Security=False;MultipleActiveResultSets=True;TrustServerCertificate=True;";

                case AALGlobal.GLEnumDatenbankSystem.MYSQ:
                    return "Server=" + AALGlobal.GLDatenbankServer + ";Port=" + AALGlobal.GLDatenbankServerPort + ";Database=" + pDatenbankName
                        + ";User=" + AALGlobal.GLDatenbankBenutzer + ";password=" + AALGlobal.GLDatenbankKennwort + ";";

                default:
                    return string.Empty;
            }
        }

        #endregion

        #region System lists

        /// <summary>
        /// Fills the program-wide lists (countries, cantons, postcodes, municipalities, currencies)
        /// from the system database.
        /// </summary>
        public static void GlobaleSystemListenLesen()
        {
            try
            {
                using AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
                AOSystemContextCore.CheckDbConnectionOpen(contextSystem);

                string sprache = AALGlobal.GLBenutzerKonfigurationen.Sprache;

                AALGlobal.GLListStaaten = ASYDBStaaten.SelectAll(contextSystem, sprache, true);
                AALGlobal.GLListLand = ASYDBStaaten.SelectAll(contextSystem, sprache, false);
                AALGlobal.GLListKantoneMitEX = ASYDBKantone.SelectAll(contextSystem, sprache, true);
                AALGlobal.GLListKantoneOhneEX = ASYDBKantone.SelectAll(contextSystem, sprache, false);
                AALGlobal.GLListGemeinden = new List<ASYMOStrukGemeinde>(ASYDBUmwandlungPlzGemeinde.SelectAlleGemeinden(contextSystem));
                // The postcodes with their display text, municipality and canton (from the lists above): the address
                // dialogs show the display text and take the municipality number of the chosen postcode.
                AALGlobal.GLListPlz = ASYDBPlz.SelectAllInclude(contextSystem);
                AALGlobal.GLListWaehrung = new List<ASYMOWaehrung>(ASYDBWaehrung.SelectAll(contextSystem, sprache));
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>The name of a country by its code (from the country list), else the code.</summary>
        public static string GetLandBezeichung(string pLandCD)
        {
            if (string.IsNullOrEmpty(pLandCD))
            {
                return string.Empty;
            }

            ASYMOStaaten staat = AALGlobal.GLListStaaten?.FirstOrDefault(f => f.ASYSTStaatCode == pLandCD)
                                 ?? AALGlobal.GLListLand?.FirstOrDefault(f => f.ASYSTStaatCode == pLandCD);
            if (staat == null)
            {
                using AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
                staat = ASYDBStaaten.SelectOneFromListOrDB(contextSystem, new ASYMOStaaten { ASYSTStaatCode = pLandCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
            }

            return staat?.ASYSTBezeichnung ?? pLandCD;
        }

        /// <summary>A logo of the system database as image; a height above 0 scales it down.</summary>
        public static BitmapImage GetLogo(AOSystemContextCore pContextSystem, int pLogoNr, int pHoehe)
        {
            BitmapImage result = null;
            AOSystemContextCore contextSystem = pContextSystem ?? new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);

            try
            {
                ASYMOLogo logo = ASYDBLogo.SelectOne(contextSystem, new ASYMOLogo { ASYLOLogoNr = pLogoNr });
                if (logo?.ASYLOBild != null && logo.ASYLOBild.Length > 0)
                {
                    result = new BitmapImage();
                    result.BeginInit();
                    result.CacheOption = BitmapCacheOption.OnLoad;
                    if (pHoehe > 0)
                    {
                        result.DecodePixelHeight = pHoehe;
                    }

                    result.StreamSource = new MemoryStream(logo.ASYLOBild);
                    result.EndInit();
                    result.Freeze();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                if (pContextSystem == null)
                {
                    contextSystem.Dispose();
                }
            }

            return result;
        }

        /// <summary>Logo and memo numbers of the partner in force today (KMU full version).</summary>
        public static AALStrukPartnerAngaben AOCEGetLogoAnsprechpartner()
        {
            AALStrukPartnerAngaben result = new AALStrukPartnerAngaben();

            try
            {
                using AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
                ASYMOPartner partner = ASYDBPartner.SelectAllForXML(contextSystem)
                    .Where(w => w.ASYTRGueltigAbDatum <= DateTime.Today)
                    .OrderByDescending(o => o.ASYTRGueltigAbDatum)
                    .FirstOrDefault();

                if (partner != null)
                {
                    result.PartnerLogoNr = partner.ASYTRLogoNrVollVersKMU;
                    result.PartnerDetailNr = partner.ASYTRAnzeigeMemoNrVVKMU;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return result;
        }

        /// <summary>Memo text, e-mail and homepage of the partner memo.</summary>
        public static string[] AOCEGetMemoAnsprechpartner(int pMemoNr)
        {
            string[] result = { string.Empty, string.Empty, string.Empty };

            try
            {
                using AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
                ASYMOPartnerDetail memo = ASYDBPartnerDetail.SelectOne(contextSystem, new ASYMOPartnerDetail { ASYMEMemoNr = pMemoNr });
                if (memo?.ASYMEDaten != null)
                {
                    string text = Encoding.UTF8.GetString(memo.ASYMEDaten);
                    string[] words = text.Split(new[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    result[0] = text;
                    result[1] = words.FirstOrDefault(w => w.Contains('@')) ?? string.Empty;
                    result[2] = words.FirstOrDefault(w => w.StartsWith("www.", StringComparison.OrdinalIgnoreCase) || w.StartsWith("http", StringComparison.OrdinalIgnoreCase)) ?? string.Empty;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return result;
        }

        #endregion

        #region Client database

        /// <summary>Title texts for the payroll screens: the current calendar year.</summary>
        public static AALStrukKalenderjahr SetKalenderjahrText()
        {
            AALStrukKalenderjahr result = new AALStrukKalenderjahr();

            if (AALGlobal.GLLOKalenderJahr > 0)
            {
                result.KalenderjahrVorhanden = true;
                result.KalenderjahrText = AOResource.TXT_Kalenderjahr + " " + AALGlobal.GLLOKalenderJahr.ToString();
            }
            else
            {
                result.KalenderjahrVorhanden = false;
                result.KalenderjahrText = AOResource.TXT_KeinAktuelles_Kalenderjahr;
            }

            return result;
        }

        /// <summary>Title texts for the ledger screens: the current ledger period.</summary>
        public static AALStrukFIPeriode SetFibuPeriodenText()
        {
            AALStrukFIPeriode result = new AALStrukFIPeriode { PeriodeVorhanden = false, PeriodeText = AOResource.TXT_KeineAktuelle_FibuPeriode };

            try
            {
                if (AALGlobal.GLFIPeriodeID > 0)
                {
                    using AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                    AMAMOFIPeriode periode = AMADBFIPeriode.SelectOne(context, new AMAMOFIPeriode { AMAPEPeriodeID = AALGlobal.GLFIPeriodeID });
                    if (periode != null)
                    {
                        result.PeriodeVorhanden = true;
                        result.PeriodeText = periode.AMAPEBezeichnung;
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return result;
        }

        /// <summary>
        /// The accounts a wage type may book on: the client's ledger (link 1, accounts of the period
        /// holding the key date), the third-party chart (link 3, of the key date's year) or none.
        /// </summary>
        public static List<AALStrukFibuKonto> GetListFibuKonten(AOMandantLohnContextCore pContextMandantLohn, int pVerknuepfung, DateTime pFibuStichDatum)
        {
            List<AALStrukFibuKonto> result = new List<AALStrukFibuKonto>();

            if (pContextMandantLohn == null)
            {
                return result;
            }

            if (pVerknuepfung == (int)AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.VerknuepfungMitGalneLorFinanz)
            {
                AMAMOFIPeriode periode = AMADBFIPeriode.SelectAll(pContextMandantLohn)
                    .FirstOrDefault(f => f.AMAPEDatumVon <= pFibuStichDatum && f.AMAPEDatumBis >= pFibuStichDatum);
                if (periode != null)
                {
                    result.AddRange(AMADBFIKontoplan.SelectAll(pContextMandantLohn, periode.AMAPEPeriodeID)
                        .Select(s => new AALStrukFibuKonto { KontoNr = s.AMAKPKontoNr, Bezeichnung = s.AMAKPBezeichnung }));
                }
            }
            else if (pVerknuepfung == (int)AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.VerknuepfungDritte)
            {
                result.AddRange(AMADBLOKontenplanDritte.SelectAll(pContextMandantLohn, pFibuStichDatum.Year)
                    .Select(s => new AALStrukFibuKonto { KontoNr = s.AMAKPDKontoNr, Bezeichnung = s.AMAKPDBezeichnung }));
            }

            return result.OrderBy(o => o.KontoNr).ToList();
        }

        /// <summary>The account of the given number among the valid accounts, or null.</summary>
        public static AALStrukFibuKonto GetOneFibuKonten(AOMandantLohnContextCore pContextMandantLohn, int pVerknuepfung, DateTime pFibuStichDatum,
                                                         AALStrukFibuKonto pKonto, List<AALStrukFibuKonto> pListKontoplan)
        {
            if (pKonto == null || string.IsNullOrEmpty(pKonto.KontoNr))
            {
                return null;
            }

            List<AALStrukFibuKonto> konten = pListKontoplan ?? GetListFibuKonten(pContextMandantLohn, pVerknuepfung, pFibuStichDatum);
            return konten.Find(f => f.KontoNr == pKonto.KontoNr);
        }

        /// <summary>The exchange rate of a currency in the client's rate table (1 for CHF, 0 if none).</summary>
        public static decimal GetUmrechnungsKurs(AOMandantLohnContextCore pContextMandantLohn, string pWrgISOCode)
        {
            if (string.IsNullOrEmpty(pWrgISOCode) || pWrgISOCode == "CHF")
            {
                return 1m;
            }

            AMAMOLOUmrechnungsKurs kurs = AMADBLOUmrechnungsKurs.SelectOne(pContextMandantLohn, new AMAMOLOUmrechnungsKurs { AMAUKISOCode = pWrgISOCode });
            return kurs?.AMAUKKurs ?? 0m;
        }

        /// <summary>The employee's latest employment (latest entry date).</summary>
        public static AMAMOLOMitarbeiterEinAustritt GetMitarbeiterAktuellerEintritt(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            return AMADBLOMitarbeiterEinAustritt.SelectOneNeusteBeschaeftigungsDauer(pContextMandantLohn, pMitarbeiter);
        }

        /// <summary>The payee's address, one part a line (the employee's own when so marked).</summary>
        public static string GetKompletteAdresseMitarbeiterAuszahlungBeguenstigter(AMAMOLOMitarbeiterAuszahlung pAuszahlung)
        {
            if (pAuszahlung == null)
            {
                return string.Empty;
            }

            List<string> zeilen = new List<string>();
            if (pAuszahlung.AMAMAAdresseVonMitarbeiter && pAuszahlung.Mitarbeiter != null)
            {
                AMAMOLOMitarbeiter m = pAuszahlung.Mitarbeiter;
                zeilen.Add((m.AMAMIVorname + " " + m.AMAMIName).Trim());
                zeilen.Add(m.AMAMIZusatz);
                zeilen.Add(m.AMAMIStrasse);
                zeilen.Add(ConcatPostfach(m.AMAMIPostfach));
                zeilen.Add((m.AMAMIPlz + " " + m.AMAMIOrt).Trim());
            }
            else
            {
                zeilen.Add(pAuszahlung.AMAMABeguenstigteName);
                zeilen.Add(pAuszahlung.AMAMABeguenstigteZusatz);
                zeilen.Add(pAuszahlung.AMAMABeguenstigteStrasse);
                zeilen.Add((pAuszahlung.AMAMABeguenstigtePlz + " " + pAuszahlung.AMAMABeguenstigteOrt).Trim());
            }

            return string.Join(Environment.NewLine, zeilen.Where(w => !string.IsNullOrWhiteSpace(w)));
        }

        #endregion

        #region Insurance defaults (statutory values of the year)

        /// <summary>AHV/IV/EO and ALV rates and limits in force in the year.</summary>
        public static AMAMOLOVersicherung GetAHVALVVorgabetWerte(int pJahr)
        {
            return new AMAMOLOVersicherung
            {
                AMAKJJahr = pJahr,
                AMAVEAHVMannAlterAb = 17,
                AMAVEAHVMannAlterBis = 65,
                AMAVEAHVFrauAlterAb = 17,
                AMAVEAHVFrauAlterBis = pJahr >= 2025 ? 65 : 64,
                AMAVEAHVBeitragAN = pJahr >= 2021 ? 5.3 : 5.275,
                AMAVEAHVBeitragAG = pJahr >= 2021 ? 5.3 : 5.275,
                AMAVEAHVFreiBetragProJahr = 16800m,
                AMAVEALVBeitragAN = 1.1,
                AMAVEALVBeitragAG = 1.1,
                AMAVEALVHoechstLohnVonProJahr = 0m,
                AMAVEALVHoechstLohnBisProJahr = 148200m,
                AMAVEALVZBeitragAktiv = pJahr < 2023,
                AMAVEALVZObergrenzeAktiv = false,
                AMAVEALVZBeitragAN = pJahr < 2023 ? 0.5 : 0,
                AMAVEALVZBeitragAG = pJahr < 2023 ? 0.5 : 0,
                AMAVEALVZHoechstLohnVonProJahr = 148200m,
                AMAVEALVZHoechstLohnBisProJahr = 0m,
            };
        }

        /// <summary>UVG maximum insured salary of the year.</summary>
        public static AMAMOLOVersicherung GetUVGVorgabetWerte(int pJahr)
        {
            return new AMAMOLOVersicherung
            {
                AMAKJJahr = pJahr,
                AMAVEUVGHoechstLohnVonProJahr = 0m,
                AMAVEUVGHoechstLohnBisProJahr = 148200m,
            };
        }

        #endregion

        #region ELM transmitter

        /// <summary>
        /// The client's transmitter settings (target system, URL, monitoring ID) with the certificates of
        /// the configuration: the test certificates for the target 40, else the production ones. A client
        /// without a configuration row has the default target, production (the row is written when the
        /// configuration screen sets a target). Null when the client database can't be read.
        /// </summary>
        public static AOTransStrukELMEinstellungen GetTransmitterKonfiguration()
        {
            try
            {
                using AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                AOMandantLohnContextCore.CheckDbConnectionOpen(context);

                AMAMOLOTransmitterKonfiguration konfiguration = AMADBLOTransmitterKonfiguration.SelectOne(context, new AMAMOLOTransmitterKonfiguration { AMATKVersionID = (int)AALGlobal.IOP.VersionID1 })
                    ?? new AMAMOLOTransmitterKonfiguration { AMATDZielsystem = AALGlobal.AALELMKonfigurationZielSystem.ID10.DefaultInt };

                AALELMKonfiguration elm = AALGlobal.GLELMKonfiguration_Version_4_0;
                bool test = konfiguration.AMATDZielsystem == AALGlobal.AALELMKonfigurationZielSystem.ID40.DefaultInt;
                AOTransStrukELMEinstellungen result = new AOTransStrukELMEinstellungen
                {
                    Zielsystem = konfiguration.AMATDZielsystem,
                    MonitoringID = string.IsNullOrEmpty(konfiguration.AMATKMonitoringID) ? null : konfiguration.AMATKMonitoringID,
                    ClientCertificationFile = test ? elm.TEST_ClientCertificateFile : elm.Prod_ClientCertificateFile,
                    ClientCertificationPW = test ? elm.TEST_ClientCertificateFilePwd : elm.Prod_ClientCertificateFilePwd,
                    ServiceCertificationFile = test ? elm.TEST_ServiceCertificateFile : elm.Prod_ServiceCertificateFile,
                };

                if (konfiguration.AMATDZielsystem == AALGlobal.AALELMKonfigurationZielSystem.ID10.DefaultInt)
                {
                    result.URLDistributor = elm.Prod_EndpointUrl;
                }
                else if (konfiguration.AMATDZielsystem == AALGlobal.AALELMKonfigurationZielSystem.ID20.DefaultInt)
                {
                    result.URLDistributor = elm.Showcase_EndpointUrl;
                }
                else
                {
                    result.URLDistributor = konfiguration.AMATKEndpointUrl;
                }

                result.ClientCertification = ELMZertifikat(result.ClientCertificationFile, result.ClientCertificationPW ?? string.Empty);
                result.ServiceCertification = ELMZertifikat(result.ServiceCertificationFile, null);

                return result;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                return null;
            }
        }

        /// <summary>
        /// An ELM certificate file (with its password: the client's key pair; without: the service's public
        /// certificate), null when it is not there. It is installed in the certificate store the application
        /// settings name (AAPAKELMInstallZertifikate: 1 current user, 2 local machine; else none) when it is not
        /// there yet; a store that can't be written is logged.
        /// </summary>
        private static X509Certificate2 ELMZertifikat(string pDatei, string pKennwort)
        {
            if (!File.Exists(pDatei))
            {
                return null;
            }

            int ort = AALGlobal.GLAppKonfigurationDB?.AAPAKELMInstallZertifikate ?? 0;
            X509KeyStorageFlags schluessel = X509KeyStorageFlags.Exportable
                | (ort == 1 ? X509KeyStorageFlags.PersistKeySet : ort == 2 ? X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.MachineKeySet : 0);
            X509Certificate2 zertifikat = pKennwort != null
                ? X509CertificateLoader.LoadPkcs12FromFile(pDatei, pKennwort, schluessel)
                : X509CertificateLoader.LoadCertificateFromFile(pDatei);
            if (ort == 1 || ort == 2)
            {
                try
                {
                    using X509Store store = new X509Store(StoreName.My, ort == 1 ? StoreLocation.CurrentUser : StoreLocation.LocalMachine);
                    store.Open(OpenFlags.ReadWrite);
                    if (store.Certificates.Find(X509FindType.FindByThumbprint, zertifikat.Thumbprint, false).Count == 0)
                    {
                        store.Add(zertifikat);
                        AALGlobalLog.Write(TraceLevel.Info, AOResource.MSG_Box_Brirelio_Zertifikate_Erfolgreich_Installiert_Text + ": " + zertifikat.Subject);
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Warning, ex.GetBaseException().Message);
                }
            }

            return zertifikat;
        }

        /// <summary>
        /// True (and a message to the user) when the client or service certificate for the
        /// transmitter is missing; false when both are there.
        /// </summary>
        public static bool CheckELMZertifikate()
        {
            AOTransStrukELMEinstellungen einstellungen = GetTransmitterKonfiguration();
            if (einstellungen?.ClientCertification != null && einstellungen.ServiceCertification != null)
            {
                return false;
            }

            AALGlobalLog.Write(TraceLevel.Warning, AOResource.MSG_Box_BrirelioZertifikate_Fehler);
            if (Application.Current?.MainWindow != null)
            {
                WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_BrirelioZertifikate_Fehler, AOResource.MSG_Box_BrirelioZertifikate_Fehler_Titel, MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            return true;
        }

        #endregion
    }
}

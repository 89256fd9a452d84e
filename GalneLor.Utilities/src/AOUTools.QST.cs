using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace GalneLor.Utilities
{
    /// <summary>
    /// AOUTools: withholding tax (QST) tariffs and church tax.
    /// </summary>
    public static partial class AOUTools
    {
        #region Tariff file of the federal tax administration

        /// <summary>
        /// Unpacks a downloaded tariff archive (tarNN.zip) into the folder; Message is set when it
        /// fails.
        /// </summary>
        public static AALStrukTestListQSTTarife ExtractZipToDirectory(string pZipDatei, string pVerzeichnis)
        {
            AALStrukTestListQSTTarife result = new AALStrukTestListQSTTarife();

            try
            {
                if (!File.Exists(pZipDatei))
                {
                    result.Message = AOResource.TXT_QST_Einlesen_Tarife_Datei_nicht_gefunden;
                    return result;
                }

                Directory.CreateDirectory(pVerzeichnis);
                ZipFile.ExtractToDirectory(pZipDatei, pVerzeichnis, true);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                result.Message = ex.GetBaseException().Message;
            }

            return result;
        }

        /// <summary>
        /// Reads a canton's tariff file (fixed-width records: 00 header with the canton, 06 one
        /// tariff step each, 99 closing record with the number of steps) into ReturnList, the rows
        /// for the application database of the calendar year. The client must hold the canton in its QST settings of
        /// the year, and the canton's tariffs of the year must not be there yet (they are deleted
        /// on their own screen). Message tells why nothing was read.
        /// </summary>
        /// <remarks>
        /// Record 06 (positions from 1): 1-2 "06", 3-4 kind of transaction, 5-6 canton, 7-16 tariff
        /// code (group, children, church tax), 17-24 valid from (yyyyMMdd), 25-33 taxable income
        /// from (Rappen), 34-42 tariff step (Rappen), 43 sex code, 44-45 number of children, 46-54
        /// minimum tax (Rappen), 55-59 tax rate (hundredths of a percent), 60-62 status code.
        /// </remarks>
        public static AALStrukTestListQSTTarife QuellensteuerTarifeEinlesen(AOMandantLohnContextCore pContextMandantLohn, string pDateiname, int pKalenderjahr)
        {
            AALStrukTestListQSTTarife result = new AALStrukTestListQSTTarife();

            try
            {
                if (string.IsNullOrEmpty(pDateiname) || !File.Exists(pDateiname))
                {
                    result.Message = AOResource.TXT_QST_Einlesen_Tarife_Datei_nicht_gefunden;
                    return result;
                }

                string[] zeilen = File.ReadAllLines(pDateiname, Encoding.Latin1);
                if (zeilen.Length == 0 || !zeilen[0].StartsWith("00") || zeilen[0].Length < 4)
                {
                    result.Message = AOResource.TXT_QST_Einlesen_Tarife_Abbruch_falsche_Datei;
                    return result;
                }

                string kanton = zeilen[0].Substring(2, 2).ToUpperInvariant();
                List<AAPMOQuellensteuerTarife> tarife = new List<AAPMOQuellensteuerTarife>();
                int? anzahlGemeldet = null;

                foreach (string zeile in zeilen.Skip(1))
                {
                    if (zeile.StartsWith("06"))
                    {
                        if (zeile.Length < 62 || zeile.Substring(4, 2).ToUpperInvariant() != kanton)
                        {
                            result.Message = AOResource.TXT_QST_Einlesen_Tarife_Abbruch_falsche_Datei;
                            return result;
                        }

                        AAPMOQuellensteuerTarife tarif = LeseTarifZeile(zeile, kanton, pKalenderjahr, tarife.Count + 1);
                        if (tarif.AAPQTGueltigAb?.Year != pKalenderjahr)
                        {
                            result.Message = AOResource.TXT_QST_Einlesen_Tarife_Abbruch_falsche_Datei;
                            return result;
                        }

                        tarife.Add(tarif);
                    }
                    else if (zeile.StartsWith("99") && zeile.Length >= 10)
                    {
                        anzahlGemeldet = int.Parse(zeile.Substring(2, 8), CultureInfo.InvariantCulture);
                    }
                }

                if (anzahlGemeldet == null || anzahlGemeldet != tarife.Count)
                {
                    result.Message = AOResource.TXT_QST_Einlesen_Tarife_Anzahl_stimmt_nicht;
                    return result;
                }

                if (AMADBLOMandantQST.Count(pContextMandantLohn, pKalenderjahr, kanton) == 0)
                {
                    result.Message = AOResource.TXT_QST_Einlesen_QST_ID_Nicht_Vorhanden;
                    return result;
                }

                if (AAPDBQuellensteuerTarife.CheckExist(pKalenderjahr, kanton))
                {
                    result.Message = AOResource.TXT_QST_Einlesen_Tarife_Kanton_bereits_vorhanden;
                    return result;
                }

                // The read-in dialog writes the rows (AAPDBQuellensteuerTarife.DoBulkCopy) once the file is accepted.
                result.ReturnList = tarife;
                result.Kanton = kanton;
                result.AnzahlRecords = tarife.Count;
                result.Count = tarife.Count;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                result.Message = AOResource.TXT_QST_Einlesen_Tarife_Abbruch_falsche_Datei;
            }

            return result;
        }

        private static AAPMOQuellensteuerTarife LeseTarifZeile(string pZeile, string pKanton, int pKalenderjahr, int pID)
        {
            string code = pZeile.Substring(6, 10).Trim();
            decimal einkommenAb = decimal.Parse(pZeile.Substring(24, 9), CultureInfo.InvariantCulture) / 100m;
            decimal schritt = decimal.Parse(pZeile.Substring(33, 9), CultureInfo.InvariantCulture) / 100m;

            return new AAPMOQuellensteuerTarife
            {
                AAPKJJahr = pKalenderjahr,
                AAPQTKantonCD = pKanton,
                AAPQTID = pID,
                AAPQTCode = code,
                AAPQTTarifgruppe = code.Length > 0 ? code.Substring(0, 1) : string.Empty,
                AAPQTKinderabzug = code.Length > 1 ? code.Substring(1, 1) : string.Empty,
                AAPQTKirchensteuer = code.Length > 2 ? code.Substring(2, 1) : string.Empty,
                AAPQTGueltigAb = DateTime.ParseExact(pZeile.Substring(16, 8), "yyyyMMdd", CultureInfo.InvariantCulture),
                AAPQTSteuerbaresEinkommenAb = einkommenAb,
                AAPQTTarifSchritt = schritt,
                AAPQTSteuerbaresEinkommenBis = einkommenAb + schritt,
                AAPQTCodeGeschlecht = pZeile.Substring(42, 1).Trim(),
                AAPQTAnzahlKinder = int.Parse(pZeile.Substring(43, 2), CultureInfo.InvariantCulture),
                AAPQTSteuerBetrag = decimal.Parse(pZeile.Substring(45, 9), CultureInfo.InvariantCulture) / 100m,
                AAPQTSteuerProzent = double.Parse(pZeile.Substring(54, 5), CultureInfo.InvariantCulture) / 100d,
                AAPQTCodeStatus = pZeile.Substring(59, 3).Trim(),
            };
        }

        #endregion

        #region Church tax

        // Cantons whose tariffs carry no church tax (codes with N only).
        private static readonly string[] KantoneOhneKirchensteuer = { "GE", "NE", "TI", "VD", "VS" };

        // Cantons with a recognised Christ Catholic church that levies tax.
        private static readonly string[] KantoneChristKatholisch = { "AG", "BE", "BL", "BS", "LU", "SG", "SH", "SO", "ZH" };

        // Cantons where the Jewish communities levy tax through the tariff.
        private static readonly string[] KantoneIsraelitisch = { "BE", "BS", "FR", "SG" };

        private static readonly string[] AlleKantone =
        {
            "AG", "AI", "AR", "BE", "BL", "BS", "FR", "GE", "GL", "GR", "JU", "LU", "NE",
            "NW", "OW", "SG", "SH", "SO", "SZ", "TG", "TI", "UR", "VD", "VS", "ZG", "ZH"
        };

        /// <summary>Which churches' tax the cantons' tariffs of the year include.</summary>
        public static List<MandantQSTKantonLandeskircheVorgabeWerte> GetListQSTLandeskircheVorgabeWerte(int pJahr)
        {
            List<MandantQSTKantonLandeskircheVorgabeWerte> result = new List<MandantQSTKantonLandeskircheVorgabeWerte>();

            foreach (string kanton in AlleKantone)
            {
                bool aktiv = !KantoneOhneKirchensteuer.Contains(kanton);
                result.Add(new MandantQSTKantonLandeskircheVorgabeWerte
                {
                    Lohnjahr = pJahr,
                    QSTKanton = kanton,
                    KirchensteuerAktiv = aktiv,
                    Evangelisch_refomierte_Kirche = aktiv,
                    Roemisch_katholische_Kirche = aktiv,
                    Christ_katholische_Kirche = aktiv && KantoneChristKatholisch.Contains(kanton),
                    Israelitische_Kultusgemeinde = aktiv && KantoneIsraelitisch.Contains(kanton),
                });
            }

            return result;
        }

        public static MandantQSTKantonLandeskircheVorgabeWerte GetQSTLandeskircheVorgabeWerte(int pJahr, string pKanton)
        {
            return GetListQSTLandeskircheVorgabeWerte(pJahr).FirstOrDefault(f => f.QSTKanton == pKanton);
        }

        /// <summary>
        /// The church-tax letter of the tariff code: "Y" when the employee's confession is one whose
        /// tax the canton collects (the client's QST settings of the year, else the defaults),
        /// otherwise "N".
        /// </summary>
        public static string SetQSTKonfession(int pJahr, string pKanton, int pKonfession)
        {
            MandantQSTKantonLandeskircheVorgabeWerte werte = GetQSTLandeskircheVorgabeWerte(pJahr, pKanton);
            if (werte == null || !werte.KirchensteuerAktiv)
            {
                return "N";
            }

            try
            {
                using AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                AMAMOLOMandantQST mandantQST = AMADBLOMandantQST.SelectAll(context, pJahr).FirstOrDefault(f => f.AMAMQQSTKantonCD == pKanton);
                if (mandantQST != null)
                {
                    werte.Evangelisch_refomierte_Kirche = mandantQST.AMAMQEvangReformierteKircheAktiv.GetValueOrDefault();
                    werte.Roemisch_katholische_Kirche = mandantQST.AMAMQRoemischKatholischeKircheAktiv.GetValueOrDefault();
                    werte.Christ_katholische_Kirche = mandantQST.AMAMQChristKatholischeKircheAktiv.GetValueOrDefault();
                    werte.Israelitische_Kultusgemeinde = mandantQST.AMAMQIsraelitischeKultusgemeindeAktiv.GetValueOrDefault();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Warning, ex.GetBaseException().ToString());
            }

            bool kirchensteuer = pKonfession switch
            {
                (int)AMAMOLOMitarbeiter.AMAMOEnumKonfession.EvangelsichReformiert => werte.Evangelisch_refomierte_Kirche,
                (int)AMAMOLOMitarbeiter.AMAMOEnumKonfession.RoemischKatholisch => werte.Roemisch_katholische_Kirche,
                (int)AMAMOLOMitarbeiter.AMAMOEnumKonfession.ChristKatholisch => werte.Christ_katholische_Kirche,
                (int)AMAMOLOMitarbeiter.AMAMOEnumKonfession.IsrealitischeKulturgemeinde => werte.Israelitische_Kultusgemeinde,
                _ => false,
            };

            return kirchensteuer ? "Y" : "N";
        }

        #endregion
    }
}

using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Helpers used by all parts: number and text formats, conversions and small look-ups. The
    /// database, system and withholding-tax helpers stand in the other AOUTools files.
    /// </summary>
    public static partial class AOUTools
    {
        #region Enums of the wage-type cell converters

        // The int values are compared with the stored wage-type columns (AMALALohnartTyp,
        // AMALABerechnungsTyp ...). Where a name matches a kind of the wage-type model it takes
        // that model value; kinds the model has no counterpart for get values above 1000 that no
        // stored wage type carries.

        public enum AOLOLohnartTyp
        {
            Normal = AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn,
            Zuschlaege = AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen,
            Ubernahme = 1001,
            Liquiditaet = 1002,
        }

        public enum AOLOBerechnungsTyp
        {
            FestePauschale = AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FixerBetrag,
            Felder = AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.MengeAnsatz,
            Prozent = AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Prozent,
            Automatisch = AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutomatischHilfslohnart,
            AutomatischeBerechnung = 1001,
            Liquiditaet = 1002,
        }

        public enum AOLOProzentLohnbasis
        {
            SummeGrundlohnaussenhalbvon3_5 = 1001,
            OeffnungenBasisLohnart = 1002,
        }

        public enum AOLOLohnartenReferenz
        {
            TarifLohn = 1001,
        }

        public enum AOLOIndividuelleBasis
        {
            NormaleLohnart = 1001,
            TarifBasis = 1002,
            TarifBasisMultiplikator = 1003,
        }

        public enum AOLOIndividuelleFunktion
        {
            FestProzent = AMAMOLOLohnart.AMAMOEnumBerechnungsIndividuellSubTyp.InProzent,
        }

        public enum AOLOAutomatischeBerechnung
        {
            IstGearbeitet = 1001,
            SollGearbeitet = 1002,
            BruttolohnIMMaengelbefreiteLohnartenBeitragsgrundlage = 1003,
            BruttolohnIMMaengelbefreiteLohnartenBeitragsgrundlageFE = 1004,
        }

        /// <summary>Advance kinds (AMAMVVorschussTyp); instalments are the repayments.</summary>
        public enum AOLOVorschussTyp
        {
            Vorschuss = AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss,
            Raten = AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung,
        }

        /// <summary>BVG contribution kind (AMAVDBVGBeitragsart).</summary>
        public enum AOLiderungProzentOderDezimalBVG
        {
            Prozent = AMAMOLOVersicherungDetailBVG.AMAMOEnumBeitragsart.InProzent,
            Dezimal = AMAMOLOVersicherungDetailBVG.AMAMOEnumBeitragsart.FixerBetrag,
        }

        /// <summary>BVG contribution kind of a wage type (AMALABVGBeitragsArt).</summary>
        public enum AOLOBVGBeitragsArt
        {
            Prozent = AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag,
            TarifAbhaengig = AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.BerechneterBeitrag,
        }

        #endregion

        #region Numbers

        /// <summary>
        /// The zero that the ELM writers send where a value must be present: parsed it is a decimal
        /// of scale 2, so it is written as 0.00.
        /// </summary>
        public static string GetNullString()
        {
            return "0.00";
        }

        /// <summary>Rounds to two decimals (away from zero) and keeps two decimals for the XML.</summary>
        public static decimal FormatDecimal2(decimal? pWert)
        {
            decimal value = Math.Round(pWert.GetValueOrDefault(), 2, MidpointRounding.AwayFromZero);
            return decimal.Parse(value.ToString("0.00", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        public static decimal FormatDecimal2(double? pWert)
        {
            return FormatDecimal2((decimal?)Convert.ToDecimal(pWert.GetValueOrDefault()));
        }

        public static decimal FormatDecimal2(int? pWert)
        {
            return FormatDecimal2((decimal?)pWert.GetValueOrDefault());
        }

        /// <summary>
        /// Rounds an amount by the rounding of the client's payroll settings: to 5 Rappen
        /// (AMAMOEnumRundung.Rappen05, also when nothing is set) or to 1 Rappen.
        /// </summary>
        public static decimal Rundung(decimal pBetrag)
        {
            if (AALGlobal.GLMandantLohn != null && AALGlobal.GLMandantLohn.AMAMLRundung == (int)AMAMOLOMandantLohn.AMAMOEnumRundung.Rappen01)
            {
                return Math.Round(pBetrag, 2, MidpointRounding.AwayFromZero);
            }

            return Math.Round(pBetrag * 20m, 0, MidpointRounding.AwayFromZero) / 20m;
        }

        public static decimal TruncateToDecimalPlace(decimal pWert, int pStellen)
        {
            decimal factor = (decimal)Math.Pow(10, pStellen);
            return Math.Truncate(pWert * factor) / factor;
        }

        public static double TruncateToDecimalPlace(double pWert, int pStellen)
        {
            double factor = Math.Pow(10, pStellen);
            return Math.Truncate(pWert * factor) / factor;
        }

        /// <summary>Monthly value of a yearly amount (twelfth), rounded by <see cref="Rundung"/> when asked.</summary>
        public static decimal? CalcMonatsBeitrag(decimal? pJahresBetrag, bool pRunden = false)
        {
            if (pJahresBetrag == null)
            {
                return null;
            }

            decimal value = pJahresBetrag.Value / 12m;
            return pRunden ? Rundung(value) : value;
        }

        /// <summary>Yearly value of a monthly amount.</summary>
        public static decimal? CalcJahresBeitrag(decimal? pMonatsBetrag)
        {
            return pMonatsBetrag == null ? null : pMonatsBetrag.Value * 12m;
        }

        /// <summary>
        /// Completes a foreign-currency amount: BerechnungsArt 0 derives the foreign amount from
        /// the CHF amount and the rate, any other value derives the CHF amount from the foreign one.
        /// </summary>
        public static AALStrukBetragFW CalcFremdwaehrung(AALStrukBetragFW pBetrag)
        {
            AALStrukBetragFW result = new AALStrukBetragFW(pBetrag);
            decimal kurs = result.Kurs.GetValueOrDefault();

            if (kurs == 0)
            {
                return result;
            }

            if (result.BerechnungsArt.GetValueOrDefault() == 0)
            {
                result.BetragFW = Math.Round(result.Betrag.GetValueOrDefault() / kurs, 2, MidpointRounding.AwayFromZero);
            }
            else
            {
                result.Betrag = Rundung(result.BetragFW.GetValueOrDefault() * kurs);
            }

            return result;
        }

        /// <summary>
        /// A unique key for a pair of ints (signed Szudzik pairing), so a tree node keeps its key
        /// across reloads.
        /// </summary>
        public static long PerfectlyHashThem(int a, int b)
        {
            ulong A = (ulong)(a >= 0 ? 2 * (long)a : -2 * (long)a - 1);
            ulong B = (ulong)(b >= 0 ? 2 * (long)b : -2 * (long)b - 1);
            long C = (long)((A >= B ? A * A + A + B : A + B * B) / 2);
            return (a < 0 && b < 0) || (a >= 0 && b >= 0) ? C : -C - 1;
        }

        #endregion

        #region Texts

        /// <summary>The text of an enum value's [Description], else its name.</summary>
        public static string EnumToDescription(Enum pValue)
        {
            if (pValue == null)
            {
                return string.Empty;
            }

            FieldInfo field = pValue.GetType().GetField(pValue.ToString());
            DescriptionAttribute attribute = field?.GetCustomAttribute<DescriptionAttribute>();
            return attribute != null ? attribute.Description : pValue.ToString();
        }

        /// <summary>"true"/"1"/"ja"/"yes" (any case) are true; everything else is false.</summary>
        public static bool ConvertStringToBoolean(this string pWert)
        {
            if (string.IsNullOrWhiteSpace(pWert))
            {
                return false;
            }

            string value = pWert.Trim().ToLowerInvariant();
            return value == "true" || value == "1" || value == "ja" || value == "yes" || value == "-1";
        }

        /// <summary>"Postfach 123" for a P.O. box number; empty for none.</summary>
        public static string ConcatPostfach(string pPostfach)
        {
            if (string.IsNullOrWhiteSpace(pPostfach))
            {
                return string.Empty;
            }

            string value = pPostfach.Trim();
            return value.StartsWith("Postfach", StringComparison.OrdinalIgnoreCase) ? value : "Postfach " + value;
        }

        public static string LeerzeichenEntfernen(string pText)
        {
            return pText == null ? null : new string(pText.Where(c => !char.IsWhiteSpace(c)).ToArray());
        }

        /// <summary>Remarks from the distributor: line breaks and runs of blanks become one blank.</summary>
        public static string FormatBemerkung(string pBemerkung)
        {
            if (string.IsNullOrEmpty(pBemerkung))
            {
                return string.Empty;
            }

            return string.Join(" ", pBemerkung.Split(new[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>AHV number 7561234567897 as 756.1234.5678.97; other input is returned trimmed.</summary>
        public static string SozialversicherungsNrFormat(string pNummer)
        {
            if (string.IsNullOrWhiteSpace(pNummer))
            {
                return pNummer;
            }

            string digits = new string(pNummer.Where(char.IsDigit).ToArray());
            if (digits.Length != 13)
            {
                return pNummer.Trim();
            }

            return $"{digits[..3]}.{digits.Substring(3, 4)}.{digits.Substring(7, 4)}.{digits.Substring(11, 2)}";
        }

        /// <summary>UID CHE123456789 as CHE-123.456.789.</summary>
        public static string UIDBFSFormat(string pUID)
        {
            if (string.IsNullOrWhiteSpace(pUID))
            {
                return pUID;
            }

            string digits = new string(pUID.Where(char.IsDigit).ToArray());
            string prefix = new string(pUID.Where(char.IsLetter).ToArray()).ToUpperInvariant();
            if (digits.Length != 9)
            {
                return pUID.Trim();
            }

            return $"{(prefix.Length > 0 ? prefix : "CHE")}-{digits[..3]}.{digits.Substring(3, 3)}.{digits.Substring(6, 3)}";
        }

        /// <summary>Commercial register number CH02030123456 as CH-020.3.012.345-6.</summary>
        public static string UIDEHRAFormat(string pEHRA)
        {
            if (string.IsNullOrWhiteSpace(pEHRA))
            {
                return pEHRA;
            }

            string digits = new string(pEHRA.Where(char.IsDigit).ToArray());
            if (digits.Length != 11)
            {
                return pEHRA.Trim();
            }

            return $"CH-{digits[..3]}.{digits.Substring(3, 1)}.{digits.Substring(4, 3)}.{digits.Substring(7, 3)}-{digits.Substring(10, 1)}";
        }

        /// <summary>The title of the program window when no client is open.</summary>
        public static string AOCEGetApplikationsTitel()
        {
            return AOResource.ACE_CenterMain_Titel;
        }

        /// <summary>Hex MD5 of a text (used to name the configuration folder after the program path).</summary>
        public static string GetMd5Hash(MD5 pMd5Hash, string pInput)
        {
            byte[] data = pMd5Hash.ComputeHash(Encoding.UTF8.GetBytes(pInput ?? string.Empty));
            StringBuilder builder = new StringBuilder();
            foreach (byte b in data)
            {
                builder.Append(b.ToString("x2"));
            }

            return builder.ToString();
        }

        #endregion

        #region Wage types

        /// <summary>
        /// Which of quantity/basis, rate and amount the user may enter for a wage type: what the
        /// calculation type computes is locked, what it reads is open.
        /// </summary>
        public static AALStrukLohnartzeile EingabeGesperrt(AMAMOLOLohnart pLohnart)
        {
            AALStrukLohnartzeile result = new AALStrukLohnartzeile
            {
                IsBasisMengeGesperrt = true,
                IsAnsatzGesperrt = true,
                IsBetragGesperrt = true
            };

            if (pLohnart == null)
            {
                return result;
            }

            int berechnungsTyp = pLohnart.AMALABerechnungsTyp;
            if (berechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.IndividuellOhneVerknuepfung)
            {
                switch (pLohnart.AMALABerechnungsIndividuellSubTyp.GetValueOrDefault())
                {
                    case (int)AMAMOLOLohnart.AMAMOEnumBerechnungsIndividuellSubTyp.FixerBetrag:
                        berechnungsTyp = (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FixerBetrag;
                        break;
                    case (int)AMAMOLOLohnart.AMAMOEnumBerechnungsIndividuellSubTyp.MengeMalAnsatz:
                        berechnungsTyp = (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.MengeAnsatz;
                        break;
                    case (int)AMAMOLOLohnart.AMAMOEnumBerechnungsIndividuellSubTyp.InProzent:
                        result.IsBasisMengeGesperrt = pLohnart.AMALABerechIndivMengeBasisTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechIndivMengeBasisTyp.GlobaleLohnbasis;
                        result.IsAnsatzGesperrt = pLohnart.AMALABerechIndivAnsatzTyp != (int)AMAMOLOLohnart.AMAMOEnumBerechIndivAnsatzTyp.IndividuellerProzentWert;
                        return result;
                }
            }

            switch (berechnungsTyp)
            {
                case (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FixerBetrag:
                case (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.QSTManuell:
                    result.IsBetragGesperrt = false;
                    break;
                case (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.MengeAnsatz:
                    result.IsBasisMengeGesperrt = false;
                    result.IsAnsatzGesperrt = false;
                    break;
                case (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Prozent:
                    result.IsBasisMengeGesperrt = pLohnart.AMALABerechnungsProzentSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentSubTyp.AnderenLohnart;
                    result.IsAnsatzGesperrt = pLohnart.AMALABerechnungsProzentSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentSubTyp.VordefinierterWert;
                    break;
            }

            return result;
        }

        #endregion

        #region Message box

        /// <summary>Shows the program's message box with a list of validation messages.</summary>
        public static void AOUShowMsgBox(string pMeldung, List<AALValidierungsMeldung> pListFehlerliste)
        {
            try
            {
                WIMsgBoxView view = new WIMsgBoxView();
                WIMsgBoxViewModel viewModel = new WIMsgBoxViewModel
                {
                    StartMeldung = pMeldung,
                    StartListValidierungsMeldung = pListFehlerliste
                };
                view.DataContext = viewModel;
                view.Owner = Application.Current.MainWindow;
                view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                viewModel.StartOwnerWindow = view;
                AALGlobal.SetMouseCursorToNull();
                view.ShowDialog();
                (view as IAOCleanup)?.AOCleanup();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        #endregion
    }
}

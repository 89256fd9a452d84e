/*
 * Provides static payroll helpers and plain data bundles. Work location and detail IDs are packed
 * into one string key joined by "||", and two parsers unpack it again. The parsers return null
 * instead of throwing and log any exception through AALGlobalLog. Three checks on a wage type
 * decide its sign, whether it applies in a given period, and whether it matches a leaving date in
 * that period. The nested structs carry input for payroll-run, payslip and validation steps and
 * have no behavior. Because they are value types, copying one copies the references to its lists
 * and model objects, not the objects themselves.
 */
using System;
using System.Linq;
using System.Diagnostics;
using GalneLor.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;


using GalneLor.Resources;

namespace GalneLor.Global
{
    /// <summary>
    /// Holds no state of its own; each method works only on its arguments, so the methods can be
    /// called in any order.
    /// </summary>
    public static class AALGlobalLohn
    {

        /// <summary>
        /// Builds a key such as "12||3" from work location 12 and detail 3. When either ID is null
        /// or not positive, the result is an empty string.
        /// </summary>
        public static string ConcatArbeitsortUndDetailID(int? pArbeitsstaetteID, int? pArbeitsstaetteDetailID)
        {
            // Starts empty, so the not-positive case and the catch path both return an empty key.
            string strArbeitsortUndDetailID = string.Empty;

            try
            {

                // Both IDs need a value above zero. For example, (12, 0) or (null, 3) leaves the
                // key empty, and GetArbeitsortIDString then reads that back as null.
                if (pArbeitsstaetteID is not null and > 0 && pArbeitsstaetteDetailID is not null and > 0)
                {
                    // Nullable ints concatenate as their digits, so 12 and 3 give "12||3". This
                    // separator is the one both parsers split on.
                    strArbeitsortUndDetailID = pArbeitsstaetteID + "||" + pArbeitsstaetteDetailID;
                }

                return strArbeitsortUndDetailID;
            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), false);

                return strArbeitsortUndDetailID;
            }
        }

        /// <summary>
        /// Returns the part before "||" as a number. An empty, malformed or non-numeric key gives
        /// null. Conversion errors are logged and also give null.
        /// </summary>
        public static int? GetArbeitsortIDString(string pArbeitsortUndDetailID)
        {
            int? iRueckgabe = null;
            // Splitting on the two-character string rather than on '|' keeps "12||3" from
            // producing an empty middle part.
            string[] strSplitString = ["||"];

            try
            {

                if (!string.IsNullOrEmpty(pArbeitsortUndDetailID))
                {
                    string[] strArbeitsortUndDetailID = pArbeitsortUndDetailID.Split(strSplitString, StringSplitOptions.None);

                    // Exactly two parts are required: "12||3" passes, while "12" or "1||2||3"
                    // gives null. "12||" also passes with an empty second part, so this method
                    // returns 12 for it even though the detail parser returns null.
                    if (strArbeitsortUndDetailID.Count() == 2)
                    {
                        string strArbeitsortID = strArbeitsortUndDetailID[0];

                        if (!string.IsNullOrEmpty(strArbeitsortID) && AALGlobal.IsNumeric(strArbeitsortID))
                        {
                            // A numeric string beyond the int range makes Convert.ToInt32 throw.
                            // The catch below then returns the null still held in iRueckgabe.
                            iRueckgabe = Convert.ToInt32(strArbeitsortID);
                        }
                    }
                }

                return iRueckgabe;
            }
            catch (Exception exp)
            {
                // Logs the innermost exception text at error level instead of rethrowing, so
                // callers see only null for a key that cannot be read.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), false);

                return iRueckgabe;
            }
        }

        /// <summary>
        /// Same parsing as GetArbeitsortIDString, but returns the part after "||".
        /// </summary>
        public static int? GetArbeitsortDetailIDString(string pArbeitsortUndDetailID)
        {
            int? iRueckgabe = null;
            string[] strSplitString = ["||"];

            try
            {

                if (!string.IsNullOrEmpty(pArbeitsortUndDetailID))
                {
                    string[] strArbeitsortUndDetailID = pArbeitsortUndDetailID.Split(strSplitString, StringSplitOptions.None);

                    if (strArbeitsortUndDetailID.Count() == 2)
                    {
                        // Index 1 is the part after the separator: "12||3" yields 3, and the empty
                        // part of "12||" yields null.
                        string strArbeitsortDetailID = strArbeitsortUndDetailID[1];

                        if (!string.IsNullOrEmpty(strArbeitsortDetailID) && AALGlobal.IsNumeric(strArbeitsortDetailID))
                        {
                            iRueckgabe = Convert.ToInt32(strArbeitsortDetailID);
                        }
                    }
                }

                return iRueckgabe;
            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), false);

                return iRueckgabe;
            }
        }

        /// <summary>
        /// When AMALAPlusMinus is 2, the sign of the amount is flipped, so 50 becomes -50 and -50
        /// becomes 50. In all other cases, including a null wage type or null amount, the amount is
        /// returned unchanged; zero stays zero.
        /// </summary>
        public static decimal? LohnartBerechnenVorzeichen(AMAMOLOLohnart pLohnart, decimal? pBetrag)
        {
            // Multiplying by -1 turns the sign in both branches below, so 50 gives -50 and -50
            // gives 50.
            int iMultiplikator = -1;
            decimal? decRueckgabe = null;

            decRueckgabe = pBetrag;


            // Without a wage type or without an amount, the method returns pBetrag as assigned
            // above, which may be null.
            if (pLohnart != null && pBetrag.HasValue == true)
            {

                // Only the value 2 flips the sign; any other value, including null, keeps it.
                if (pLohnart.AMALAPlusMinus == 2)
                {
                    // Zero fails both comparisons and is returned exactly as it came in.
                    if (pBetrag > 0)
                    {
                        decRueckgabe = pBetrag * iMultiplikator;
                    }
                    else if (pBetrag < 0)
                    {
                        decRueckgabe = pBetrag * iMultiplikator;
                    }

                }
            }

            return decRueckgabe;
        }

        /// <summary>
        /// A wage type with no periodicity, or periodicity 1, applies in every period. Otherwise
        /// pPeriodeID from 1 to 12 selects the flag for that month. Any other period ID, or a null
        /// wage type, gives false.
        /// </summary>
        public static bool IsLohnartInAbrechnungsperiode(AMAMOLOLohnart pLohnart, int pPeriodeID)
        {
            bool blnRueckgabe = false;

            if (pLohnart != null)
            {

                // Null periodicity counts like 1: the wage type is active whatever pPeriodeID is,
                // even 0 or 13.
                if (pLohnart.AMALAPeriodizitaet is null)
                {
                    blnRueckgabe = true;
                }
                else if (pLohnart.AMALAPeriodizitaet == 1)
                {
                    blnRueckgabe = true;
                }
                else
                {
                    // Any periodicity other than null or 1 is decided by the month flags. For
                    // example, periodicity 4 with only the June flag set gives true for period 6
                    // and false for period 7, and period 0 or 13 matches no case and stays false.
                    switch (pPeriodeID)
                    {
                        case 1:

                            // Comparing with == true treats a null month flag the same as false,
                            // here and in each case below.
                            if (pLohnart.AMALAPeriodizitaetJan == true)
                            {
                                blnRueckgabe = true;
                            }

                            break;

                        case 2:

                            if (pLohnart.AMALAPeriodizitaetFeb == true)
                            {
                                blnRueckgabe = true;
                            }

                            break;

                        case 3:
                            if (pLohnart.AMALAPeriodizitaetMar == true)
                            {
                                blnRueckgabe = true;
                            }

                            break;

                        case 4:

                            if (pLohnart.AMALAPeriodizitaetApr == true)
                            {
                                blnRueckgabe = true;
                            }

                            break;

                        case 5:

                            if (pLohnart.AMALAPeriodizitaetMai == true)
                            {
                                blnRueckgabe = true;
                            }

                            break;

                        case 6:

                            if (pLohnart.AMALAPeriodizitaetJun == true)
                            {
                                blnRueckgabe = true;
                            }

                            break;

                        case 7:

                            if (pLohnart.AMALAPeriodizitaetJul == true)
                            {
                                blnRueckgabe = true;
                            }

                            break;

                        case 8:

                            if (pLohnart.AMALAPeriodizitaetAug == true)
                            {
                                blnRueckgabe = true;
                            }

                            break;

                        case 9:

                            if (pLohnart.AMALAPeriodizitaetSep == true)
                            {
                                blnRueckgabe = true;
                            }

                            break;

                        case 10:

                            if (pLohnart.AMALAPeriodizitaetOkt == true)
                            {
                                blnRueckgabe = true;
                            }

                            break;

                        case 11:

                            if (pLohnart.AMALAPeriodizitaetNov == true)
                            {
                                blnRueckgabe = true;
                            }

                            break;

                        case 12:

                            if (pLohnart.AMALAPeriodizitaetDez == true)
                            {
                                blnRueckgabe = true;
                            }

                            break;
                    }
                }
            }

            return blnRueckgabe;
        }

        /// <summary>
        /// True only when the wage type has type 10, calculation type 4 and automatic subtype 3,
        /// and the leaving date falls in the given accounting year and in the month equal to the
        /// period ID. For example, leaving on 15.06.2024 matches year 2024 and period 6.
        /// </summary>
        public static bool IsLohnart13MonatslohnUndAustritt(AMAMOLOLohnart pLohnart, int pAbrechnungsJahr, int pAbrechungsPeriodeID, DateTime? pAustrittsDatum)
        {
            bool blnRueckgabe = false;

            // The year and period must be positive and the leaving date must be present, so
            // GetValueOrDefault below always reads a real date, never DateTime's default.
            if (pLohnart is not null && pAbrechnungsJahr > 0 && pAbrechungsPeriodeID > 0 && pAustrittsDatum.HasValue && pLohnart.AMALALohnartTyp == 10 && pLohnart.AMALABerechnungsTyp == 4)
            {
                if (pLohnart.AMALABerechnungsAutomatischSubTyp == 3)
                {
                    if (pAbrechnungsJahr == pAustrittsDatum.GetValueOrDefault().Year)
                    {
                        // The period ID is compared with the calendar month, 1 to 12, so a period
                        // ID above 12 never matches a leaving date.
                        if (pAbrechungsPeriodeID == pAustrittsDatum.GetValueOrDefault().Month)
                        {
                            blnRueckgabe = true;
                        }
                    }
                }
            }

            return blnRueckgabe;
        }

        /// <summary>
        /// Input bundle for starting a payroll run.
        /// </summary>
        public struct StructLohnlaufStart
        {
            public AMAMOLOLohndatenKopf LohndatenKopf;
            public bool LohnlaufNeu;

            /// <summary>
            /// Being a struct, every copy of this bundle shares the same list instances, so a
            /// change to a list through one copy shows in all copies.
            /// </summary>
            public List<AMAMOLOMitarbeiter> ListMitarbeiter;
            public List<AALStrukMitarbeiterLABasen> ListMitarbeiterLABasenDetail;
            public List<AALStrukMitarbeiterOffeneVorschuesse> ListMitarbeiterOffeneVorschuss;

            public List<AALStrukKursFW> ListFremdwaehrungsKurs;
            public List<AALStrukQSTMitarbeiterAnzahlTage> ListQSTMitarbeiterAnzahlTage;
            public List<AALStrukQSTKorrektur> ListQSTKorrektur;
            public List<AALStrukQSTNachAustritt> ListQSTNachAustrittBerechnungTyp;
        }

        /// <summary>
        /// Step indices of the payroll run, numbered from 0.
        /// </summary>
        public enum  EnumLohnlaufSchrittIndex
        {
            /// <summary>
            /// The values are zero-based and consecutive, so each step's number is also its
            /// position in an ordered list of steps. Renumbering them would shift every position.
            /// </summary>
            Grundlagen = 0,
            Selektion = 1,
            Vorschuss = 2,
            Validierung = 3,
            LohnNachAustritt = 4,
            Abrechnung = 5
        }

        /// <summary>
        /// Values start at 1, so a zero value, the default for this enum, matches neither member.
        /// </summary>
        public enum EnumAufrufArtQSTKorrektur
        {
            Stammdaten = 1,
            Lohnlauf = 2
        }

        /// <summary>
        /// Who starts a payslip calculation from the payroll run (StructLohnabrechnungBerechnen.AufrufAus):
        /// 1 a new run, which first empties the cached wage types, insurances and periods; 2 a run
        /// being extended or corrected. The screens pass their own call numbers (0, 10, 20).
        /// </summary>
        public enum LOEnumBerechnungAufrufAus
        {
            AP_Create = 1,
            AP_Correction = 2
        }


        /// <summary>
        /// Input bundle for calculating one employee's payslip. It holds the current wage lines
        /// together with the previous lines in ListMitarbeiterLohndatenLAALT.
        /// </summary>
        public struct StructLohnabrechnungBerechnen
        {

            public AMAMOLOLohndatenKopf LohndatenKopf;

            public AMAMOLOMitarbeiter Mitarbeiter;
            public AMAMOLOLohndatenMitarbeiter LohndatenMitarbeiter;
            public AALStrukMitarbeiterOffeneVorschuesse MitarbeiterOffeneVorschuss;

            public ObservableCollection<AMAMOLOLohndatenLA> ListMitarbeiterLohndatenLA;
            /// <summary>
            /// Held as a List, unlike the ObservableCollection above, so changes to it raise no
            /// change notifications.
            /// </summary>
            public List<AMAMOLOLohndatenLA> ListMitarbeiterLohndatenLAALT;
            public List<AMAMOLOLohndatenBasen> ListMitarbeiterLohndatenBasen;

            public ObservableCollection<AALStrukKursFW> ListFremdwaehrungsKurs;
            public List<AALStrukQSTMitarbeiterAnzahlTage> ListQSTMitarbeiterAnzahlTage;
            public List<AALStrukQSTKorrektur> ListQSTKorrektur;

            /// <summary>
            /// Kept as an int rather than LOEnumBerechnungAufrufAus, so it can also carry numbers
            /// the enum does not name. Compare it by casting, for example
            /// (int)LOEnumBerechnungAufrufAus.AP_Create, which is 1. A default-constructed struct
            /// leaves it at 0, which matches no member.
            /// </summary>
            public int AufrufAus;
        }


        /// <summary>
        /// Holds single entries where StructLohnlaufStart holds lists of the same types, for
        /// example one AALStrukMitarbeiterLABasen and one AALStrukQSTNachAustritt.
        /// </summary>
        public struct StructLohnabrechnungErstellen
        {
            public AMAMOLOLohndatenKopf LohndatenKopf;
            public bool LohnlaufNeu;

            public AMAMOLOMitarbeiter Mitarbeiter;
            public AALStrukMitarbeiterLABasen MitarbeiterLABasen;
            public AALStrukMitarbeiterOffeneVorschuesse MitarbeiterOffeneVorschuss;

            public List<AALStrukKursFW> ListFremdwaehrungsKurs;
            public List<AALStrukQSTMitarbeiterAnzahlTage> ListQSTMitarbeiterAnzahlTage;
            public List<AALStrukQSTKorrektur> ListQSTKorrektur;
            public AALStrukQSTNachAustritt QSTNachAustrittBerechnungTyp;
        }

        /// <summary>
        /// Validation input for a single employee.
        /// </summary>
        public struct StructLohndatenMitarbeiterValidierungEin
        {
            public bool MitarbeiterVonDBNeuLesen;
            public int Kalenderjahr;
            public AMAMOLOAbrechnungsPeriode Abrechnungsperiode;

            /// <summary>
            /// Nullable, unlike Kalenderjahr, which is 0 rather than missing when the struct is
            /// default-constructed.
            /// </summary>
            public DateTime? Abrechnungsdatum;

            public int? EinAustrittID;

            public int LohnlaufTyp;
            public int LohnlaufNr;

            public AMAMOLOMitarbeiter Mitarbeiter;
            public AALStrukMitarbeiterOffeneVorschuesse MitarbeiterOffeneVorschuss;

            /// <summary>
            /// Nullable, so a default-constructed struct leaves it null rather than false.
            /// </summary>
            public bool? InklusivMitarbeiterLohndaten;
        }

        /// <summary>
        /// Validation input for several employees at once.
        /// </summary>
        public struct StructLohndatenMitarbeiterValidierungMehrere
        {
            /// <summary>
            /// Same fields as StructLohndatenMitarbeiterValidierungEin, but with lists instead of a
            /// single employee and advance, and without EinAustrittID.
            /// </summary>
            public bool MitarbeiterVonDBNeuLesen;
            public int Kalenderjahr;
            public AMAMOLOAbrechnungsPeriode Abrechnungsperiode;

            public DateTime? Abrechnungsdatum;

            public int LohnlaufTyp;
            public int LohnlaufNr;

            public List<AMAMOLOMitarbeiter> ListMitarbeiter;
            public List<AALStrukMitarbeiterOffeneVorschuesse> ListMitarbeiterOffeneVorschuss;

            public bool? InklusivMitarbeiterLohndaten;
        }

        /// <summary>
        /// Carries only the year, the period and the run identifiers, with no employee data.
        /// </summary>
        public struct StructLohndatenELMMeldungValidierung
        {
            public int Kalenderjahr;
            public AMAMOLOAbrechnungsPeriode Abrechnungsperiode;

            public int LohnlaufTyp;
            public int LohnlaufNr;
        }

        public struct StructVorerfassungValidierung
        {
            /// <summary>
            /// Bundles three import-related structures into one value, so they can be passed along
            /// as a single argument.
            /// </summary>
            public AALStrukVorerfassungImport AALStrukVorerfassungImportIN;
            public AALStrukVorerfassungImportValidierung AALStrukVorerfassungValidierungOUT;
            public AALStrukVorerfassungImportDB ALStrukVorerfassungImportDB;
        }
    }
}

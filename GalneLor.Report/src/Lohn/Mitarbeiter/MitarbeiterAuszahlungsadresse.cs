/*
 * Turns an employee's payout entries into report rows describing where and how salary is paid.
 * GetDatenMitarbeiterAuszahlungsadressen gathers one employee's payouts, sorts them by AMAMASort
 * and formats each one. GetDatenEineMitarbeiterAuszahlungsadressen formats a single payout after
 * loading its employee by ID. Both hand each entry to MitarbeiterAuszahlungsadressenAufbereiten,
 * which branches on the payout type (4, 3 or any other value) to fill the text, account, bank and
 * account-holder fields. A payout count decides whether the split-mode text is shown. Exceptions
 * are logged, and the list built so far is returned.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;

namespace GalneLor.Report.Lohn.Mitarbeiter
{
    /// <summary>
    /// Each instance is one formatted payout row. The constructor sets all strings to empty and
    /// creates both nested objects, so they are non-null on a fresh row.
    /// </summary>
    public class MitarbeiterAuszahlungsadresse
    {
        public MitarbeiterAuszahlungsadresse()
        {
            TextZahladresse = string.Empty;
            Kontonummer = string.Empty;
            SWIFTAdresse = string.Empty;
            Waehrung = string.Empty;
            Bankname = string.Empty;
            Plz_Ort = string.Empty;
            QuittungszeileText = string.Empty;
            Hinweis = string.Empty;
            Verteilmodus = new AuszahlungVerteilmodus();
            AdresseKontoinhaber = new AuszahlungAdresseKontoinhaber();
        }

        public string TextZahladresse { get; set; }

        public string Kontonummer { get; set; }

        public string SWIFTAdresse { get; set; }

        public string Waehrung { get; set; }

        public string Bankname { get; set; }

        public string Plz_Ort { get; set; }

        public string QuittungszeileText { get; set; }

        public string Hinweis { get; set; }

        public AuszahlungVerteilmodus Verteilmodus { get; set; }

        public AuszahlungAdresseKontoinhaber AdresseKontoinhaber { get; set; }

        /// <summary>
        /// Returns one row per payout, in AMAMASort order. Returns an empty list for a null
        /// employee, a failed lookup or an exception raised before the loop.
        /// </summary>
        public static List<MitarbeiterAuszahlungsadresse> GetDatenMitarbeiterAuszahlungsadressen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, bool pNurAktiveAuszahlungen, bool pAufDBLesen = true)
        {
            List<MitarbeiterAuszahlungsadresse> oListDaten = new List<MitarbeiterAuszahlungsadresse>();
            List<AMAMOLOMitarbeiterAuszahlung> oListMitarbeiterAuszahlung = null;
            AMAMOLOMitarbeiter oMitarbeiter = null;

            try
            {
                if (pMitarbeiter != null)
                {
                    if (pAufDBLesen == true)
                    {
                        // With pAufDBLesen true the employee is reloaded; otherwise the caller's
                        // object, including any payout list it already carries, is used directly.
                        oMitarbeiter = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, pMitarbeiter);
                    }
                    else
                    {
                        oMitarbeiter = pMitarbeiter;
                    }

                    if (oMitarbeiter != null)
                    {
                        // A loaded payout list on the employee is taken whole when all payouts are
                        // requested; with pNurAktiveAuszahlungen the database lookup filters by it.
                        if (oMitarbeiter.AMAMOListAuszahlung != null && pNurAktiveAuszahlungen == false)
                        {
                            // Copying the employee's list keeps the later reassignment and
                            // iteration from touching the list instance owned by the employee
                            // object.
                            oListMitarbeiterAuszahlung = new List<AMAMOLOMitarbeiterAuszahlung>(oMitarbeiter.AMAMOListAuszahlung);
                        }
                        else
                        {
                            // If SelectAll returned null, the List constructor would throw
                            // ArgumentNullException, which the catch below logs.
                            oListMitarbeiterAuszahlung = new List<AMAMOLOMitarbeiterAuszahlung>(AMADBLOMitarbeiterAuszahlung.SelectAll(pContextMandantLohn, oMitarbeiter, pNurAktiveAuszahlungen));
                        }

                        if (oListMitarbeiterAuszahlung != null)
                        {
                            // OrderBy is a stable sort, so entries with equal AMAMASort keep their
                            // previous relative order.
                            oListMitarbeiterAuszahlung = new List<AMAMOLOMitarbeiterAuszahlung>(oListMitarbeiterAuszahlung.OrderBy(o => o.AMAMASort));
                            foreach (AMAMOLOMitarbeiterAuszahlung oMitarbeiterAuszahlung in oListMitarbeiterAuszahlung)
                            {
                                // The total payout count is passed along. With exactly one payout,
                                // the split-mode text on that row is left empty.
                                MitarbeiterAuszahlungsadresse oAdresse = MitarbeiterAuszahlungsadressenAufbereiten(oMitarbeiter, oMitarbeiterAuszahlung, oListMitarbeiterAuszahlung.Count);
                                oListDaten.Add(oAdresse);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return oListDaten;

        }

        /// <summary>
        /// The employee is found by the payout's AMAMIMitarbeiterID. If that employee already
        /// carries a non-empty payout list, the entry is matched there by employee ID and
        /// AMAMAAuszahlungsID; otherwise it is loaded from the database. The result holds at most
        /// one row.
        /// </summary>
        public static List<MitarbeiterAuszahlungsadresse> GetDatenEineMitarbeiterAuszahlungsadressen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterAuszahlung pMitarbeiterAuszahlung)
        {
            List<MitarbeiterAuszahlungsadresse> oListDaten = new List<MitarbeiterAuszahlungsadresse>();
            AMAMOLOMitarbeiter oMitarbeiter = null;
            AMAMOLOMitarbeiterAuszahlung oMitarbeiterAuszahlung = null;

            try
            {
                if (pMitarbeiterAuszahlung != null)
                {
                    oMitarbeiter = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pMitarbeiterAuszahlung.AMAMIMitarbeiterID });
                    if (oMitarbeiter != null)
                    {
                        if (oMitarbeiter.AMAMOListAuszahlung != null && oMitarbeiter.AMAMOListAuszahlung.Count > 0)
                        {
                            oMitarbeiterAuszahlung = oMitarbeiter.AMAMOListAuszahlung.Find(f => f.AMAMIMitarbeiterID == pMitarbeiterAuszahlung.AMAMIMitarbeiterID && f.AMAMAAuszahlungsID == pMitarbeiterAuszahlung.AMAMAAuszahlungsID);
                        }
                        else
                        {
                            oMitarbeiterAuszahlung = AMADBLOMitarbeiterAuszahlung.SelectOne(pContextMandantLohn, pMitarbeiterAuszahlung);
                        }

                        if (oMitarbeiterAuszahlung != null)
                        {
                            // A fixed count of 2 makes the formatter treat this payout as one of
                            // several, so a positive split-mode code is always converted to text
                            // here.
                            int iAnzahlAuszahlungen = 2;
                            MitarbeiterAuszahlungsadresse oAdresse = MitarbeiterAuszahlungsadressenAufbereiten(oMitarbeiter, oMitarbeiterAuszahlung, iAnzahlAuszahlungen);
                            oListDaten.Add(oAdresse);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return oListDaten;
        }

        /// <summary>
        /// Builds one row from a payout; pMitarbeiter is read only when the account holder is the
        /// employee. Returns null for a null payout or when any step throws.
        /// </summary>
        private static MitarbeiterAuszahlungsadresse MitarbeiterAuszahlungsadressenAufbereiten(AMAMOLOMitarbeiter pMitarbeiter, AMAMOLOMitarbeiterAuszahlung pMitarbeiterAuszahlung, int pAnzahlAuszahlugen)
        {
            MitarbeiterAuszahlungsadresse oAdresse = null;


            try
            {
                if (pMitarbeiterAuszahlung != null)
                {
                    MitarbeiterAuszahlungsadresse oAdr = new MitarbeiterAuszahlungsadresse();

                    // Type 4 carries no account data: Bankname and the payment text come from the
                    // COM_FinanzInstitutKontoArt_Bar resource.
                    if (pMitarbeiterAuszahlung.AMAMAAuszahlungsTyp == 4)
                    {
                        oAdr.Bankname = AOResource.COM_FinanzInstitutKontoArt_Bar;
                        oAdr.TextZahladresse = AOResource.TXT_in + " " + AOResource.COM_FinanzInstitutKontoArt_Bar;
                        // The receipt-line text is copied only when the payout's
                        // AMAMAQuittungszeile flag is true.
                        if (pMitarbeiterAuszahlung.AMAMAQuittungszeile == true)
                        {
                            oAdr.QuittungszeileText = pMitarbeiterAuszahlung.AMAMAQuittungszeileText;
                        }
                    }
                    else if (pMitarbeiterAuszahlung.AMAMAAuszahlungsTyp == 3)
                    {
                        // For type 3, the account number and SWIFT address are shown together in
                        // one line, for example "<TXT_auf> <TXT_Konto> 12345, Bank, Place (BIC:
                        // ABCD) - EUR".
                        oAdr.Kontonummer = pMitarbeiterAuszahlung.AMAMAKontoNr;
                        oAdr.SWIFTAdresse = pMitarbeiterAuszahlung.AMAMASWIFTAdresse;
                        oAdr.TextZahladresse = AOResource.TXT_auf + " " + AOResource.TXT_Konto + " " + pMitarbeiterAuszahlung.AMAMAKontoNr + ", " + pMitarbeiterAuszahlung.AMAMABankName + ", " + pMitarbeiterAuszahlung.AMAMABankLandPlzOrt + " (BIC: " + pMitarbeiterAuszahlung.AMAMASWIFTAdresse + ") - " + pMitarbeiterAuszahlung.AMAMAWrgISOCode;
                        // A payslip note is appended to the payment text on a new line via
                        // AppendLine, and is also stored separately in Hinweis.
                        if (string.IsNullOrEmpty(pMitarbeiterAuszahlung.AMAMAHinweisLohnabrechung) == false)
                        {
                            StringBuilder stb = new StringBuilder();
                            stb.Append(oAdr.TextZahladresse);
                            stb.AppendLine();
                            stb.Append(pMitarbeiterAuszahlung.AMAMAHinweisLohnabrechung);
                            oAdr.TextZahladresse = stb.ToString();
                            oAdr.Hinweis = pMitarbeiterAuszahlung.AMAMAHinweisLohnabrechung;
                        }
                    }
                    else
                    {
                        // All other types use the IBAN as Kontonummer. The text starts as
                        // "<TXT_auf> <TXT_IBAN> <IBAN> - <currency>", and the bank name and place
                        // are appended, comma-separated, only when they are non-empty.
                        oAdr.Kontonummer = pMitarbeiterAuszahlung.AMAMAIBAN;
                        oAdr.TextZahladresse = AOResource.TXT_auf + " " + AOResource.TXT_IBAN + " " + pMitarbeiterAuszahlung.AMAMAIBAN + " - " + pMitarbeiterAuszahlung.AMAMAWrgISOCode;
                        if (string.IsNullOrEmpty(pMitarbeiterAuszahlung.AMAMABankName) == false)
                        {
                            oAdr.TextZahladresse = oAdr.TextZahladresse + ", " + pMitarbeiterAuszahlung.AMAMABankName;
                        }

                        if (string.IsNullOrEmpty(pMitarbeiterAuszahlung.AMAMABankLandPlzOrt) == false)
                        {
                            oAdr.TextZahladresse = oAdr.TextZahladresse + ", " + pMitarbeiterAuszahlung.AMAMABankLandPlzOrt;
                        }

                        if (string.IsNullOrEmpty(pMitarbeiterAuszahlung.AMAMAHinweisLohnabrechung) == false)
                        {
                            StringBuilder stb = new StringBuilder();
                            stb.Append(oAdr.TextZahladresse);
                            stb.AppendLine();
                            stb.Append(pMitarbeiterAuszahlung.AMAMAHinweisLohnabrechung);
                            oAdr.TextZahladresse = stb.ToString();
                            oAdr.Hinweis = pMitarbeiterAuszahlung.AMAMAHinweisLohnabrechung;
                        }
                    }

                    // For type 4, Bankname keeps the resource text set above, while Plz_Ort and
                    // Waehrung stay empty.
                    if (pMitarbeiterAuszahlung.AMAMAAuszahlungsTyp != 4)
                    {
                        oAdr.Bankname = pMitarbeiterAuszahlung.AMAMABankName;
                        oAdr.Plz_Ort = pMitarbeiterAuszahlung.AMAMABankLandPlzOrt;
                        oAdr.Waehrung = pMitarbeiterAuszahlung.AMAMAWrgISOCode;
                    }

                    // The constructor already creates Verteilmodus; this check keeps the
                    // assignments below from dereferencing null.
                    if (oAdr.Verteilmodus == null)
                    {
                        oAdr.Verteilmodus = new AuszahlungVerteilmodus();
                    }

                    // A split-mode code of 0 or less leaves Typ empty. A positive code becomes
                    // text only when there is more than one payout; with a single payout, Typ is
                    // cleared.
                    if (pMitarbeiterAuszahlung.AMAMAVerteilmodus > 0)
                    {
                        if (pAnzahlAuszahlugen > 1)
                        {
                            oAdr.Verteilmodus.Typ = System.Convert.ToString(new AOLOAuszahlungVerteilmodusCodeToStringConverter().Convert(pMitarbeiterAuszahlung.AMAMAVerteilmodus, typeof(string), null, CultureInfo.CurrentCulture));
                        }
                        else
                        {
                            oAdr.Verteilmodus.Typ = string.Empty;
                        }
                    }
                    // The fixed amount and the percentage are copied for every payout type and
                    // count, including null values.
                    oAdr.Verteilmodus.Betrag = pMitarbeiterAuszahlung.AMAMAFixerBetrag;
                    oAdr.Verteilmodus.Prozent = pMitarbeiterAuszahlung.AMAMAProzentWert;

                    if (pMitarbeiterAuszahlung.AMAMAAuszahlungsTyp != 4)
                    {
                        if (oAdr.AdresseKontoinhaber == null)
                        {
                            oAdr.AdresseKontoinhaber = new AuszahlungAdresseKontoinhaber();
                        }

                        // When the address does not come from the employee, the beneficiary's
                        // name, postcode and place are used. Otherwise the employee's name is
                        // formed as "Vorname Name" and trimmed, so a missing first name gives
                        // "Muster" rather than " Muster".
                        if (pMitarbeiterAuszahlung.AMAMAAdresseVonMitarbeiter == false)
                        {
                            oAdr.AdresseKontoinhaber.Name = pMitarbeiterAuszahlung.AMAMABeguenstigteName;
                            oAdr.AdresseKontoinhaber.Plz = pMitarbeiterAuszahlung.AMAMABeguenstigtePlz;
                            oAdr.AdresseKontoinhaber.Ort = pMitarbeiterAuszahlung.AMAMABeguenstigteOrt;
                        }
                        else
                        {
                            oAdr.AdresseKontoinhaber.Name = (pMitarbeiter.AMAMIVorname + " " + pMitarbeiter.AMAMIName).Trim();
                            oAdr.AdresseKontoinhaber.Plz = pMitarbeiter.AMAMIPlz;
                            oAdr.AdresseKontoinhaber.Ort = pMitarbeiter.AMAMIOrt;
                        }
                    }

                    oAdresse = oAdr;
                }
            }
            catch (System.Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return oAdresse;
        }
    }

    /// <summary>
    /// Betrag and Prozent are nullable and stay null when the payout record holds no value.
    /// </summary>
    public class AuszahlungVerteilmodus
    {
        public AuszahlungVerteilmodus()
        {
            Typ = string.Empty;
            Betrag = null;
            Prozent = null;
        }

        public string Typ { get; set; }

        public decimal? Betrag { get; set; }

        public double? Prozent { get; set; }
    }

    /// <summary>
    /// Account-holder name and location for a payout row; for type 4 payouts these fields stay
    /// empty.
    /// </summary>
    public class AuszahlungAdresseKontoinhaber
    {
        public AuszahlungAdresseKontoinhaber()
        {
            Name = string.Empty;
            Plz = string.Empty;
            Ort = string.Empty;
        }

        public string Name { get; set; }

        public string Plz { get; set; }

        public string Ort { get; set; }

    }
}

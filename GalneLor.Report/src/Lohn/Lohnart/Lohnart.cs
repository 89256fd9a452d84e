/*
 * Turns wage-type records, either all records of one calendar year or a single record, into flat
 * objects for reports. Both public readers fetch from Datenbank.AMADBLOLohnart and pass each
 * record through NachberarbeitenFelder. That method copies texts and flags and turns numeric codes
 * into printable values, such as "+"/"-" or a pair of opposite BVG flags. Every method catches
 * exceptions, writes them to AALGlobalLog and returns the object or list it holds at that point,
 * so no exception reaches a caller from here.
 */
using GalneLor.Global;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GalneLor.Report.Lohn.Lohnart
{
    /// <summary>
    /// Report view of a wage type: DB codes become "+"/"-" text, nullable flags and strings that
    /// print directly.
    /// </summary>
    public class Lohnart
    {
        /// <summary>
        /// Strings start empty and flags start null, and LohnartNr stays 0. An object that is never
        /// filled from a record therefore prints blank fields instead of zero or false.
        /// </summary>
        public Lohnart()
        {
            LohnartNr = 0;
            Bezeichnung = string.Empty;
            FibuKonto = string.Empty;
            PlusMinus = string.Empty;
            Bruttolohn = null;
            AHV_ALV_Pflichtig = null;
            UVGZ_Pflichtig = null;
            UVGZ_Pflichtig = null;
            KTG_Pflichtig = null;
            BVG_Pflichtig = null;
            BVG_Voraussichtlich = null;
            Faktor = string.Empty;
            BVG_Rueckwirkend = null;
            Lohnausweis = string.Empty;
            QST_Pflichtig = null;
            QST_Detail = string.Empty;
            FAK_Abrechnung = null;
            StatistikJahr = string.Empty;
            StatistikOktober = string.Empty;
        }

        public int LohnartNr { get; set; }

        public string Bezeichnung { get; set; }

        public string FibuKonto { get; set; }

        /// <summary>
        /// Holds "+", "-" or an empty string, never the numeric code stored in the database.
        /// </summary>
        public string PlusMinus { get; set; }

        /// <summary>
        /// Null unless the record carries the Bruttolohn wage-type code. In that case it is true
        /// only when the record's not-in-gross flag equals false, and false for any other value of
        /// that flag.
        /// </summary>
        public bool? Bruttolohn { get; set; }

        public bool? AHV_ALV_Pflichtig { get; set; }

        public bool? UVG_Pflichtig { get; set; }

        public bool? UVGZ_Pflichtig { get; set; }

        public bool? KTG_Pflichtig { get; set; }

        public bool? BVG_Pflichtig { get; set; }

        /// <summary>
        /// Always set together with BVG_Rueckwirkend from one stored code, so the two are either
        /// opposite booleans or both null.
        /// </summary>
        public bool? BVG_Voraussichtlich { get; set; }

        /// <summary>
        /// Text form of the stored BVG factor, empty when the factor is missing or not positive.
        /// For example, 1.5 becomes "1.5" or "1,5" depending on the culture, while 0 becomes an
        /// empty string.
        /// </summary>
        public string Faktor { get; set; }

        public bool? BVG_Rueckwirkend { get; set; }

        public string Lohnausweis { get; set; }

        public bool? QST_Pflichtig { get; set; }

        public string QST_Detail { get; set; }

        /// <summary>
        /// Derived from two stored codes at once, the wage-type code and the calculation-type code,
        /// rather than copied from a stored flag.
        /// </summary>
        public bool? FAK_Abrechnung { get; set; }

        public string StatistikJahr { get; set; }

        public string StatistikOktober { get; set; }

        #region 'ListenErsatz-Datenstelle for Reporting'
        /// <summary>
        /// Reads all wage types of the given year without change tracking and maps each one in the
        /// order the query returns it. If reading throws, the error is logged and the list holds
        /// only the wage types added before the failure.
        /// </summary>
        public static List<Lohnart> GetDatenListLohnarten(Datenbank.AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr)
        {
            List<Lohnart> vListLohnarten = new List<Lohnart>();

            try
            {
                // A year of 0 or below returns an empty list without a query.
                if (pKalenderJahr > 0)
                {
                    // Copying the query result into a list enumerates it completely before any
                    // mapping starts.
                    List<Model.AMAMOLOLohnart> vDBLohnarten = new List<Model.AMAMOLOLohnart>(Datenbank.AMADBLOLohnart.SelectAllIncludeNoTracking(pContextMandantLohn, pKalenderJahr));
                    foreach (Model.AMAMOLOLohnart _item in vDBLohnarten)
                    {
                        // NachberarbeitenFelder catches its own errors, so a record that fails to
                        // map still adds a partly filled object here and the loop goes on.
                        Lohnart _lohnart = NachberarbeitenFelder(_item);
                        vListLohnarten.Add(_lohnart);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the innermost exception; the catch returns the same list as the normal
                // path.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                return vListLohnarten;
            }

            return vListLohnarten;
        }

        /// <summary>
        /// Returns a default Lohnart with number 0 when the input is null or no record is found, so
        /// callers never get null.
        /// </summary>
        public static Lohnart GetDatenLohnart(Datenbank.AOMandantLohnContextCore pContextMandantLohn, Model.AMAMOLOLohnart pLohnart)
        {
            Lohnart vLohnart = new Lohnart();
            try
            {
                if (pLohnart != null)
                {
                    // The whole input record is passed to SelectOne as the lookup key. When
                    // nothing is found, the default object created above is returned unchanged.
                    Model.AMAMOLOLohnart? vDBLohnart = Datenbank.AMADBLOLohnart.SelectOne(pContextMandantLohn, pLohnart);
                    if (vDBLohnart != null)
                    {
                        // Replaces the default object rather than filling it, so every field comes
                        // from NachberarbeitenFelder.
                        vLohnart = NachberarbeitenFelder(vDBLohnart);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                return vLohnart;
            }

            return vLohnart;
        }

        /// <summary>
        /// Nullable flags print as blank when null; only overtime types carry Bruttolohn or
        /// FAK_Abrechnung values.
        /// </summary>
        private static Lohnart NachberarbeitenFelder(Model.AMAMOLOLohnart pDBLohnart)
        {
            // Created before the null check, so a null record returns an object identical to a
            // freshly constructed one.
            Lohnart vLohnart = new Lohnart();
            try
            {
                if (pDBLohnart != null)
                {
                    // Number, description and ledger account are copied without checks, so a null
                    // string in the record replaces the empty default.
                    vLohnart.LohnartNr = pDBLohnart.AMALALohnartNr;
                    vLohnart.Bezeichnung = pDBLohnart.AMALABezeichnung;
                    vLohnart.FibuKonto = pDBLohnart.AMALAFibuKonto;

                    // Any code other than Plus or Minus leaves PlusMinus empty.
                    if (pDBLohnart.AMALAPlusMinus == (int)Model.AMAMOLOLohnart.AMAMOEnumLohnartPlusMinusTyp.Zunahme)
                        vLohnart.PlusMinus = "+";
                    else
                        if (pDBLohnart.AMALAPlusMinus == (int)Model.AMAMOLOLohnart.AMAMOEnumLohnartPlusMinusTyp.Abnahme)
                        vLohnart.PlusMinus = "-";
                    else
                        vLohnart.PlusMinus = string.Empty;

                    // Example: a record of the Bruttolohn type with not-in-gross false gives
                    // Bruttolohn true, while the same flag on any other type gives null.
                    if (pDBLohnart.AMALALohnartTyp == (int)Model.AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn)
                    {
                        // Bruttolohn is the inverse of the not-in-gross flag, and only for
                        // overtime types; all other types get null.
                        if (pDBLohnart.AMALANichtInBruttolohn == false)
                            vLohnart.Bruttolohn = true;
                        else
                            vLohnart.Bruttolohn = false;
                    }
                    else
                        vLohnart.Bruttolohn = null;

                    // The insurance flags are copied unchanged, without the code conversions used
                    // for PlusMinus and the BVG pair.
                    vLohnart.AHV_ALV_Pflichtig = pDBLohnart.AMALAAHVALVPflichtig;

                    vLohnart.UVG_Pflichtig = pDBLohnart.AMALAUVGPflichtig;
                    vLohnart.UVGZ_Pflichtig = pDBLohnart.AMALAUVGZPflichtig;

                    vLohnart.KTG_Pflichtig = pDBLohnart.AMALAKTGPflichtig;

                    vLohnart.BVG_Pflichtig = pDBLohnart.AMALABVGPflichtig;

                    // The two BVG flags are set as a pair: one true and the other false, or both
                    // null when neither check is selected.
                    if (pDBLohnart.AMALABVGVorausRueck == (int)Model.AMAMOLOLohnart.AMAMOEnumLohnartBVGPflichtigTyp.Rueckwirkend)
                    {
                        vLohnart.BVG_Rueckwirkend = true;
                        vLohnart.BVG_Voraussichtlich = false;
                    }
                    else
                        if (pDBLohnart.AMALABVGVorausRueck == (int)Model.AMAMOLOLohnart.AMAMOEnumLohnartBVGPflichtigTyp.Voraussichtlich)
                    {
                        vLohnart.BVG_Rueckwirkend = false;
                        vLohnart.BVG_Voraussichtlich = true;
                    }
                    else
                    {
                        vLohnart.BVG_Rueckwirkend = null;
                        vLohnart.BVG_Voraussichtlich = null;
                    }

                    // A null, zero or negative factor prints as empty; a positive one uses the
                    // current culture's number format.
                    if (pDBLohnart.AMALABVGFaktor != null && pDBLohnart.AMALABVGFaktor > 0)
                        vLohnart.Faktor = Convert.ToString(pDBLohnart.AMALABVGFaktor);
                    else
                        vLohnart.Faktor = string.Empty;

                    // Lohnausweis, QST_Pflichtig and QST_Detail are copied unchanged from the
                    // record.
                    vLohnart.Lohnausweis = pDBLohnart.AMALALohnAusweis;

                    vLohnart.QST_Pflichtig = pDBLohnart.AMALAQSTPflichtig;
                    vLohnart.QST_Detail = pDBLohnart.AMALAQSTDetail;

                    // FAK_Abrechnung is true only when both conditions hold and otherwise null,
                    // never false.
                    if (pDBLohnart.AMALALohnartTyp == (int)Model.AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn && pDBLohnart.AMALABerechnungsTyp == (int)Model.AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FAKZulage)
                        vLohnart.FAK_Abrechnung = true;
                    else
                        vLohnart.FAK_Abrechnung = null;


                    // The two statistics texts are copied last, so an exception earlier in the
                    // method leaves them at their empty defaults.
                    vLohnart.StatistikJahr = pDBLohnart.AMALAStatistikJahr;
                    vLohnart.StatistikOktober = pDBLohnart.AMALAStatistikOktober;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                // Returns the object as far as it was filled before the exception, not a fresh
                // default.
                return vLohnart;
            }

            return vLohnart;
        }
        #endregion
    }
}

/*
 * Builds display texts and selection lists for withholding-tax (QST) data of employees: it turns
 * declaration categories, entry and exit reasons and settlement methods into resource texts, and
 * it loads cantons and payroll periods from the client database. Each method opens its own
 * database context from the global connection string where it needs one, so the methods can be
 * called in any order and share no state. The global calendar year and user language select which
 * rows are read. Every method catches all exceptions, writes the base exception to the global log
 * and returns what it had built up to that point: an empty string, an empty list or a default
 * object.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace GalneLor.Lohn
{
    public static partial class AOLOTools
    {
        // Ermitteln der QST-Deklarationkategorie mit Eintritt/Austritt-Grund
        // Wird certifiedemployee verwendet/benötigt kann er aktuell aber noch nicht geändert werden
        //-----------------------------------------------------
        public static string GetMitarbeiterQSTTypMitEMAGrund(AMAMOLOMitarbeiterQST pMitarbeiterQST)
        {
            // Stays empty for a null argument or for any declaration category other than 100, 200,
            // 300 and 400.
            string vQSTTyp = string.Empty;

            try
            {
                if (pMitarbeiterQST != null)
                {
                    // Category 100 gets the entry text, and a reason in parentheses is added only
                    // for entry reasons 100 and 110; any other reason leaves the plain entry text.
                    if (pMitarbeiterQST.AMAMQSTDeklarationsKategorie == 100)
                    {
                        vQSTTyp = GalneLor.Resources.Resources.AOResource.TXT_Eintritt;

                        // Eintritt-Grund kann gesetzt sein auch wenn es keine Eintritt-Deklaration ist (fehlende Deklarationskat.)

                        if (pMitarbeiterQST.AMAMQSTEintrittsGrund == 100) vQSTTyp += " (" + GalneLor.Resources.Resources.AOResource.TXT_Unternehmen + ")";
                        else if (pMitarbeiterQST.AMAMQSTEintrittsGrund == 110) vQSTTyp += " (" + GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Eintritt_Andere + ")";
                    }
                    else if (pMitarbeiterQST.AMAMQSTDeklarationsKategorie == 200)
                    {
                        vQSTTyp = GalneLor.Resources.Resources.AOResource.TXT_Mutation;
                    }
                    else if (pMitarbeiterQST.AMAMQSTDeklarationsKategorie == 300)
                    {
                        // For category 300, exit reasons 300, 305, 310, 315 and 325 each add their
                        // own text in parentheses; any other reason leaves the plain exit text.
                        // For example, category 300 with reason 310 gives the exit text followed
                        // by the NiederlassungC resource text in parentheses.
                        vQSTTyp = GalneLor.Resources.Resources.AOResource.TXT_Austritt;

                        // Austritt-Grund kann gesetzt sein auch wenn es keine Austritt-Deklaration ist (fehlende Deklarationskat.)

                        if (pMitarbeiterQST.AMAMQSTAustrittsGrund == 300) vQSTTyp += " (" + GalneLor.Resources.Resources.AOResource.TXT_Unternehmen + ")";
                        else if (pMitarbeiterQST.AMAMQSTAustrittsGrund == 305) vQSTTyp += " (" + GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_Einbuergerung + ")";
                        else if (pMitarbeiterQST.AMAMQSTAustrittsGrund == 310) vQSTTyp += " (" + GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_NiederlassungC + ")";
                        else if (pMitarbeiterQST.AMAMQSTAustrittsGrund == 315) vQSTTyp += " (" + GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_TemporaereAnstellung + ")";
                        else if (pMitarbeiterQST.AMAMQSTAustrittsGrund == 325) vQSTTyp += " (" + GalneLor.Resources.Resources.AOResource.COM_QSTEMA_Austritt_Andere + ")";
                    }
                    else if (pMitarbeiterQST.AMAMQSTDeklarationsKategorie == 400)
                    {
                        // Category 400 has its own resource text here, while GetMitarbeiterQSTTyp
                        // maps it to the plain mutation text.
                        vQSTTyp = GalneLor.Resources.Resources.AOResource.TXT_Mutation_nach_Austritt;
                    }
                }
            }
            catch (Exception x)
            {
                // The exception is logged and not rethrown, so the caller gets whatever text had
                // already been assigned.
                AALGlobalLog.Write(TraceLevel.Error, x.GetBaseException().ToString(), true, "");
            }

            return vQSTTyp;
        }
        //-----------------------------------------------------

        // Ermittelt die QST-Deklarationskategorie(Typ) OHNE Eintritt/Austritt-Grund
        //-----------------------------------------------------
        public static string GetMitarbeiterQSTTyp(AMAMOLOMitarbeiterQST pMitarbeiterQST)
        {
            string vQSTTyp = string.Empty;

            try
            {
                if (pMitarbeiterQST != null)
                {
                    // Unlike GetMitarbeiterQSTTypMitEMAGrund, no entry or exit reason is appended,
                    // so a category gives the same text whatever reason is stored.
                    if (pMitarbeiterQST.AMAMQSTDeklarationsKategorie == 100)
                    {
                        vQSTTyp = GalneLor.Resources.Resources.AOResource.TXT_Eintritt;
                    }
                    else if (pMitarbeiterQST.AMAMQSTDeklarationsKategorie == 200 || pMitarbeiterQST.AMAMQSTDeklarationsKategorie == 400)
                    {
                        vQSTTyp = GalneLor.Resources.Resources.AOResource.TXT_Mutation;
                    }
                    else if (pMitarbeiterQST.AMAMQSTDeklarationsKategorie == 300)
                    {
                        vQSTTyp = GalneLor.Resources.Resources.AOResource.TXT_Austritt;
                    }
                }
            }
            catch (Exception x)
            {
                AALGlobalLog.Write(TraceLevel.Error, x.GetBaseException().ToString(), true, "");
            }

            return vQSTTyp;
        }
        //-----------------------------------------------------

        // Ermittelt den Abrechnungsverfahren vom Mitarbeiter
        //-----------------------------------------------------
        public static string GetMitarbeiterQSTAbrechnugsverfahren(AMAMOLOMitarbeiterQST pMitarbeiterQST)
        {
            string vQSTTyp = string.Empty;

            try
            {
                if (pMitarbeiterQST != null)
                {
                    // The stored settlement method is an int and is compared with the int values
                    // of the enum members. A value that matches none of the three gives an empty
                    // string.
                    if (pMitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode)
                    {
                        vQSTTyp = GalneLor.Resources.Resources.AOResource.TXT_QSTCode;
                    }
                    else if (pMitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTVordefinierteKategorie)
                    {
                        vQSTTyp = GalneLor.Resources.Resources.AOResource.TXT_QSTKategorien_Vordefiniert;
                    }
                    else if (pMitarbeiterQST.AMAMQSTAbrechnungsverfahren == (int)AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTOffeneKategorie)
                    {
                        vQSTTyp = GalneLor.Resources.Resources.AOResource.TXT_QSTKategorien_Offene;
                    }
                }
            }
            catch (Exception x)
            {
                AALGlobalLog.Write(TraceLevel.Error, x.GetBaseException().ToString(), true, "");
            }

            return vQSTTyp;
        }

        // Ermittelt die Steuersatzbestimmung-Typ zur QSTCode-Kategorie 
        //-----------------------------------------------------
        public static AOLOQSTSteuersatzBestimmungTyp GetSteuersatzBestimmungTyp(int? pQSTKategorieID, int? pQSTVordefinierteKategorieID)
        {
            // Callers get this default-constructed instance when the category ID is null or not
            // positive, or when the loaded list is null or empty.
            AOLOQSTSteuersatzBestimmungTyp vBestimmungTyp = new();

            try
            {
                if (pQSTKategorieID.HasValue && pQSTKategorieID > 0)
                {
                    // The full list is loaded on every call, and only then filtered in memory.
                    List<AOLOQSTSteuersatzBestimmungTyp> vList = AOLOQSTSteuersatzBestimmungTyp.GetListQSTSteuersatzBestimmungTyp(true, true);

                    if (vList != null && vList.Count > 0)
                    {
                        // This replaces the default instance with the first entry that matches
                        // both IDs. If the list has entries but none of them matches, the result
                        // is null and not the empty instance, so callers must handle both. A null
                        // second ID matches only entries whose predefined-category ID is itself
                        // null.
                        vBestimmungTyp = vList.Where(w => w.QSTCodeKategorieID == pQSTKategorieID && w.QSTVordefiniertKategorieID == pQSTVordefinierteKategorieID).FirstOrDefault();
                    }
                }
            }
            catch (Exception x)
            {
                AALGlobalLog.Write(TraceLevel.Error, x.GetBaseException().ToString(), true, "");
            }

            return vBestimmungTyp;
        }

        /// <summary>
        /// Returns the cantons of the client's QST settings for the current global calendar year,
        /// sorted by canton code.
        /// </summary>
        public static ObservableCollection<ASYMOKantone> GetListKanton()
        {
            ObservableCollection<ASYMOKantone> vList = new();

            try
            {
                // The context is disposed when the using block ends, and the connection is checked
                // as open before any query runs.
                using (AOMandantLohnContextCore vDB = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(vDB);

                    List<AMAMOLOMandantQST> vMandantQSTC = new(AMADBLOMandantQST.SelectAll(vDB, AALGlobal.GLLOKalenderJahr));

                    if (vMandantQSTC != null)
                    {
                        List<ASYMOKantone> vListKantone = new List<ASYMOKantone>();

                        // One canton is added for each QST settings record, so duplicates are not
                        // removed when two records refer to the same canton.
                        foreach (var vK in vMandantQSTC)
                            vListKantone.Add(vK.ASYMOQSTKanton);

                        // The list is only replaced once sorting has finished; if sorting throws,
                        // the empty collection created earlier is returned.
                        vList = new(vListKantone.OrderBy(o => o.ASYKAKantonCode));
                    }
                }
            }
            catch (Exception x)
            {
                AALGlobalLog.Write(TraceLevel.Error, x.GetBaseException().ToString(), true, "");
            }

            return vList;
        }


        /// <summary>
        /// Returns the payroll periods an employee can pick for a QST correction. Correction type
        /// 10 gives the periods in which the employee already has payrolls, and type 20 gives the
        /// periods before the employee's oldest payroll in the current year. Any other type value,
        /// or a null employee, gives an empty list.
        /// </summary>
        public static List<AMAMOLOAbrechnungsPeriode> GetListPeriode(AMAMOLOMitarbeiter pMitarbeiter, int pQSTKorrekturTyp)
        {
            List<AMAMOLOAbrechnungsPeriode> vList = new List<AMAMOLOAbrechnungsPeriode>();

            try
            {
                if (pMitarbeiter != null)
                {
                    using (AOMandantLohnContextCore vDB = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(vDB);

                        // Abrechungsperioden ermitteln gemäss ausgewählten MA, Korrektur-Typ
                        //-------------------------------------------------------------------
                        if (pQSTKorrekturTyp == 10) // Rückwirkende Korrektur
                        {
                            // Alle nachfolgenden Lohnabrechnungen des ausgewählten MA laden
                            List<AMAMOLOLohndatenMitarbeiter> vLDMA = new(AMADBLOLohndatenMitarbeiter.SelectAll(vDB, pMitarbeiter.AMAMIMitarbeiterID));

                            // Nach Peiode gruppieren
                            List<(int Jahr, int PeriodeID)> _Groups = vLDMA
                                                .GroupBy(g => (g.AMAKJJahr, g.AMAAPPeriodeID))
                                                .Select(s => (s.Key.AMAKJJahr, s.Key.AMAAPPeriodeID)).ToList();

                            // Holt von der ersten LA die AbrechnungsPeriode => Sortierung stimmt 
                            List<AMAMOLOAbrechnungsPeriode> vPerList = new List<AMAMOLOAbrechnungsPeriode>();

                            // Each distinct year and period pair is visited once. The Find call
                            // always succeeds because every key was taken from vLDMA itself, and
                            // the period object comes from the header of the first matching
                            // payroll record.
                            foreach (var _Item in _Groups)
                            {
                                AMAMOLOAbrechnungsPeriode _Per = vLDMA.Find(x => x.AMAKJJahr == _Item.Jahr && x.AMAAPPeriodeID == _Item.PeriodeID).LohndatenKopf.Periode;

                                vPerList.Add(_Per);
                            }

                            // Absteigend Sortiert 
                            vList = new List<AMAMOLOAbrechnungsPeriode>(vPerList.OrderByDescending(o => o.AMAKJJahr).ThenByDescending(o => o.AMAAPPeriodeID));
                        }

                        // Laufende Korrektur (sind alle LA)
                        if (pQSTKorrekturTyp == 20)
                        {
                            // Ältest LA von diesem MA 
                            List<AMAMOLOLohndatenMitarbeiter> vLDMA = new(AMADBLOLohndatenMitarbeiter.SelectAll(vDB, AALGlobal.GLLOKalenderJahr, pMitarbeiter.AMAMIMitarbeiterID));
                            // Stays null when the employee has no payroll in the current calendar
                            // year, and in that case no filter is applied below.
                            AMAMOLOLohndatenMitarbeiter? _aeltesteLohnabrechnung = null;

                            if (vLDMA != null && vLDMA.Count > 0)
                                _aeltesteLohnabrechnung = new List<AMAMOLOLohndatenMitarbeiter>(vLDMA.OrderBy(o => o.AMAAPPeriodeID)).FirstOrDefault();

                            // PeriodeN ab ältester LA
                            vList = new(AMADBLOAbrechnungsPeriode.SelectAll(vDB, AALGlobal.GLBenutzerKonfigurationen.Sprache));

                            // Sorting happens before filtering; Where keeps the order, so the
                            // result stays sorted newest first.
                            vList = new List<AMAMOLOAbrechnungsPeriode>(vList.OrderByDescending(o => o.AMAKJJahr).ThenByDescending(o => o.AMAAPPeriodeID));

                            // Falls ältest LA nicht im Jahr - Filter auf periode chronologisch vorher
                            // LDMA auf letzter AbrePeri wird an Server AMADBLOAbrechnungsPeriode.SelectAll nicht gesendet 
                            if (_aeltesteLohnabrechnung != null)
                            {
                                // Only periods strictly before the oldest payroll are kept. For
                                // example, if the oldest payroll is in year Y, period 3, the list
                                // keeps every period of years before Y plus periods 1 and 2 of
                                // year Y.
                                vList = new List<AMAMOLOAbrechnungsPeriode>(vList.Where(w => w.AMAKJJahr < _aeltesteLohnabrechnung.AMAKJJahr
                                                                                        || (w.AMAKJJahr == _aeltesteLohnabrechnung.AMAKJJahr && w.AMAAPPeriodeID < _aeltesteLohnabrechnung.AMAAPPeriodeID)));
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                AALGlobalLog.Write(TraceLevel.Error, x.GetBaseException().ToString(), true, "");
            }

            return vList;
        }

        /// <summary>
        /// Builds the period list for an ongoing correction from the previous and the current
        /// calendar year. It combines the periods before the employee's oldest payroll with the
        /// periods in which payrolls exist, and sorts the result newest first.
        /// </summary>
        public static List<AMAMOLOAbrechnungsPeriode> GetListPeriodeNEU(AMAMOLOMitarbeiter pMitarbeiter)
        {
            List<AMAMOLOAbrechnungsPeriode> vList = new List<AMAMOLOAbrechnungsPeriode>();

            try
            {
                if (pMitarbeiter != null)
                {
                    using (AOMandantLohnContextCore vDB = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(vDB);

                        // Ältest LA von diesem MA
                        List<AMAMOLOLohndatenMitarbeiter> vLDMA = new(AMADBLOLohndatenMitarbeiter.SelectAllInklVJ(vDB, AALGlobal.GLLOKalenderJahr - 1, AALGlobal.GLLOKalenderJahr, pMitarbeiter.AMAMIMitarbeiterID));
                        // The oldest payroll is chosen by year first and then period ID, because
                        // the records span two years; sorting by period ID alone would mix the two
                        // years.
                        AMAMOLOLohndatenMitarbeiter? _aeltesteLohnabrechnung = null;

                        if (vLDMA != null && vLDMA.Count > 0)
                        {
                            _aeltesteLohnabrechnung = new List<AMAMOLOLohndatenMitarbeiter>(vLDMA.OrderBy(o => o.AMAKJJahr).ThenBy(o => o.AMAAPPeriodeID)).FirstOrDefault();
                        }

                        // Laufende Korrektur 
                        //-------------------------------------------------------------------
                        List<AMAMOLOAbrechnungsPeriode> vPeriodenList = null;

                        // PeriodeN ab ältester LA von diesem MA OHNE den Sourceperioden (Jahr-1 & Jahr)
                        // 006 => ursprünglich alle Abrechnungsperioden laden AMADBLOAbrechnungsPeriode.SelectAll ohne Filter
                        vPeriodenList = new(AMADBLOAbrechnungsPeriode.SelectAllQSTKorrektur(vDB, AALGlobal.GLLOKalenderJahr - 1, AALGlobal.GLLOKalenderJahr, 
                                                                                            AALGlobal.GLBenutzerKonfigurationen.Sprache));

                        // If the employee has no payroll at all, the else branch returns every
                        // loaded period sorted by JahrMonatID.
                        if (vPeriodenList != null)
                        {
                            vPeriodenList = new List<AMAMOLOAbrechnungsPeriode>(vPeriodenList.OrderByDescending(o => o.AMAKJJahr).ThenByDescending(o => o.AMAAPPeriodeID));

                            // Falls ältest LA nicht im Jahr - Filter auf periode chronologisch vorher
                            // LDMA auf letzter AbrePeri wird an Server AMADBLOAbrechnungsPeriode.SelectAll nicht gesendet 
                            if (_aeltesteLohnabrechnung != null)
                            {
                                // The same strictly-before filter as in GetListPeriode, taken here
                                // across both loaded years, for example dropping every period at
                                // or after the oldest payroll in year Y-1, period 11.
                                List<AMAMOLOAbrechnungsPeriode> vPList = new(vPeriodenList.Where(w => w.AMAKJJahr < _aeltesteLohnabrechnung.AMAKJJahr
                                                                                            || (w.AMAKJJahr == _aeltesteLohnabrechnung.AMAKJJahr && w.AMAAPPeriodeID < _aeltesteLohnabrechnung.AMAAPPeriodeID)));

                                // Nach Peiode gruppieren
                                List<(int Jahr, int PeriodeID)> _Groups = vLDMA
                                                    .GroupBy(g => (g.AMAKJJahr, g.AMAAPPeriodeID))
                                                    .Select(s => (s.Key.AMAKJJahr, s.Key.AMAAPPeriodeID)).ToList();

                                // Holt von der ersten LA die AbrechnungsPeriode => Sortierung stimmt 
                                foreach (var _Item in _Groups)
                                {
                                    // The lookup always finds a record because each group key
                                    // comes from vLDMA. The period is still taken from the payroll
                                    // header, which is why it is checked for null before it is
                                    // used.
                                    AMAMOLOAbrechnungsPeriode _Per = vLDMA.Find(x => x.AMAKJJahr == _Item.Jahr && x.AMAAPPeriodeID == _Item.PeriodeID).LohndatenKopf.Periode;

                                    if (_Per != null)
                                    {
                                        // This flag is set on the period object taken from the
                                        // payroll header, so the caller can tell periods that
                                        // already have a payroll apart from the earlier, empty
                                        // ones.
                                        _Per.LAinAbrechungsperiodeVorhanden = true;
                                        vPList.Add(_Per);
                                    }
                                }

                                // Absteigend Sortiert 
                                vList = new List<AMAMOLOAbrechnungsPeriode>(vPList.OrderByDescending(o => o.JahrMonatID));
                            }
                            else
                            {
                                // Both branches order the result by JahrMonatID descending, so
                                // this key and not the earlier year and period sort decides the
                                // final order.
                                vList = new List<AMAMOLOAbrechnungsPeriode>(vPeriodenList.OrderByDescending(o => o.JahrMonatID));
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                // Any failure, including one from the database calls, is logged, and the list is
                // returned as it stood at that point, usually still empty.
                AALGlobalLog.Write(TraceLevel.Error, x.GetBaseException().ToString(), true, "");
            }

            return vList;
        }
    }
}

/*
 * Runs read-only lookups against the employee pay-data table (AMAMOLOLohndatenMitarbeiter) of an
 * EF Core mandant context. Most methods return a row count that callers treat as an existence
 * check, where any non-zero value means matching rows exist. Two methods read a period end date
 * through the linked pay header and its period, one fetches a single row by its four key fields,
 * and one lists distinct year, period and QST-canton combinations. Most methods need a
 * caller-supplied context, but two of them open their own context from
 * AALGlobal.GLDatenbankMandantConnectionString when none is passed. Every method logs the base
 * exception and rethrows it.
 */
using GalneLor.Global;
using GalneLor.Model;

using Microsoft.EntityFrameworkCore;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GalneLor.Datenbank;

/// <summary>
/// CRUD-Operationen zur DB-Tabelle "AMAMOLOLohndatenMitarbeiter".
/// </summary>
public partial class AMADBLOLohndatenMitarbeiter
{
    #region Überprüfen, ob in diesem Lohnabrechnungsjahr Lohndaten erfasst worden sind.
    /// <summary>
    /// Counts all rows of one pay year across all employees, so 0 means no pay data for that year.
    /// A null context also yields 0 without a query, so callers cannot tell that case from an empty
    /// year. The count is of rows, not distinct employees: one employee with three periods in the
    /// year adds 3.
    /// </summary>
    public static int CheckExistLohndaten(AOMandantLohnContextCore? pContextMandantLohn, int pJahr)
    {
        int _result = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                // AsNoTracking keeps the read rows out of the context's change tracker, and Count
                // is evaluated as a single database query.
                _result =
                    (from _lohndatenMitarbeiter in pContextMandantLohn!.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                     where _lohndatenMitarbeiter.AMAKJJahr == pJahr
                     select _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                     .Count();
            }

            return _result;
        }
        catch (Exception ex)
        {
            // Logs the innermost exception's text, and the bare throw rethrows the original
            // exception with its stack trace, so callers still see the failure.
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw;
        }
    }
    #endregion

    #region Überprüfen, ob im Lohnabrechnungsjahr für den übergebenen Mitarbeiter Lohndaten erfasst worden sind.
    /// <summary>
    /// Same year count as the overload above, narrowed to one employee; a null context again
    /// returns 0.
    /// </summary>
    public static int CheckExistLohndaten(AOMandantLohnContextCore? pContextMandantLohn, int pJahr, int pMitarbeiterID)
    {
        int _result = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                _result =
                    (from _lohndatenMitarbeiter in pContextMandantLohn!.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                     where _lohndatenMitarbeiter.AMAKJJahr == pJahr && _lohndatenMitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID
                     select _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                     .Count();
            }

            return _result;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw;
        }
    }
    #endregion

    #region Überprüfen, ob grössere Periode vorhanden ist, wie die übergebene.
    /// <summary>
    /// Counts the employee's rows that lie strictly after the given year and period. Example: for
    /// year Y and period 5, rows at (Y, 6) or (Y+1, 1) are counted, while (Y, 5) and (Y, 4) are
    /// not.
    /// </summary>
    public static int CheckExistPeriodeGroesser(AOMandantLohnContextCore? pContextMandantLohn, int pJahr, int pPeriodeID, int pMitarbeiterID)
    {
        int _result = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                _result =
                    (from _lohndatenMitarbeiter in pContextMandantLohn!.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                     where (_lohndatenMitarbeiter.AMAKJJahr > pJahr || (_lohndatenMitarbeiter.AMAKJJahr == pJahr && _lohndatenMitarbeiter.AMAAPPeriodeID > pPeriodeID)) && _lohndatenMitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID
                     select _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                     .Count();
            }

            return _result;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw;
        }
    }

    /// <summary>
    /// Überprüfen, ob grössere oder gleiche Periode vorhanden ist, wie die eingegebene Periode.
    /// Dies ist wichtig, beim LZ-Ausgleich, falls die Korrektur in der letzten Periode gemacht wird. 
    /// (Periode sollte abgerechnet sein!)
    /// Oder in der selben Periode.
    /// </summary>
    /// <param name="pContextMandantLohn">Datenbank-Kontext.</param>
    /// <param name="pJahr">Lohnabrechnungsjahr der Lohnperiode.</param>
    /// <param name="pPeriodeID">Lohnabrechnungsperiode ID.</param>
    /// <param name="pMitarbeiterID">Mitarbeiter ID.</param>
    /// <returns>
    /// Anzahl Selektionen, oder 0.
    /// </returns>
    public static int CheckExistPeriodeGroesserGleich(AOMandantLohnContextCore? pContextMandantLohn, int pJahr, int pPeriodeID, int pMitarbeiterID)
    {
        // Stays 0, with no database access, when the year, period or employee ID is zero or
        // negative.
        int _result = 0;

        try
        {
            if (pJahr > 0 && pPeriodeID > 0 && pMitarbeiterID > 0)
            {
                // Without a caller context, a short-lived context is built from the global mandant
                // connection string and disposed when this block ends. CheckDbConnectionOpen is
                // called on it before the query runs.
                if (pContextMandantLohn == null)
                {
                    using var _dbContextMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString!);
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_dbContextMandant);
                    _result =
                        (from _lohndatenMitarbeiter in _dbContextMandant.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                         where (_lohndatenMitarbeiter.AMAKJJahr > pJahr || (_lohndatenMitarbeiter.AMAKJJahr == pJahr && _lohndatenMitarbeiter.AMAAPPeriodeID >= pPeriodeID)) && _lohndatenMitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID
                         select _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                     .Count();
                }
                else
                {
                    // Uses the same predicate as the branch above. The period test is >= here, so
                    // a row in exactly the given period also counts. Example: for year Y and
                    // period 5, (Y, 5) is counted in addition to (Y, 6) and (Y+1, 1).
                    _result =
                        (from _lohndatenMitarbeiter in pContextMandantLohn!.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                         where (_lohndatenMitarbeiter.AMAKJJahr > pJahr || (_lohndatenMitarbeiter.AMAKJJahr == pJahr && _lohndatenMitarbeiter.AMAAPPeriodeID >= pPeriodeID)) && _lohndatenMitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID
                         select _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                     .Count();
                }
            }

            return _result;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw;
        }
    }
    #endregion

    #region Überprüfen, ob in der angegebenen Periode Lohndaten erfasst sind.
    /// <summary>
    /// Counts rows matching exactly one year, period and employee. Unlike
    /// CheckExistPeriodeGroesserGleich, there is no guard on non-positive arguments; such values
    /// are simply queried.
    /// </summary>
    public static int CheckExistPeriodeGleich(AOMandantLohnContextCore? pContextMandantLohn, int pJahr, int pPeriodeID, int pMitarbeiterID)
    {
        int _result = 0;

        try
        {
            // Null context: falls back to a context built from the global connection string and
            // disposes it after this block.
            if (pContextMandantLohn == null)
            {
                using var _dbContextMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString!);
                AOMandantLohnContextCore.CheckDbConnectionOpen(_dbContextMandant);
                _result =
                    (from _lohndatenMitarbeiter in _dbContextMandant.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                     where _lohndatenMitarbeiter.AMAKJJahr == pJahr && _lohndatenMitarbeiter.AMAAPPeriodeID == pPeriodeID && _lohndatenMitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID
                     select _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                     .Count();
            }
            else
            {
                _result =
                    (from _lohndatenMitarbeiter in pContextMandantLohn!.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                     where _lohndatenMitarbeiter.AMAKJJahr == pJahr && _lohndatenMitarbeiter.AMAAPPeriodeID == pPeriodeID && _lohndatenMitarbeiter.AMAMIMitarbeiterID == pMitarbeiterID
                     select _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                     .Count();
            }


            return _result;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw;
        }
    }
    #endregion

    #region Überprüfen, ob der Mitarbeiter mit der QST-Tabelle schon erfasst wurde.
    /// <summary>
    /// Matches only on the employee ID and QST ID taken from the passed record, so rows from any
    /// year or period count. A null context or null record gives 0.
    /// </summary>
    public static int CheckExist(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOMitarbeiterQST pMitarbeiterQST)
    {
        int _result = 0;

        try
        {
            if (pContextMandantLohn != null && pMitarbeiterQST != null)
            {
                _result =
                    (from _lohndatenMitarbeiter in pContextMandantLohn!.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                     where _lohndatenMitarbeiter.AMAMIMitarbeiterID == pMitarbeiterQST.AMAMIMitarbeiterID && _lohndatenMitarbeiter.AMAMQQSTID == pMitarbeiterQST.AMAMQQSTID
                     select _lohndatenMitarbeiter.AMAMIMitarbeiterID)
                     .Count();
            }

            return _result;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw;
        }
    }
    #endregion

    #region Letztes Endabrechnungsdatum +1 auslesen.
    /// <summary>
    /// Letztes Endabrechnungsdatum + 1 holen.
    /// </summary>
    /// <param name="pContextMandantLohn">Datenbank-Kontext.</param>
    /// <param name="pJahr">Lohnabrechnungsperiodejahr.</param>
    /// <param name="pPeriodeID">Lohnabrechnungsperiode ID.</param>
    /// <param name="pMitarbeiterID">Mitarbeiter ID</param>
    /// <returns>
    /// Letztes Endabrechnungsdatum + 1 Tag.
    /// </returns>
    public static DateTime? GetLetztesEndAbrechungsdatumPlusEins(AOMandantLohnContextCore? pContextMandantLohn, int pJahr, int pPeriodeID, int pMitarbeiterID)
    {
        // Stays null when a guard fails or when no earlier qualifying period exists.
        DateTime? _result = null;

        try
        {
            // Nur unbedingt nötige Informationen erfassen.
            if (pJahr > 0 && pPeriodeID > 0 && pMitarbeiterID > 0 && pContextMandantLohn != null)
            {
                // The Include loads LohndatenKopf and its Periode, which the loop below needs for
                // AMAAPDatumBis. Only rows whose header has AMALKLohnlaufTyp 10 are kept, and only
                // those in the same year with a strictly smaller period ID. The query does not
                // cross into the previous year, so period 1 always yields null.
                var _lohndatenMitarbeiter =
                    (from _lohndatenMitarbeiterAbrechnungsPeriode in pContextMandantLohn!.AMAMOLOLohndatenMitarbeiter.AsNoTracking().Include(_lohndatenMitarbeiterAbrechnungsPeriode => _lohndatenMitarbeiterAbrechnungsPeriode.LohndatenKopf.Periode)
                     where _lohndatenMitarbeiterAbrechnungsPeriode.LohndatenKopf.AMALKLohnlaufTyp == 10 && _lohndatenMitarbeiterAbrechnungsPeriode.AMAKJJahr == pJahr && _lohndatenMitarbeiterAbrechnungsPeriode.AMAAPPeriodeID < pPeriodeID && _lohndatenMitarbeiterAbrechnungsPeriode.AMAMIMitarbeiterID == pMitarbeiterID
                     orderby _lohndatenMitarbeiterAbrechnungsPeriode.AMAAPPeriodeID descending
                     select _lohndatenMitarbeiterAbrechnungsPeriode).ToList();

                var _lohndatenMitarbeiteroc = new ObservableCollection<AMAMOLOLohndatenMitarbeiter>(_lohndatenMitarbeiter);
                // Rows are sorted by period descending, and the break stops after the first row,
                // so only the latest earlier period is used. Example: with rows in periods 2 and
                // 4, a request for period 5 returns period 4's end date plus one day. A missing
                // end date becomes DateTime.MinValue, so the result is MinValue plus one day
                // rather than null.
                foreach (AMAMOLOLohndatenMitarbeiter _lohndatenMitarbeiterLoop in _lohndatenMitarbeiter)
                {
                    // Letztes Enddatum der Lohnabrechnungsperiode vorhanden, um 1 Tag erhöhen für folgende Periode.
                    _result = _lohndatenMitarbeiterLoop.LohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault().AddDays(1);
                    break;
                }
            }

            return _result;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw;
        }
    }
    #endregion

    #region Grösste Endabrechnungsdatum auslesen womit der Mitarbeiter ausgetreten ist.
    /// <summary>
    /// Die letzte Auszahlungslauf Endabrechnungsdatum spätestens auslesen.
    /// </summary>
    /// <param name="pContextMandantLohn">Datenbank-Kontext.</param>
    /// <param name="pEinAustrittID">Ein-Austritt ID.</param>
    /// <param name="pMitarbeiterID">Mitarbeiter ID.</param>
    /// <returns>
    /// Letztes Endabrechnungsdatum.
    /// </returns>
    public static DateTime? GetNeustesEndAbrechungsdatum(AOMandantLohnContextCore? pContextMandantLohn, int pEinAustrittID, int pMitarbeiterID)
    {
        // Stays null when a guard fails or when no row of lohnlauf type 10 exists for this
        // entry/exit record and employee.
        DateTime? _result = null;

        try
        {
            // Nur unbedingt nötige Informationen erfassen.
            if (pEinAustrittID > 0 && pMitarbeiterID > 0 && pContextMandantLohn != null)
            {
                // Filters by AMALMEinAustrittID instead of by period, and sorts by year
                // descending, then period descending. The first row is therefore the newest across
                // all years. Example: rows at (Y, 12) and (Y+1, 2) give the end date of (Y+1, 2).
                // Unlike GetLetztesEndAbrechungsdatumPlusEins, no day is added.
                var _lohndatenMitarbeiter =
                    (from _lohndatenMitarbeiterAbrechnungsPeriode in pContextMandantLohn!.AMAMOLOLohndatenMitarbeiter.AsNoTracking().Include(_lohndatenMitarbeiterAbrechnungsPeriode => _lohndatenMitarbeiterAbrechnungsPeriode.LohndatenKopf.Periode)
                     where _lohndatenMitarbeiterAbrechnungsPeriode.LohndatenKopf.AMALKLohnlaufTyp == 10 && _lohndatenMitarbeiterAbrechnungsPeriode.AMALMEinAustrittID == pEinAustrittID && _lohndatenMitarbeiterAbrechnungsPeriode.AMAMIMitarbeiterID == pMitarbeiterID
                     orderby _lohndatenMitarbeiterAbrechnungsPeriode.AMAKJJahr descending, _lohndatenMitarbeiterAbrechnungsPeriode.AMAAPPeriodeID descending
                     select _lohndatenMitarbeiterAbrechnungsPeriode).ToList();

                var _lohndatenMitarbeiteroc = new ObservableCollection<AMAMOLOLohndatenMitarbeiter>(_lohndatenMitarbeiter);
                // Takes only the first, newest row. A missing AMAAPDatumBis yields
                // DateTime.MinValue instead of null.
                foreach (AMAMOLOLohndatenMitarbeiter _lohndatenMitarbeiterLoop in _lohndatenMitarbeiter)
                {
                    // Letztes Enddatum der Lohnabrechnungsperiode vorhanden.
                    _result = _lohndatenMitarbeiterLoop.LohndatenKopf.Periode.AMAAPDatumBis.GetValueOrDefault();
                    break;
                }
            }

            return _result;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw;
        }
    }
    #endregion

    #region Einzelne Lohndaten anzeigen
    /// <summary>
    /// Looks up the row whose year, period, lohnlauf number and employee ID equal those of the
    /// passed record. The lookup goes through AOMandantRepositoryCore.Select and not through the
    /// context's table directly. Null is returned when the context or record is null, when any of
    /// the four key values is zero or negative, or when nothing matches.
    /// </summary>
    public static AMAMOLOLohndatenMitarbeiter? SelectOne(AOMandantLohnContextCore? pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
    {
        try
        {
            if (pContextMandantLohn != null && pLohndatenMitarbeiter != null)
            {
                if (pLohndatenMitarbeiter.AMAKJJahr > 0 && pLohndatenMitarbeiter.AMAAPPeriodeID > 0 && pLohndatenMitarbeiter.AMALKLaufNr > 0 && pLohndatenMitarbeiter.AMAMIMitarbeiterID > 0)
                {
                    AOMandantRepositoryCore _dbMandantTable = new AOMandantRepositoryCore(pContextMandantLohn);

                    var _lohndatenMitarbeiter = _dbMandantTable.Select<AMAMOLOLohndatenMitarbeiter>(
                        one => one.AMAKJJahr == pLohndatenMitarbeiter.AMAKJJahr
                        && one.AMAAPPeriodeID == pLohndatenMitarbeiter.AMAAPPeriodeID
                        && one.AMALKLaufNr == pLohndatenMitarbeiter.AMALKLaufNr
                        && one.AMAMIMitarbeiterID == pLohndatenMitarbeiter.AMAMIMitarbeiterID
                        ).ToList();

                    // Returns the first matched row straight out of the loop; an empty list falls
                    // through to the null return.
                    foreach (AMAMOLOLohndatenMitarbeiter _lohndatenMitarbeiterLoop in _lohndatenMitarbeiter)
                    {
                        return _lohndatenMitarbeiterLoop;
                    }
                }
            }

            return null;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw;
        }
    }
    #endregion

    #region Alle Lohndaten der Lohnabrechnungsperiode anzeigen (ungefiltert).
    /// <summary>
    /// Returns one entry per distinct combination of year, period and QST canton code. It takes
    /// QST-liable rows with a positive QST ID in the given year, up to and including pBisPeriodeID.
    /// The canton code comes from the linked MitarbeiterQST. Only the group keys are selected, so
    /// many employees in the same canton and period collapse into one entry. Example: rows for
    /// cantons A and B in period 1 and for canton A in period 3 give three entries, (1, A), (1, B)
    /// and (3, A), in that order. A null context or a non-positive year returns an empty list.
    /// </summary>
    public static List<AALStrukMonatQSTKanton> SelectAlleLohnabrechnungGroupByQSTKanton(AOMandantLohnContextCore? pContextMandantLohn, int pKalenderjahr, int pBisPeriodeID)
    {
        var _result = new List<AALStrukMonatQSTKanton>();

        try
        {
            if (pContextMandantLohn != null && pKalenderjahr > 0)
            {
                var _grouped = from _lohndatenMitarbeiter in pContextMandantLohn!.AMAMOLOLohndatenMitarbeiter.AsNoTracking()
                                   .Include(m => m.MitarbeiterQST).AsNoTracking()
                                   .Include(k => k.LohndatenKopf).AsNoTracking()

                               where _lohndatenMitarbeiter.AMAKJJahr == pKalenderjahr && _lohndatenMitarbeiter.AMAAPPeriodeID <= pBisPeriodeID && _lohndatenMitarbeiter.AMAMQQSTID > 0 && _lohndatenMitarbeiter.AMALMQSTPlichtig == true
                               group _lohndatenMitarbeiter by new { _lohndatenMitarbeiter.AMAKJJahr, _lohndatenMitarbeiter.AMAAPPeriodeID, _lohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD } into s

                               orderby s.Key.AMAKJJahr, s.Key.AMAAPPeriodeID, s.Key.AMAMQSTKantonCD

                               select s.Key;

                // ToList runs the grouped query once, and each key is then copied into a new
                // AALStrukMonatQSTKanton, keeping the sort order of year, period and canton.
                foreach (var _lohndatenMitarbeiterLoop in _grouped.ToList())
                {
                    var _strukMonatQSTKanton = new AALStrukMonatQSTKanton();
                    _strukMonatQSTKanton.Lohnjahr = _lohndatenMitarbeiterLoop.AMAKJJahr;
                    _strukMonatQSTKanton.PeriodeID = _lohndatenMitarbeiterLoop.AMAAPPeriodeID;
                    _strukMonatQSTKanton.QSTKanton = _lohndatenMitarbeiterLoop.AMAMQSTKantonCD;

                    _result.Add(_strukMonatQSTKanton);
                    _strukMonatQSTKanton = null;
                }
            }

            return _result;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw;
        }
    }
    #endregion
}

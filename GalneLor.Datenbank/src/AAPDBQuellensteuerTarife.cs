/*
 * Reads and maintains withholding-tax tariff rows (AAPMOQuellensteuerTarife), keyed by year,
 * canton code and ID. Each method either uses a context supplied by the caller or opens its own
 * from AALGlobal.GLDatenbankApplikationConnectionString. The main path is SelectTarifSatz, which
 * turns year, canton, QST code and taxable income into an amount and a percentage. It tries the
 * exact income band first, then the same code with its last letter swapped between Y and N by
 * QSTCodeChageKirchensteuer, then the highest band of either code. Insert takes its new ID from
 * SelectHoechsteQSTID, so that maximum is read just before the row is added. Most methods log
 * failures through AALGlobalLog and rethrow; SelectTarifSatz and QSTCodeChageKirchensteuer log and
 * return what they have so far.
 */
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;


namespace GalneLor.Datenbank
{
    /// <summary>
    /// Holds no state: every member is static and works on the context passed in or on one it
    /// creates and disposes itself.
    /// </summary>
    public class AAPDBQuellensteuerTarife
    {


        #region SelectOne()
        /// <summary>
        /// Looks up a row by year, canton code and AAPQTID taken from the passed tariff object.
        /// Returns the first hit, or null when the context is null or nothing matches.
        /// </summary>
        public static AAPMOQuellensteuerTarife SelectOne(AOApplikationContextCore pContextApplikation, AAPMOQuellensteuerTarife pQuellensteuerTarif)
        {
            try
            {
                if (pContextApplikation != null)
                {
                    AOApplikationRepositoryCore QuellensteuerTarifApplikationRepository = new AOApplikationRepositoryCore(pContextApplikation);
                    // The repository query is materialized with ToList, so every matching row is
                    // loaded before the loop below picks one.
                    List<AAPMOQuellensteuerTarife> QuellensteuerTarifListe = QuellensteuerTarifApplikationRepository.Select<AAPMOQuellensteuerTarife>(one =>  one.AAPKJJahr == pQuellensteuerTarif.AAPKJJahr && one.AAPQTKantonCD == pQuellensteuerTarif.AAPQTKantonCD && one.AAPQTID == pQuellensteuerTarif.AAPQTID).ToList();

                    // The loop returns on its first element, so it acts as first-or-null; with
                    // several matches, the order is whatever the query yields.
                    foreach (AAPMOQuellensteuerTarife item in QuellensteuerTarifListe)
                    {
                        return item;
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.Message, true, "");
                throw ex;
            }
        }
        #endregion SelectOne()

        #region QSTCodeChageKirchensteuer()
        /// <summary>
        /// Swaps the trailing Y/N of a three-character code, e.g. "A0Y" becomes "A0N" and "B1N"
        /// becomes "B1Y". Null, empty, other lengths, or a third character that is neither "Y" nor
        /// "N" come back unchanged.
        /// </summary>
        public static string QSTCodeChageKirchensteuer(string pQSTCode)
        {
            string _toReturn = pQSTCode;

            try
            {
                if (!string.IsNullOrEmpty(pQSTCode))
                {
                    //--- Die Länge muss 3 Zeichen haben und das letzte auch Y oder N sein.
                    //    Nur so kann davon ausgegangen werden, dass es mit ja/nein-Kirchensteuer ist.
                    if (pQSTCode.Length == 3)
                    {
                        // Substring(2, 1) is the third character; the comparison is
                        // case-sensitive, so a lowercase "y" or "n" leaves the code as it is.
                        if (pQSTCode.Substring(2, 1) == "Y")
                        {
                            _toReturn = pQSTCode.Substring(0, 2) + "N";
                        }
                        else
                        if (pQSTCode.Substring(2, 1) == "N")
                        {
                            _toReturn = pQSTCode.Substring(0, 2) + "Y";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the input code is returned unchanged; the length
                // check keeps the Substring calls within the string.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
            }

            return _toReturn;
        }
        #endregion

        #region SelectTarifSatz()
        /// <summary>
        /// Returns a new output object in every case. When the input is null, the year is not
        /// positive, or the canton or code is empty, nothing is written to it, and
        /// FehlerBeimTariflesen.Error keeps the output type's default.
        /// </summary>
        public static AALStrukQSTTarifErmittlung_OUT SelectTarifSatz(AALStrukQSTTarifErmittlung_IN pQSTTarifErmittlung_IN)
        {
            AALStrukQSTTarifErmittlung_OUT _toReturn = new AALStrukQSTTarifErmittlung_OUT();

            try
            {
                if (pQSTTarifErmittlung_IN != null)
                {
                    if (pQSTTarifErmittlung_IN.Kalenderjahr > 0
                        && !string.IsNullOrEmpty(pQSTTarifErmittlung_IN.KantonCD)
                        && !string.IsNullOrEmpty(pQSTTarifErmittlung_IN.QSTCode))
                    {
                        // Opens its own context for this lookup; it is disposed when the block
                        // ends, so the caller needs no open connection.
                        using (AOApplikationContextCore QuellensteuerContextApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                        {
                            AOApplikationContextCore.CheckDbConnectionOpen(QuellensteuerContextApplikation);
                            // Computed once up front because stages two and four use the swapped
                            // code; for a code that cannot be swapped, those stages repeat stages
                            // one and three with the same code.
                            var _qSTCodeKirchsteuerGewechselt = QSTCodeChageKirchensteuer(pQSTTarifErmittlung_IN.QSTCode);

                            //--- Zuerst wird versucht eine passende Steuerzeile zu holen. Dies jedoch ohne den Steuerbetrag auszusortieren. 
                            //    Wird ein Tarif rausgesucht wird versucht das erste Tarif mit ja/nein-Kirchensteuer zu holen
                            AAPMOQuellensteuerTarife _quellensteuer = QuellensteuerContextApplikation.AAPMOQuellensteuerTarife.Where
                                                                        (
                                                                            w => w.AAPKJJahr == pQSTTarifErmittlung_IN.Kalenderjahr
                                                                              && w.AAPQTKantonCD == pQSTTarifErmittlung_IN.KantonCD
                                                                              && w.AAPQTCode == pQSTTarifErmittlung_IN.QSTCode
                                                                              && w.AAPQTSteuerbaresEinkommenAb <= pQSTTarifErmittlung_IN.SteuerbaresEinkommen
                                                                              && w.AAPQTSteuerbaresEinkommenBis > pQSTTarifErmittlung_IN.SteuerbaresEinkommen
                                                                        ).FirstOrDefault();

                            // Set once any stage finds a row; each later stage runs only while it
                            // is still false. Stage one treats bands as half-open [Ab, Bis): for
                            // income 5000, a row 4000–5000 does not match but a row 5000–6000
                            // does.
                            bool steuerErlaubt = false;

                            if (_quellensteuer != null)
                            {
                                // Null amount or percentage become 0, so a matching row with both
                                // null still yields 0 and Error false.
                                _toReturn.SteuerBetrag = _quellensteuer.AAPQTSteuerBetrag ?? 0;
                                _toReturn.SteuerProzent = _quellensteuer.AAPQTSteuerProzent ?? 0;
                                _toReturn.FehlerBeimTariflesen.Error = false;
                                steuerErlaubt = true;
                            }

                            // Second stage: the same band search with the Y/N-swapped code.
                            if (!steuerErlaubt)
                            {
                                _quellensteuer = QuellensteuerContextApplikation.AAPMOQuellensteuerTarife.Where
                                                        (
                                                            w => w.AAPKJJahr == pQSTTarifErmittlung_IN.Kalenderjahr
                                                              && w.AAPQTKantonCD == pQSTTarifErmittlung_IN.KantonCD
                                                              && w.AAPQTCode == _qSTCodeKirchsteuerGewechselt
                                                              && w.AAPQTSteuerbaresEinkommenAb <= pQSTTarifErmittlung_IN.SteuerbaresEinkommen
                                                              && w.AAPQTSteuerbaresEinkommenBis > pQSTTarifErmittlung_IN.SteuerbaresEinkommen
                                                        ).FirstOrDefault();

                                if (_quellensteuer != null)
                                {
                                    _toReturn.SteuerBetrag = _quellensteuer.AAPQTSteuerBetrag ?? 0;
                                    _toReturn.SteuerProzent = _quellensteuer.AAPQTSteuerProzent ?? 0;
                                    _toReturn.FehlerBeimTariflesen.Error = false;
                                    steuerErlaubt = true;
                                }
                            }

                            if (!steuerErlaubt)
                            {
                                // Third stage: ignores income and takes the row with the largest
                                // Bis for the original code, to cover incomes above the last band.
                                AAPMOQuellensteuerTarife _quellensteuerBis = QuellensteuerContextApplikation.AAPMOQuellensteuerTarife.Where
                                            (
                                                w => w.AAPKJJahr == pQSTTarifErmittlung_IN.Kalenderjahr
                                                  && w.AAPQTKantonCD == pQSTTarifErmittlung_IN.KantonCD
                                                  && w.AAPQTCode == pQSTTarifErmittlung_IN.QSTCode
                                            ).OrderByDescending(o => o.AAPQTSteuerbaresEinkommenBis).FirstOrDefault();

                                if (_quellensteuerBis != null)
                                {
                                    // Income at or above that top Bis uses the top row; e.g. top
                                    // Bis 100000 and income 150000 uses its values. A lower income
                                    // means it lies below the first band or in a gap, because
                                    // stage one found nothing.
                                    if (pQSTTarifErmittlung_IN.SteuerbaresEinkommen >= _quellensteuerBis.AAPQTSteuerbaresEinkommenBis)
                                    {
                                        _toReturn.SteuerBetrag = _quellensteuerBis.AAPQTSteuerBetrag ?? 0;
                                        _toReturn.SteuerProzent = _quellensteuerBis.AAPQTSteuerProzent ?? 0;
                                        _toReturn.FehlerBeimTariflesen.Error = false;
                                        steuerErlaubt = true;
                                    }
                                    else
                                    {
                                        // Setting Error here does not stop stage four, since
                                        // steuerErlaubt is still false and that stage can reset
                                        // Error to false.
                                        _toReturn.FehlerBeimTariflesen.Error = true;
                                    }
                                }
                            }

                            if (!steuerErlaubt)
                            {
                                // Fourth stage: the same top-band fallback with the swapped code.
                                AAPMOQuellensteuerTarife _quellensteuerBis = QuellensteuerContextApplikation.AAPMOQuellensteuerTarife.Where
                                            (
                                                w => w.AAPKJJahr == pQSTTarifErmittlung_IN.Kalenderjahr
                                                  && w.AAPQTKantonCD == pQSTTarifErmittlung_IN.KantonCD
                                                  && w.AAPQTCode == _qSTCodeKirchsteuerGewechselt
                                            ).OrderByDescending(o => o.AAPQTSteuerbaresEinkommenBis).FirstOrDefault();

                                if (_quellensteuerBis != null)
                                {
                                    if (pQSTTarifErmittlung_IN.SteuerbaresEinkommen >= _quellensteuerBis.AAPQTSteuerbaresEinkommenBis)
                                    {
                                        _toReturn.SteuerBetrag = _quellensteuerBis.AAPQTSteuerBetrag ?? 0;
                                        _toReturn.SteuerProzent = _quellensteuerBis.AAPQTSteuerProzent ?? 0;
                                        _toReturn.FehlerBeimTariflesen.Error = false;
                                        steuerErlaubt = true;
                                    }
                                    else
                                    {
                                        _toReturn.FehlerBeimTariflesen.Error = true;
                                    }
                                }
                            }

                            // Covers the case where no row exists at all for either code, because
                            // stages three and four then leave Error untouched.
                            if (!steuerErlaubt)
                            {
                                _toReturn.FehlerBeimTariflesen.Error = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Database errors are logged but not rethrown; the caller gets whatever the output
                // held at that point.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
            }

            return _toReturn;
        }
        #endregion SelectTarifSatz()

        #region SelectAll()
        /// <summary>
        /// Returns all rows for one year and canton as a new collection; when the context is null,
        /// the result is empty rather than null.
        /// </summary>
        public static ObservableCollection<AAPMOQuellensteuerTarife> SelectAll(AOApplikationContextCore pContextApplikation, int pJahr, string pKanton)
        {
            ObservableCollection<AAPMOQuellensteuerTarife> _toReturn = new ObservableCollection<AAPMOQuellensteuerTarife>();

            try
            {
                if (pContextApplikation != null)
                {
                    // AsNoTracking means the returned entities are not tracked by this context, so
                    // edits to them are not saved through it without attaching them first.
                    _toReturn = new ObservableCollection<AAPMOQuellensteuerTarife>(pContextApplikation.AAPMOQuellensteuerTarife.AsNoTracking().Where(whereClause => whereClause.AAPKJJahr == pJahr && whereClause.AAPQTKantonCD == pKanton).ToList());
                    return _toReturn;
                }
                else
                {
                    return _toReturn;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.Message, true, "");
                throw ex;
            }
        }
        #endregion SelectAll()

        #region SelectGroupBy()
        /// <summary>
        /// Lists the cantons that have tariffs for a year, each resolved to an ASYMOKantone record
        /// in the configured user language from the system database.
        /// </summary>
        public static ObservableCollection<ASYMOKantone> SelectGroupBy(AOApplikationContextCore pContextApplikation, int pJahr)
        {
            ObservableCollection<ASYMOKantone> _toReturn = new ObservableCollection<ASYMOKantone>();

            try
            {
                if (pContextApplikation != null)
                {
                    // Full rows of the year are loaded into memory before the canton codes are
                    // projected and de-duplicated; the Distinct runs client-side.
                    List<string> _quellensteuerCode = pContextApplikation.AAPMOQuellensteuerTarife.AsNoTracking().Where(whereClause => whereClause.AAPKJJahr == pJahr).ToList().Select(s => s.AAPQTKantonCD).ToList().Distinct().ToList();

                    // Canton details live in a separate system database, so a second context is
                    // opened on its connection string and disposed after the loop.
                    using (AOSystemContextCore _contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                    {
                        AOSystemContextCore.CheckDbConnectionOpen(_contextSystem);

                        foreach (string item in _quellensteuerCode)
                        {
                            // Null codes are skipped, and codes that the lookup cannot resolve are
                            // dropped from the result without an error.
                            if (item != null)
                            {
                                ASYMOKantone? _quellensteuerSystem = ASYDBKantone.SelectOneFromListOrDB(_contextSystem, new ASYMOKantone() { ASYKAKantonCode = item }, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                                if (_quellensteuerSystem != null)
                                {
                                    _toReturn.Add(_quellensteuerSystem);
                                }
                            }
                        }
                    }
                }

                return _toReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw ex;
            }
        }
        #endregion SelectGroupBy()

        #region SelectHoechsteQSTID()
        /// <summary>
        /// Returns the highest AAPQTID in the year across all cantons, or 0 when the year has no
        /// rows or the context is null.
        /// </summary>
        public static int SelectHoechsteQSTID(AOApplikationContextCore pContextApplikation, AAPMOQuellensteuerTarife pQuellensteuerTarif)
        {
            int _toReturn = 0;

            try
            {
                if (pContextApplikation != null)
                {
                    // The count check comes first because Max on an empty int sequence throws
                    // InvalidOperationException. With IDs 3, 7 and 12 in the year, the result is
                    // 12.
                    if (pContextApplikation.AAPMOQuellensteuerTarife.Where(_qstTarif => _qstTarif.AAPKJJahr == pQuellensteuerTarif.AAPKJJahr
                                                             ).Select(_qstTarif => _qstTarif.AAPQTID).Count() > 0)
                    {
                        _toReturn = pContextApplikation.AAPMOQuellensteuerTarife.Where(_qstTarif => _qstTarif.AAPKJJahr == pQuellensteuerTarif.AAPKJJahr
                                                                                 ).Select(_qstTarif => _qstTarif.AAPQTID).Max();
                    }
                }

                return _toReturn;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw ex;
            }
        }
        #endregion SelectHoechsteQSTID()

        #region Insert()
        public static void Insert(AOApplikationContextCore pContextApplikation, AAPMOQuellensteuerTarife pQuellensteuerTarif)
        {
            // A null context or tariff makes the call do nothing, without logging.
            if (pContextApplikation != null && pQuellensteuerTarif != null)
            {
                try
                {
                    AOApplikationRepositoryCore BaumTarifHmRepository = new AOApplikationRepositoryCore(pContextApplikation);

                    // Overwrites any ID the caller set: with a current maximum of 12 the new row
                    // gets 13, and the first row of a year gets 1.
                    pQuellensteuerTarif.AAPQTID = SelectHoechsteQSTID(pContextApplikation, pQuellensteuerTarif) + 1;

                    BaumTarifHmRepository.Insert<AAPMOQuellensteuerTarife>(pQuellensteuerTarif);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                    throw ex;
                }
            }
        }
        #endregion Insert() 

        #region CheckExist()
        /// <summary>
        /// Reports whether tariffs exist for a year and, if a canton code is given, for that
        /// canton. A year of 0 or less returns false without querying.
        /// </summary>
        public static bool CheckExist(int pJahr, string pKantonCD = "")
        {
            int _id = 0;
            bool _toReturn = false;

            try
            {
                using (AOApplikationContextCore QuellensteuerContextApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    AOApplikationContextCore.CheckDbConnectionOpen(QuellensteuerContextApplikation);
                    AOApplikationRepositoryCore _applicationRepository = new AOApplikationRepositoryCore(QuellensteuerContextApplikation);

                    if (pJahr > 0)
                    {
                        if (!string.IsNullOrEmpty(pKantonCD))
                        {

                            // FirstOrDefault on an int projection yields 0 when nothing matches,
                            // so only a found ID above 0 counts as existing.
                            _id = QuellensteuerContextApplikation.AAPMOQuellensteuerTarife.Where
                                                              (
                                                                   one => one.AAPKJJahr == pJahr &&
                                                                          one.AAPQTKantonCD == pKantonCD
                                                              ).Select(s => s.AAPQTID).FirstOrDefault();
                        }
                        else //--- Prüfung nur die Jahre in der Datenbank
                        {
                            // Projects the year itself, which equals pJahr and is therefore
                            // positive whenever any row of that year exists.
                            _id = QuellensteuerContextApplikation.AAPMOQuellensteuerTarife.Where
                                                              (
                                                                   one => one.AAPKJJahr == pJahr
                                                              ).Select(s => s.AAPKJJahr).FirstOrDefault();
                        }

                        if (_id > 0)
                        {
                            _toReturn = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw ex;
            }

            return _toReturn;
        }
        #endregion CheckExist()

        #region InsertList()
        /// <summary>
        /// Passes the list to the repository unchanged; unlike Insert, no AAPQTID is assigned here.
        /// A null or empty list is skipped.
        /// </summary>
        public static void InsertList(AOApplikationContextCore pContextApplikation, List<AAPMOQuellensteuerTarife> pList)
        {
            try
            {
                if (pContextApplikation != null && pList != null && pList.Count > 0)
                {
                    AOApplikationRepositoryCore _QuellensteuerRepository = new AOApplikationRepositoryCore(pContextApplikation);
                    _QuellensteuerRepository.InsertList(pList);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw ex;
            }
        }
        #endregion InsertList()

        #region DoBulkCopy()
        /// <summary>
        /// Bulk-loads the list into the table AAPLOQuellensteuerTarife, which is named explicitly.
        /// pKeepNulls is forwarded to the repository, and an empty list opens no connection.
        /// </summary>
        public static void DoBulkCopy(bool pKeepNulls, List<AAPMOQuellensteuerTarife> pReader)
        {
            try
            {
                if (pReader.Count > 0)
                {
                    // The repository is built from the application connection string and disposed
                    // after the copy, independent of any caller context.
                    using (AOApplikationRepositoryCore QuellensteuerRepository = new AOApplikationRepositoryCore(AALGlobal.GLDatenbankApplikationConnectionString))
                    {
                        QuellensteuerRepository.DoBulkCopy<AAPMOQuellensteuerTarife>(pKeepNulls, pReader, "AAPLOQuellensteuerTarife");
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                throw ex;
            }
        }
        #endregion DoBulkCopy()

        #region LoeschenExecute()
        /// <summary>
        /// Removes every tariff row of one year and canton with a single SQL DELETE rather than
        /// loading entities.
        /// </summary>
        public static void LoeschenExecute(AOApplikationContextCore pContextApplikation, int pJahr, string pKantonCD)
        {
            try
            {
                AOApplikationRepositoryCore _QuellensteuerRepository = new AOApplikationRepositoryCore(pContextApplikation);

                // Apostrophes in the canton code are doubled so that they stay inside the quoted
                // SQL literal; the year is an int and is inserted as digits.
                string _sqlDeleteKantonJahr = $"Delete from AAPLOQuellensteuerTarife where AAPKJJahr={pJahr} and AAPQTKantonCD='{pKantonCD?.Replace("'", "''")}'";
                _QuellensteuerRepository.ExecuteCommand(_sqlDeleteKantonJahr, true);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw ex;
            }

        }
        #endregion LoeschenExecute()

        #region LoeschenExecute()
        /// <summary>
        /// Removes the rows of all cantons for the given year.
        /// </summary>
        public static void LoeschenExecute(AOApplikationContextCore pContextApplikation, int pJahr)
        {
            try
            {
                AOApplikationRepositoryCore _QuellensteuerRepository = new AOApplikationRepositoryCore(pContextApplikation);

                string _sqlDeleteKantonJahr = $"Delete from AAPLOQuellensteuerTarife where AAPKJJahr={pJahr}";
                _QuellensteuerRepository.ExecuteCommand(_sqlDeleteKantonJahr, true);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
                throw ex;
            }

        }
        #endregion LoeschenExecute()
    }
}

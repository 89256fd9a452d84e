/*
 * Static data-access helpers for the AMAMOLOMitarbeiterQSTKind rows of a mandant's payroll
 * context. Each row links an employee (AMAMIMitarbeiterID), a QST record (AMAMQQSTID) and a child
 * (AMAMKKindID), and AMAMIQSTMitarbeiterKindLaufNr numbers the rows within each employee and QST
 * pair. Reads go either straight to the context's DbSet without change tracking or through
 * AOMandantRepositoryCore. Insert derives the next running number from SelectHoechsteLaufNr, and
 * Update falls back to SelectOne to keep the creator fields of an existing row. Writers stamp the
 * history fields from ADBHistorie and clear the Mitarbeiter, MitarbeiterQST and Kind navigation
 * properties before handing an entity to the repository, and every catch block logs the base
 * exception through AALGlobalLog and rethrows.
 */
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Für die Verwendung der Objektinstanz AMAMOLMitarbeiterQSTKind (Daten PeridioenMitarbeiterKind)
    /// innerhalb der Datenbankschicht.
    /// </summary>
    public class AMADBLOMitarbeiterQSTKind
    {
        /// <summary>
        /// Prüft ob der Eintrag innerhalb der Relation existiert.
        /// </summary>
        /// <param name="pContextMandantLohn">Die Datenbankschnittstelle des aktuellen Mandanten im Lohnformat.</param>
        /// <param name="pMitarbeiterKind">Die Mitarbeiter-Stammdaten.</param>
        public static int Count(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterKind pMitarbeiterKind)
        {
            // Stays 0 when either argument is null, so callers cannot tell a null input from a key
            // that has no rows.
            int _anzahl = 0;

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterKind != null)
                {
                    // Counts the rows that match employee, QST and child. The QST id is read from
                    // the nested MitarbeiterQSTKind object, so that object must be set, while the
                    // employee and child ids come from pMitarbeiterKind itself. Selecting the
                    // running number before Count does not change the result, which is the number
                    // of matching rows.
                    _anzahl = pContextMandantLohn.AMAMOLOMitarbeiterQSTKind
                        .AsNoTracking()
                        .Where(whereKlausel =>
                            whereKlausel.AMAMIMitarbeiterID == pMitarbeiterKind.AMAMIMitarbeiterID &&
                            whereKlausel.AMAMQQSTID == pMitarbeiterKind.MitarbeiterQSTKind.AMAMQQSTID &&
                            whereKlausel.AMAMKKindID == pMitarbeiterKind.AMAMKKindID)
                        .Select(_lohndatenMitarbeiterQSTKind =>
                            _lohndatenMitarbeiterQSTKind.AMAMIQSTMitarbeiterKindLaufNr)
                        .Count();
                }
            }
            catch (Exception _ex)
            {
                // GetBaseException writes the innermost exception text, so the log shows the root
                // database error rather than an outer wrapper. The exception is then passed on to
                // the caller.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }

            return _anzahl;
        }


        public static int Count(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterKind pMitarbeiterKind, int pJahr, int pPeriodeID)
        {
            int _anzahl = 0;

            return _anzahl;
        }


        /// <summary>
        /// Selektiert basierend auf den 
        /// übergebenen Aufrufparameterinhalten den entsprechenden Eintrag aus der Relation 
        /// AMAMOLOMitarbeiterQSTKind.
        /// </summary>
        /// <param name="pContextMandantLohn">Die Datenbankschnittstelle des aktuellen Mandanten im Lohnformat.</param>
        /// <param name="pMitarbeiterQST">Die Merkmalsdaten eines Mitarbeiters.</param>
        /// <param name="pKindID">Die KindID eines Mitarbeiters.</param>
        public static AMAMOLOMitarbeiterQSTKind SelectOne(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOMitarbeiterQST pMitarbeiterQST, int pKindID)
        {
            try
            {
                // All three ids must be positive, otherwise no query runs and null is returned.
                // The repository result is materialized and its first element returned. No
                // ordering is applied, so when several rows match (with different running
                // numbers), the row chosen depends on the order in which the query yields them.
                if (pContextMandantLohn != null && pMitarbeiterQST != null &&
                    pMitarbeiterQST.AMAMIMitarbeiterID > 0 &&
                    pMitarbeiterQST.AMAMQQSTID > 0 && pKindID > 0)
                    foreach (AMAMOLOMitarbeiterQSTKind _tmpMitarbeiterQST in
                             new AOMandantRepositoryCore(pContextMandantLohn).Select<AMAMOLOMitarbeiterQSTKind>(one =>
                                 one.AMAMIMitarbeiterID == pMitarbeiterQST.AMAMIMitarbeiterID &&
                                 one.AMAMQQSTID == pMitarbeiterQST.AMAMQQSTID && one.AMAMKKindID == pKindID).ToList())
                        return _tmpMitarbeiterQST;

                return null;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }


        /// <summary>
        /// Selektiert basierend auf den 
        /// übergebenen Aufrufparameterinhalten den entsprechenden Eintrag aus der Relation 
        /// AMAMOLOMitarbeiterQSTKind.
        /// </summary>
        /// <param name="pContextMandantLohn">Die Datenbankschnittstelle des aktuellen Mandanten im Lohnformat.</param>
        /// <param name="pMitarbeiterQSTKind">Die Merkmalsdaten eines Mitarbeiters.</param>
        public static AMAMOLOMitarbeiterQSTKind SelectOne(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOMitarbeiterQSTKind pMitarbeiterQSTKind)
        {
            try
            {
                // Matches only employee and QST id and ignores the child id and running number, so
                // this returns the first row of that pair for any child. Update relies on this to
                // copy the creator fields when the passed object has none.
                if (pContextMandantLohn != null && pMitarbeiterQSTKind != null &&
                    pMitarbeiterQSTKind.AMAMIMitarbeiterID > 0 &&
                    pMitarbeiterQSTKind.AMAMQQSTID > 0)
                    foreach (AMAMOLOMitarbeiterQSTKind _tmpMitarbeiterQST in
                             new AOMandantRepositoryCore(pContextMandantLohn).Select<AMAMOLOMitarbeiterQSTKind>(one =>
                                 one.AMAMIMitarbeiterID == pMitarbeiterQSTKind.AMAMIMitarbeiterID &&
                                 one.AMAMQQSTID == pMitarbeiterQSTKind.AMAMQQSTID).ToList())
                        return _tmpMitarbeiterQST;

                return null;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }


        /// <summary>
        /// Selektiert Eintragungen in der Tabelle "AMAMOLOMitarbeiterQSTKind".
        /// </summary>
        /// <param name="pContextMandantLohn">Die Datenbankschnittstelle des aktuellen Mandanten im Lohnformat.</param>
        public static ObservableCollection<AMAMOLOMitarbeiterQSTKind> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Returned empty when the context is null or the table does not exist.
            ObservableCollection<AMAMOLOMitarbeiterQSTKind> _lohndatenMitarbeiterQSTKind = new();

            try
            {
                if (pContextMandantLohn != null)
                {
                    // TableExist is checked before querying, so a mandant database without this
                    // table yields an empty collection instead of a query error.
                    if (new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOMitarbeiterQSTKind>())
                    {
                        _lohndatenMitarbeiterQSTKind = new ObservableCollection<AMAMOLOMitarbeiterQSTKind>
                            (pContextMandantLohn.AMAMOLOMitarbeiterQSTKind.AsNoTracking().ToList());
                    }
                }
                return _lohndatenMitarbeiterQSTKind;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }


        /// <summary>
        /// Selektiert Einträge der Relation AMAMOLOMitarbeiterQSTKind anhand der Aufrufparameter.
        /// </summary>
        /// <param name="pContextMandantLohn">Die Datenbankschnittstelle des aktuellen Mandanten im Lohnformat.</param>
        /// <param name="pMitarbeiterQST">Die Merkmalsdaten</param>
        public static ObservableCollection<AMAMOLOMitarbeiterQSTKind> SelectAll(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterQST pMitarbeiterQST)
        {
            ObservableCollection<AMAMOLOMitarbeiterQSTKind> _lohndatenMitarbeiterQSTKind = new();

            try
            {
                if (pContextMandantLohn != null && pMitarbeiterQST != null)
                {
                    if (new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOMitarbeiterQSTKind>())
                    {
                        // Include loads each row's Kind navigation together with the row. Because
                        // of AsNoTracking the returned entities are detached, and changes to them
                        // reach the database only through Update or UpdateList.
                        _lohndatenMitarbeiterQSTKind = new ObservableCollection<AMAMOLOMitarbeiterQSTKind>                            
                            (pContextMandantLohn.AMAMOLOMitarbeiterQSTKind.Include(i => i.Kind)
                            .Where(w => w.AMAMIMitarbeiterID == pMitarbeiterQST.AMAMIMitarbeiterID &&
                                        w.AMAMQQSTID == pMitarbeiterQST.AMAMQQSTID)
                            .AsNoTracking().ToList());
                    }
                }
                return _lohndatenMitarbeiterQSTKind;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }


        /// <summary>
        /// Selektiert Einträge der Relation AMAMOLOMitarbeiterQSTKind anhand der Aufrufparameter.
        /// 
        /// <param name="pContextMandantLohn">Die Datenbankschnittstelle des aktuellen Mandanten im Lohnformat.</param>
        /// <param name="pMitarbeiterID">Die Mitarbeiter-ID</param>
        /// <param name="pKindID">Die Kind-ID</param>
        /// </summary>
        public static List<AMAMOLOMitarbeiterQSTKind> SelectAll(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, int pKindID)
        {
            List<AMAMOLOMitarbeiterQSTKind> _lohndatenMitarbeiterQSTKind = new();

            try
            {
                // Both ids must be positive; zero or negative values return an empty list without
                // querying. Unlike the QST overload, this filter spans all QST records of the
                // employee for that one child.
                if (pContextMandantLohn != null && pMitarbeiterID > 0 && pKindID > 0)
                {
                    if (new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOMitarbeiterQSTKind>())
                    {
                        _lohndatenMitarbeiterQSTKind = (pContextMandantLohn.AMAMOLOMitarbeiterQSTKind.Include(i => i.Kind)
                            .Where(w => w.AMAMIMitarbeiterID == pMitarbeiterID &&
                                        w.AMAMKKindID == pKindID)
                            .AsNoTracking().ToList()).ToList();
                    }
                }
                return _lohndatenMitarbeiterQSTKind;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }


        /// <summary>
        /// Selektiert die höchste Laufnummer für den innerhalb der "lohndbo" Datenbank enthaltenen Mitarbeitern.
        /// </summary>
        /// <param name="pContextMandantLohn">Die Datenbankschnittstelle des aktuellen Mandanten im Lohnformat.</param>
        /// <param name="pLohndatenMitarbeiterQSTKind">Der Merkmalsdatensatz eines Mitarbeiters.</param>
        public static int SelectHoechsteLaufNr(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOMitarbeiterQSTKind pLohndatenMitarbeiterQSTKind)
        {
            // Stays 0 for a null argument or for a pair without rows, which makes Insert start
            // numbering at 1.
            int _hoechsteLaufNr = 0;            

            try
            {
                if (pContextMandantLohn != null &&
                    pLohndatenMitarbeiterQSTKind != null)
                {
                    // Checks first for at least one matching row, because Max over an empty set of
                    // non-nullable ints throws; with no rows the result stays 0. Example: rows
                    // with running numbers 1, 2 and 5 for the employee and QST pair give 5.
                    if (pContextMandantLohn.AMAMOLOMitarbeiterQSTKind.AsNoTracking()
                            .Where(_item =>
                                    _item.AMAMIMitarbeiterID == pLohndatenMitarbeiterQSTKind.AMAMIMitarbeiterID &&
                                    _item.AMAMQQSTID == pLohndatenMitarbeiterQSTKind.AMAMQQSTID)
                            .Select(_item => _item.AMAMIQSTMitarbeiterKindLaufNr).Count() > 0)
                    {
                        // The highest number is taken per employee and QST pair across all
                        // children, not per child.
                        _hoechsteLaufNr = pContextMandantLohn.AMAMOLOMitarbeiterQSTKind.AsNoTracking()
                            .Where(_item =>
                                     _item.AMAMIMitarbeiterID == pLohndatenMitarbeiterQSTKind.AMAMIMitarbeiterID &&
                                     _item.AMAMQQSTID == pLohndatenMitarbeiterQSTKind.AMAMQQSTID)
                            .Select(_item => _item.AMAMIQSTMitarbeiterKindLaufNr).Max();
                    }
                }
                return _hoechsteLaufNr;
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
        }


        /// <summary>
        /// Updatet oder inserted einen Eintrag in der Datenbank.
        /// </summary>
        /// <param name="pContextMandantLohn">Die Datenbankschnittstelle des aktuellen Mandanten im Lohnformat.</param>
        /// <param name="pMitarbeiterKind">Die Mitarbeiter-Stammdaten.</param>
        /// <param name="pNeuModus">Flag: True = Wenn es sich um einen neu anzulegenden Relationseintrag handelt, false = Wenn der anzulegende Relationseintrag bereits existiert.</param>
        public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterKind pMitarbeiterKind, bool pNeuModus)
        {
            if(pContextMandantLohn != null)
            {
                // pMitarbeiterKind and its MitarbeiterQSTKind are used below without a null check,
                // so both must be set. Count logs and rethrows on a query failure, which ends this
                // method before any write.
                Count(pContextMandantLohn, pMitarbeiterKind);

                // pNeuModus alone decides the branch. True inserts with a newly derived running
                // number; false updates using the running number already on MitarbeiterQSTKind.
                if (pNeuModus)
                {
                    Insert(pContextMandantLohn, pMitarbeiterKind.MitarbeiterQSTKind);
                }
                else
                {
                    Update(pContextMandantLohn, pMitarbeiterKind.MitarbeiterQSTKind);
                }
            }
        }


        /// <summary>
        /// KINDER EINES MITARBEITERS und RELATION MITARBEITER-QST-KIND.
        /// Update der Tabelle "AMAMOLOMitarbeiterQSTKind".
        /// </summary>
        /// <param name="pContextMandantLohn">Die Datenbankschnittstelle des aktuellen Mandanten im Lohnformat.</param>
        /// <param name="pLohndatenMitarbeiterQSTKind">Der Merkmalsdatensatz eines Mitarbeiters.</param>
        public static void Update(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOMitarbeiterQSTKind pLohndatenMitarbeiterQSTKind, bool pAufrufAusMigrationDB = false)
        {
            // A null context or entity turns the whole update into a no-op, without logging.
            if (pContextMandantLohn != null &&
                pLohndatenMitarbeiterQSTKind != null)
            {
                try
                {
                    AOMandantRepositoryCore _aOMandantRepository = new(pContextMandantLohn);

                    // Without a positive employee id, QST id and running number, nothing is
                    // written and no error is raised.
                    if (pLohndatenMitarbeiterQSTKind.AMAMIMitarbeiterID > 0 &&
                        pLohndatenMitarbeiterQSTKind.AMAMQQSTID > 0 &&
                        pLohndatenMitarbeiterQSTKind.AMAMIQSTMitarbeiterKindLaufNr > 0)
                    {
                        // An object without a creator gets AHIErsteller and AHIErstellDatum from a
                        // stored row, so the update keeps the creation history instead of writing
                        // empty values.
                        if(String.IsNullOrEmpty(pLohndatenMitarbeiterQSTKind.AHIErsteller))
                        {
                            // SelectOne matches only employee and QST id, so the creator fields
                            // may come from another child's row of the same pair. If no row
                            // exists, the fields stay empty.
                            AMAMOLOMitarbeiterQSTKind? _sucheInitialeHistorie = SelectOne(pContextMandantLohn, pLohndatenMitarbeiterQSTKind);

                            if (_sucheInitialeHistorie != null)
                            {
                                pLohndatenMitarbeiterQSTKind.AHIErsteller = _sucheInitialeHistorie.AHIErsteller;
                                pLohndatenMitarbeiterQSTKind.AHIErstellDatum = _sucheInitialeHistorie.AHIErstellDatum;
                                _sucheInitialeHistorie = null;
                            }
                        }

                        // Historiefelder initialisieren
                        if (!pAufrufAusMigrationDB)
                        {
                            // Migration calls keep the change fields they bring. Otherwise
                            // AHIAenderer and AHIAenderungsDatum come from SetHistorieForUpdate,
                            // and a null result leaves them as they were.
                            ADBHistorie? _setHistorie = ADBHistorie.SetHistorieForUpdate();

                            if (_setHistorie != null)
                            {
                                pLohndatenMitarbeiterQSTKind.AHIAenderer = _setHistorie?.AHIAenderer;
                                pLohndatenMitarbeiterQSTKind.AHIAenderungsDatum = _setHistorie?.AHIAenderungsDatum;
                                _setHistorie = null;
                            }
                        }

                        // The navigation values are saved before being cleared, so the repository
                        // update receives the row without the related Mitarbeiter, QST and Kind
                        // objects. They are put back afterwards so the caller's object keeps its
                        // related data.
                        AMAMOLOMitarbeiterQSTKind? _fKLoeschen = pLohndatenMitarbeiterQSTKind.DeepClone<AMAMOLOMitarbeiterQSTKind>();
                        pLohndatenMitarbeiterQSTKind.Mitarbeiter = null;
                        pLohndatenMitarbeiterQSTKind.MitarbeiterQST = null;
                        pLohndatenMitarbeiterQSTKind.Kind = null;

                        _aOMandantRepository.Update(pLohndatenMitarbeiterQSTKind);
                        pLohndatenMitarbeiterQSTKind.Mitarbeiter = _fKLoeschen.Mitarbeiter;
                        pLohndatenMitarbeiterQSTKind.MitarbeiterQST = _fKLoeschen.MitarbeiterQST!;
                        pLohndatenMitarbeiterQSTKind.Kind = _fKLoeschen.Kind!;
                    }
                }
                catch (Exception _ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                    throw _ex;
                }
            }
        }


        /// <summary>
        /// Stamps the change fields on every item and then writes the whole list through the
        /// repository in one call. Unlike Update, it checks no ids, keeps the creator fields as
        /// given and leaves the navigation properties set. A null or empty list does nothing.
        /// </summary>
        public static void UpdateList(AOMandantLohnContextCore pContextMandantLohn,
            List<AMAMOLOMitarbeiterQSTKind> pListLohndatenMitarbeiterQSTKind)
        {
            if (pContextMandantLohn != null &&
                pListLohndatenMitarbeiterQSTKind != null && pListLohndatenMitarbeiterQSTKind.Count > 0)
            {
                try
                {
                    foreach (AMAMOLOMitarbeiterQSTKind _setHistorie in pListLohndatenMitarbeiterQSTKind)
                    {
                        // SetHistorieForUpdate is called once per item, so items may receive
                        // different change timestamps.
                        ADBHistorie? setHistorie = ADBHistorie.SetHistorieForUpdate();

                        if (setHistorie != null)
                        {
                            _setHistorie.AHIAenderer = setHistorie.AHIAenderer;
                            _setHistorie.AHIAenderungsDatum = setHistorie.AHIAenderungsDatum;
                            setHistorie = null;
                        }
                    }
                    AOMandantRepositoryCore _aOMandantRepository = new(pContextMandantLohn);
                    _aOMandantRepository.UpdateList(pListLohndatenMitarbeiterQSTKind);
                }
                catch (Exception _ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true);
                    throw _ex;
                }
            }
        }


        /// <summary>
        /// Inserted einen Eintrag in der Tabelle "AMAMOLOMitarbeiterQSTKind".
        /// </summary>
        /// <param name="pContextMandantLohn">Die Datenbankschnittstelle des aktuellen Mandanten im Lohnformat.</param>
        /// <param name="pMitarbeiterQSTKind">Der Merkmalsdatensatz des Mitarbeiters.</param>
        public static AMAMOLOMitarbeiterQSTKind Insert(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOMitarbeiterQSTKind pMitarbeiterQSTKind)
        {
            AMAMOLOMitarbeiterQSTKind? inserterMitarbeiterKinder = null;

            // Without a positive employee id and QST id, nothing is inserted and null is returned.
            if (pContextMandantLohn != null && pMitarbeiterQSTKind != null &&
                pMitarbeiterQSTKind.AMAMIMitarbeiterID > 0 &&
                pMitarbeiterQSTKind.AMAMQQSTID > 0)
            {
                try
                {
                    // The running number is the highest existing number for the pair plus one:
                    // existing 1, 2 and 5 give 6, and an empty pair gives 1. Numbering is per
                    // employee and QST pair, so all children of the same pair share one sequence.
                    AOMandantRepositoryCore aomandantRepository = new(pContextMandantLohn);

                    // Die Laufnummer wird nun hier anhand der jetzt im Kontext gültigen Daten dadurch ausgeführt, indem durch die beiden Parameter Mitarbeiter-ID und Quellsteuer-ID die höchste Laufnummer abgefragt wird und diese dann um 1 addiert wird.
                    pMitarbeiterQSTKind.AMAMIQSTMitarbeiterKindLaufNr = SelectHoechsteLaufNr(pContextMandantLohn, pMitarbeiterQSTKind) + 1;

                    // Creator and changer fields are all set from the same history object, so on
                    // insert the creation and change data match.
                    ADBHistorie _setHistorie = ADBHistorie.SetHistorieForInsert();
                    pMitarbeiterQSTKind.AHIErsteller = _setHistorie.AHIErsteller;
                    pMitarbeiterQSTKind.AHIErstellDatum = _setHistorie.AHIErstellDatum;
                    pMitarbeiterQSTKind.AHIAenderer = _setHistorie.AHIAenderer;
                    pMitarbeiterQSTKind.AHIAenderungsDatum = _setHistorie.AHIAenderungsDatum;
                    _setHistorie = null;

                    // The navigation properties are cleared and not restored. After this call the
                    // passed object has no Mitarbeiter, MitarbeiterQST or Kind, and callers who
                    // need them must reload.
                    pMitarbeiterQSTKind.Mitarbeiter = null;
                    pMitarbeiterQSTKind.MitarbeiterQST = null;
                    pMitarbeiterQSTKind.Kind = null;
                    // "Insert" inkl. Rückgabe des per Datenbank vergebenen PrimaryKey der Relation
                    inserterMitarbeiterKinder = aomandantRepository.Insert(pMitarbeiterQSTKind);
                }
                catch (Exception _ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                    throw _ex;
                }
            }

            // Null when the preconditions fail; otherwise the repository's insert result.
            return inserterMitarbeiterKinder;
        }


        /// <summary>
        /// Insert einer Liste der AMAMOLOMitarbeiterQSTKind-Klasse in die entsprechende Datenbanktabelle.
        /// </summary>
        /// <param name="pContextMandantLohn">Die Personaldatenbankschnittstelle.</param>
        /// <param name="pListLohndatenMitarbeiterQSTKind">Eine ObservableCollection der zu inserteder AMAMOLOMitarbeiterQSTKind-Klasse.</param>
        /// <param name="pSetHistorieFelder">Flag, legt fest ob die Standard-Historie Felder gesetzt werden sollen. Konnte im Ausnahmefall durch StoreDB auch mit dem Wert false angegeben werden. Standardmässig sollen Standard Historie Felder geschrieben werden. Ausnahmesituation StoreDB kommt false zum tragen.</param>
        public static void InsertList(AOMandantLohnContextCore pContextMandantLohn,
            List<AMAMOLOMitarbeiterQSTKind> pListLohndatenMitarbeiterQSTKind, bool pSetHistorieFelder = true)
        {
            try
            {
                if (pContextMandantLohn != null && pListLohndatenMitarbeiterQSTKind != null && pListLohndatenMitarbeiterQSTKind.Count > 0)
                {
                    // With pSetHistorieFelder false, the history fields are written as the items
                    // carry them. Unlike Insert, no running number is assigned here, so each
                    // item's AMAMIQSTMitarbeiterKindLaufNr is inserted as given.
                    if (pSetHistorieFelder)
                    {
                        // One history object serves the whole list, so every item receives the
                        // same creator, changer and timestamps.
                        ADBHistorie _setHistorie = ADBHistorie.SetHistorieForInsert();

                        foreach (AMAMOLOMitarbeiterQSTKind _setHistorieFelder in pListLohndatenMitarbeiterQSTKind)
                        {
                            _setHistorieFelder.Mitarbeiter = null;
                            _setHistorieFelder.MitarbeiterQST = null;
                            _setHistorieFelder.Kind = null;
                            _setHistorieFelder.AHIErsteller = _setHistorie.AHIErsteller;
                            _setHistorieFelder.AHIErstellDatum = _setHistorie.AHIErstellDatum;
                            _setHistorieFelder.AHIAenderer = _setHistorie.AHIAenderer;
                            _setHistorieFelder.AHIAenderungsDatum = _setHistorie.AHIAenderungsDatum;
                        }
                        _setHistorie = null;
                    }
                    else
                    {
                        // Navigation properties are cleared in both branches, so the insert is
                        // given only the rows themselves.
                        foreach (AMAMOLOMitarbeiterQSTKind _setHistorieFelder in pListLohndatenMitarbeiterQSTKind)
                        {
                            _setHistorieFelder.Mitarbeiter = null;
                            _setHistorieFelder.MitarbeiterQST = null;
                            _setHistorieFelder.Kind = null;
                        }
                    }

                    AOMandantRepositoryCore aOMandantRepository = new(pContextMandantLohn);

                    // If the table does not exist, the list is not inserted and no error is
                    // raised, even though the items were already modified above.
                    if (aOMandantRepository.TableExist<AMAMOLOMitarbeiterQSTKind>())
                    {
                        aOMandantRepository.InsertList(pListLohndatenMitarbeiterQSTKind);
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), false);
                throw _ex;
            }
        }


        /// <summary>
        /// Löschen eines Eintrags in der Datenbanktabelle "AMAMOLOMitarbeiterQSTKind".
        /// </summary>
        /// <param name="pContextMandantLohn">Die Datenbankschnittstelle des aktuellen Mandanten im Lohnformat.</param>
        /// <param name="pMitarbeiterQST">Der Merkmalsdatensatz des Mitarbeiters</param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterQST pMitarbeiterQST)
        {
            // Null arguments or non-positive ids make the delete a no-op.
            if (pContextMandantLohn != null && pMitarbeiterQST != null)
            {
                try
                {
                    AOMandantRepositoryCore _aOMandantRepository = new(pContextMandantLohn);

                    if (pMitarbeiterQST.AMAMIMitarbeiterID > 0 &&
                        pMitarbeiterQST.AMAMQQSTID > 0)
                    {
                        // Deletes every row of this employee and QST pair, across all children and
                        // running numbers.
                        _aOMandantRepository.DeleteWhere<AMAMOLOMitarbeiterQSTKind>(one =>
                            one.AMAMIMitarbeiterID == pMitarbeiterQST.AMAMIMitarbeiterID &&
                            one.AMAMQQSTID == pMitarbeiterQST.AMAMQQSTID);
                    }
                }
                catch (Exception _ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true);
                    throw _ex;
                }
            }
        }


        /// <summary>
        /// Löschen eines Eintrags in der Datenbanktabelle "AMAMOLOMitarbeiterQSTKind".
        /// </summary>
        /// <param name="pContextMandantLohn">Die Datenbankschnittstelle des aktuellen Mandanten im Lohnformat.</param>
        /// <param name="pMitarbeiterKind">Der Merkmalsdatensatz des Mitarbeiters</param>
        public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiterKind pMitarbeiterKind)
        {
            if (pContextMandantLohn != null && pMitarbeiterKind != null)
            {
                try
                {
                    AOMandantRepositoryCore _aOMandantRepository = new(pContextMandantLohn);

                    if (pMitarbeiterKind.AMAMIMitarbeiterID > 0 &&
                        pMitarbeiterKind.AMAMKKindID > 0)
                    {
                        // Deletes every row for this employee and child, across all QST records.
                        _aOMandantRepository.DeleteWhere<AMAMOLOMitarbeiterQSTKind>(one =>
                            one.AMAMIMitarbeiterID == pMitarbeiterKind.AMAMIMitarbeiterID &&
                            one.AMAMKKindID == pMitarbeiterKind.AMAMKKindID);
                    }
                }
                catch (Exception _ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true);
                    throw _ex;
                }
            }
        }


        /// <summary>
        /// Löschen eines Eintrags in der Datenbanktabelle "AMAMOLOMitarbeiterQSTKind".
        /// </summary>
        /// <param name="pContextMandantLohn">Die Datenbankschnittstelle des aktuellen Mandanten im Lohnformat.</param>
        /// <param name="pLohndatenMitarbeiterQSTKind">Die "AMAMOLOMitarbeiterQSTKind" Klasse.</param>
        public static AALStrukTest Loeschen(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOMitarbeiterQSTKind pLohndatenMitarbeiterQSTKind)
        {
            // This structure is not changed anywhere below, so callers always get Count null, Flag
            // false and an empty Message; failures show up as exceptions instead.
            AALStrukTest _strukTest = new()
            {
                Count = null,
                Flag = false,
                Message = String.Empty
            };

            try
            {
                if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore _aOMandantRepository = new(pContextMandantLohn);

                    // The entity has no null check, so a null argument raises a
                    // NullReferenceException here, which is logged and rethrown. Only the employee
                    // and QST ids are checked; the row removed is the one the repository's Delete
                    // identifies from the passed entity.
                    if (pLohndatenMitarbeiterQSTKind.AMAMIMitarbeiterID > 0 &&
                        pLohndatenMitarbeiterQSTKind.AMAMQQSTID > 0)
                    {
                        // Navigation properties are cleared before Delete so that the repository
                        // receives only this row. They are not restored afterwards.
                        pLohndatenMitarbeiterQSTKind.Mitarbeiter = null;
                        pLohndatenMitarbeiterQSTKind.MitarbeiterQST = null;
                        pLohndatenMitarbeiterQSTKind.Kind = null;

                        _aOMandantRepository.Delete(pLohndatenMitarbeiterQSTKind);
                    }
                }
            }
            catch (Exception _ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString());
                throw _ex;
            }
            return _strukTest;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using Microsoft.EntityFrameworkCore;

namespace GalneLor.Datenbank;

public class AMADBLOFinanzInstitutKonto
{
    public static string pWrgISOCode { get; set; }

    /// <summary>
    /// Liefert die Anzahl der Finanzinstitut Kontos (Kasse/Bar)
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <returns>Liefert die Anzahl der Finanzinstitut Kontos (Kasse/Bar)</returns>
    public static int CheckExistBar(AOMandantLohnContextCore pContextMandantLohn)
    {
        int _functionReturnValue = 0;

        try
        {
            if (pContextMandantLohn != null)
            {
                _functionReturnValue = (
                    from _finazInstitutKonto in pContextMandantLohn.AMAMOLOFinanzInstitutKonto.AsNoTracking()
                    where _finazInstitutKonto.AMAFIKAktiv == true
                          && _finazInstitutKonto.AMAFIKArtFinanzInstitutKonto == (int)AMAMOLOFinanzInstitutKonto.AMAMOEnumArtFinanzInstitutKonto.Bar
                    select _finazInstitutKonto.AMAFIKID
                ).Count();
            }

            return _functionReturnValue;
        }
        catch (Exception ex)
        {
            // Fehler Log
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            // Rethrowing with "throw ex" resets the stack trace to this method, so the log entry
            // written just before it is the place to look for the original trace.
            throw ex;
        }
    }

    /// <summary>
    /// Liefert die Anzahl der Finanzinstitut Kontos
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <param name="pFinanzInstitutKonto">Das Objekt AMAMOLOFinanzInstitutKonto das auf Vorkommen überprüft werden soll</param>
    /// <returns>Liefert die Anzahl der Finanzinstitut Kontos</returns>
    public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn,
                                 AMAMOLOFinanzInstitutKonto pFinanzInstitutKonto)
    {
        int _functionReturnValue = 0;

        try
        {
            if (pContextMandantLohn != null
                && pFinanzInstitutKonto != null)
            {
                _functionReturnValue = (
                    from _finazInstitutKonto in
                        pContextMandantLohn.AMAMOLOFinanzInstitutKonto.AsNoTracking()
                    where _finazInstitutKonto.AMAFIKID == pFinanzInstitutKonto.AMAFIKID
                    select _finazInstitutKonto.AMAFIKID
                ).Count();
            }

            return _functionReturnValue;
        }
        catch (Exception ex)
        {
            // Fehler Log
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }
    }

    /// <summary>
    /// Liefert die Anzahl der Finanzinstitut Kontos nach IsO Währungscode
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <param name="pWrgISOCode">Der ISO ISO Währungscode der auf Vorkommen überprüft werden soll</param>
    /// <returns>Liefert die Anzahl der Finanzinstitut Kontos</returns>
    public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn,
                                 string pWrgISOCode)
    {
        int _functionReturnValue = 0;

        try
        {
            // A null context or an empty currency code returns 0 without querying. The comparison
            // counts inactive accounts too.
            if (pContextMandantLohn != null
                && !string.IsNullOrEmpty(pWrgISOCode))
            {
                _functionReturnValue = (
                    from _finazInstitutKonto in
                        pContextMandantLohn.AMAMOLOFinanzInstitutKonto.AsNoTracking()
                    where _finazInstitutKonto.AMAFIKWrgISOCode == pWrgISOCode
                    select _finazInstitutKonto.AMAFIKID
                ).Count();
            }

            return _functionReturnValue;
        }
        catch (Exception ex)
        {
            // Fehler Log
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }
    }

    /// <summary>
    /// Liefert ein Objekt Ein / AMAMOLOFinanzInstitutKonto
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <param name="pFinanzInstitutKonto">Das AMAMOLOFinanzInstitutKonto Object wo die Eigenschaften ausgefüllt sein müssen</param>
    /// <returns>Liefert ein Objekt Ein / AMAMOLOFinanzInstitutKonto</returns>
    public static AMAMOLOFinanzInstitutKonto SelectOneInclude(AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOFinanzInstitutKonto pFinanzInstitutKonto)
    {
        try
        {
            if (pContextMandantLohn != null)
            {
                // The loop returns on the first match, so it acts as "first or null"; ToList loads
                // all matches even though only one is used. pFinanzInstitutKonto must not be null,
                // or the filter throws.
                foreach (var _objektOne in pContextMandantLohn.AMAMOLOFinanzInstitutKonto.AsNoTracking()
                             .Include(l => l.Hauptsitz).Where(one => one.AMAFIKID == pFinanzInstitutKonto.AMAFIKID
                                                                     && one.AMAFIKAktiv == true).ToList())
                {
                    _objektOne.DisplayText = GetTextZahlstelleUnternehmen(_objektOne);
                    return _objektOne;
                }
            }

            return null;
        }
        catch (Exception ex)
        {
            // Fehler Log
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }
    }

    /// <summary>
    /// Liefert ein Objekt Ein / AMAMOLOFinanzInstitutKonto
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <param name="pFinanzInstitutKonto">Das AMAMOLOFinanzInstitutKonto Object wo die Eigenschaften ausgefüllt sein müssen</param>
    /// <param name="pListFinanzInstitut">Das AMAMOLOFinanzInstitut als List per Referenz, wenn die Daten schon da sind!</param>
    /// <returns>Liefert ein Objekt Ein / AMAMOLOFinanzInstitutKonto</returns>
    public static AMAMOLOFinanzInstitutKonto SelectOne(AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOFinanzInstitutKonto pFinanzInstitutKonto, List<AMAMOLOFinanzInstitut> pListFinanzInstitut = null)
    {
        try
        {
            if (pContextMandantLohn != null)
            {
                // SelectOne does not filter on AMAFIKAktiv, so it also returns deactivated
                // accounts. SelectOneNurAktive is the variant that returns active accounts only.
                foreach (var _item in pContextMandantLohn.AMAMOLOFinanzInstitutKonto.AsNoTracking()
                             .Where(one => one.AMAFIKID == pFinanzInstitutKonto.AMAFIKID).ToList())
                {
                    // A head office number of zero or below means no head office is attached, and
                    // the display text is built without one.
                    if (_item.AMAFIBCNrHauptsitz > 0)
                    {
                        AMAMOLOFinanzInstitut _objectR = null;

                        // A list passed in that is empty is treated as missing, and the head
                        // office is loaded from the database instead of the list.
                        if (pListFinanzInstitut == null
                            || pListFinanzInstitut.Count == 0)
                        {
                            _objectR =
                                AMADBLOFinanzInstitut.SelectOne(pContextMandantLohn,
                                    new AMAMOLOFinanzInstitut() { AMAFIBCNrHauptsitz = _item.AMAFIBCNrHauptsitz });
                        }
                        else
                        {
                            _objectR = pListFinanzInstitut.Where(w => w.AMAFIBCNrHauptsitz == _item.AMAFIBCNrHauptsitz)
                                .FirstOrDefault();
                        }

                        if (_objectR != null)
                        {
                            // A deep copy is attached, so changes to the account's Hauptsitz do
                            // not change the shared list entry or the cached object.
                            _item.Hauptsitz = _objectR.DeepClone<AMAMOLOFinanzInstitut>();
                        }
                    }

                    _item.DisplayText = GetTextZahlstelleUnternehmen(_item);
                    return _item;
                }
            }

            return null;
        }
        catch (Exception ex)
        {
            // Fehler Log
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }
    }

    /// <summary>
    /// Liefert ein Objekt Ein / AMAMOLOFinanzInstitutKonto nur aktiven
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <param name="pFinanzInstitutKonto">Das AMAMOLOFinanzInstitutKonto Object wo die Eigenschaften ausgefüllt sein müssen</param>
    /// <returns>Liefert ein Objekt Ein / AMAMOLOFinanzInstitutKonto</returns>
    public static AMAMOLOFinanzInstitutKonto SelectOneNurAktive(AOMandantLohnContextCore pContextMandantLohn,
                                                                AMAMOLOFinanzInstitutKonto pFinanzInstitutKonto)
    {
        try
        {
            if (pContextMandantLohn != null)
            {
                // Returns the first active match or null. The head office is loaded separately and
                // deep-copied, so no Include is needed.
                foreach (var _item in
                    (from one in pContextMandantLohn.AMAMOLOFinanzInstitutKonto.AsNoTracking()
                    where one.AMAFIKID == pFinanzInstitutKonto.AMAFIKID
                          && one.AMAFIKAktiv == true
                    select one).ToList())
                {
                    if (_item.AMAFIBCNrHauptsitz > 0)
                    {
                        var _objectR = AMADBLOFinanzInstitut.SelectOne(pContextMandantLohn, new AMAMOLOFinanzInstitut() { AMAFIBCNrHauptsitz = _item.AMAFIBCNrHauptsitz });

                        if (_objectR != null)
                        {
                            _item.Hauptsitz = _objectR.DeepClone<AMAMOLOFinanzInstitut>();
                        }
                    }

                    _item.DisplayText = GetTextZahlstelleUnternehmen(_item);
                    return _item;
                }
            }

            return null;
        }
        catch (Exception ex)
        {
            // Fehler Log
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }
    }

    /// <summary>
    /// Liefert alle Kassen/Finanzinstitut Konotas für XML Finanzinstitut Kontos
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <returns>Liefert alle Kassen Konotas für XML Finanzinstitut Konotas</returns>
    public static ObservableCollection<AMAMOLOFinanzInstitutKonto> SelectAllForXML(
        AOMandantLohnContextCore pContextMandantLohn)
    {
        var _finanzinstitutKontos = new ObservableCollection<AMAMOLOFinanzInstitutKonto>();

        try
        {
            if (pContextMandantLohn != null
                && new AOMandantRepositoryCore(pContextMandantLohn).TableExist<AMAMOLOFinanzInstitutKonto>())
            {
                _finanzinstitutKontos = new ObservableCollection<AMAMOLOFinanzInstitutKonto>(
                    pContextMandantLohn.AMAMOLOFinanzInstitutKonto.AsNoTracking().ToList());
            }

            return _finanzinstitutKontos;
        }
        catch (Exception ex)
        {
            // Fehler Log
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Liefert alle Kassen/Finanzinstitut Konotas
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <returns>Liefert alle Kassen/Finanzinstitut Konotas</returns>
    public static ObservableCollection<AMAMOLOFinanzInstitutKonto> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
    {
        var _finanzinstitutKontos = new ObservableCollection<AMAMOLOFinanzInstitutKonto>();

        try
        {
            if (pContextMandantLohn != null)
            {
                foreach (var _item in pContextMandantLohn.AMAMOLOFinanzInstitutKonto.AsNoTracking()
                             .Include(l => l.Hauptsitz).ToList())
                {
                    _item.DisplayText = GetTextZahlstelleUnternehmen(_item);
                    _finanzinstitutKontos.Add(_item);
                }
            }

            return _finanzinstitutKontos;
        }
        catch (Exception ex)
        {
            // Fehler Log
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }
    }


    /// <summary>
    /// Liefert alle aktiven Finanzinstitute Konotas
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <returns>Liefert all aktiven Finanzinstitute Konotas</returns>
    public static ObservableCollection<AMAMOLOFinanzInstitutKonto> SelectAllAktiven(
        AOMandantLohnContextCore pContextMandantLohn)
    {
        try
        {
            var _finanzinstitutKontos = new ObservableCollection<AMAMOLOFinanzInstitutKonto>();

            if (pContextMandantLohn != null)
            {
                foreach (var _item in
                         pContextMandantLohn.AMAMOLOFinanzInstitutKonto
                             .AsNoTracking()
                             .Include(l => l.Hauptsitz)
                             .Where(w => w.AMAFIKAktiv == true)
                             .ToList())
                {
                    // Hauptsitz was already loaded by the Include, but it is replaced here by a
                    // deep copy from AMADBLOFinanzInstitut.SelectOne whenever that call finds one.
                    if (_item.AMAFIBCNrHauptsitz > 0)
                    {
                        var _objectR =
                            AMADBLOFinanzInstitut.SelectOne(pContextMandantLohn,
                                new AMAMOLOFinanzInstitut() { AMAFIBCNrHauptsitz = _item.AMAFIBCNrHauptsitz });

                        if (_objectR != null)
                        {
                            _item.Hauptsitz = _objectR.DeepClone<AMAMOLOFinanzInstitut>();
                        }
                    }

                    _item.DisplayText = GetTextZahlstelleUnternehmen(_item);
                    _finanzinstitutKontos.Add(_item);
                }
            }

            return _finanzinstitutKontos;
        }
        catch (Exception ex)
        {
            // Fehler Log
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }
    }

    /// <summary>
    /// Liefert alle aktiven Finanzinstitute Konotas inkl.Hauptsitzdaten
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <returns>Liefert all aktiven Finanzinstitute Konotas</returns>
    public static ObservableCollection<AMAMOLOFinanzInstitutKonto> SelectAllAktivenInklHauptsitz(
        AOMandantLohnContextCore pContextMandantLohn)
    {
        try
        {
            var _finanzinstitutKontos = new ObservableCollection<AMAMOLOFinanzInstitutKonto>();

            if (pContextMandantLohn != null)
            {
                // Only accounts with AMAFIKAktiv set are returned; inactive accounts are filtered
                // out.
                foreach (var _item in pContextMandantLohn.AMAMOLOFinanzInstitutKonto.AsNoTracking()
                             .Include(l => l.Hauptsitz).Where(w => w.AMAFIKAktiv == true).ToList())
                {
                    if (_item.AMAFIBCNrHauptsitz > 0)
                    {
                        var _objectR =
                            AMADBLOFinanzInstitut.SelectOne(pContextMandantLohn,
                                new AMAMOLOFinanzInstitut() { AMAFIBCNrHauptsitz = _item.AMAFIBCNrHauptsitz });

                        if (_objectR != null)
                        {
                            _item.Hauptsitz = _objectR.DeepClone<AMAMOLOFinanzInstitut>();
                        }
                    }

                    _item.DisplayText = GetTextZahlstelleUnternehmen(_item);
                    _finanzinstitutKontos.Add(_item);
                }
            }

            return _finanzinstitutKontos;
        }
        catch (Exception ex)
        {
            // Fehler Log
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }
    }

    /// <summary>
    /// Liefert alle Konten für bestimmte Banken
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <param name="pBCNrHauptsitz">Primayschlüssel vom Hauptsitz</param>
    /// <returns>Liefert alle Konten für bestimmte Banken</returns>
    public static ObservableCollection<AMAMOLOFinanzInstitutKonto> SelectAll(AOMandantLohnContextCore pContextMandantLohn,
        int pBCNrHauptsitz)
    {
        var _finanzinstitutKontos = new ObservableCollection<AMAMOLOFinanzInstitutKonto>();

        try
        {
            if (pContextMandantLohn != null)
            {
                foreach (var _item in pContextMandantLohn.AMAMOLOFinanzInstitutKonto.AsNoTracking()
                             .Include(l => l.Hauptsitz)
                             .Where(w => w.AMAFIBCNrHauptsitz == pBCNrHauptsitz
                                         && w.AMAFIKAktiv == true).ToList())
                {
                    _item.DisplayText = GetTextZahlstelleUnternehmen(_item);
                    _finanzinstitutKontos.Add(_item);
                }
            }
        }
        catch (Exception ex)
        {
            // Fehler Log
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }

        return _finanzinstitutKontos;
    }

    /// <summary>
    /// Liefert alle Kassen/Finanzinstitut Konotas
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <returns>Liefert alle Kassen/Finanzinstitut Konotas</returns>
    public static ObservableCollection<AMAMOLOFinanzInstitutKonto> SelectAllBar(
        AOMandantLohnContextCore pContextMandantLohn)
    {
        var _finanzinstitutKontos = new ObservableCollection<AMAMOLOFinanzInstitutKonto>();

        try
        {
            if (pContextMandantLohn != null)
            {
                // The sort runs in memory after ToList, and the name filter for Bar is the literal
                // 2. Unlike the other lists, no DisplayText is set here.
                foreach (var _item in pContextMandantLohn.AMAMOLOFinanzInstitutKonto.AsNoTracking()
                             .Include(l => l.Hauptsitz)
                             .Where(w => w.AMAFIKArtFinanzInstitutKonto == (int)AMAMOLOFinanzInstitutKonto.AMAMOEnumArtFinanzInstitutKonto.Bar && w.AMAFIKAktiv == true).ToList()
                             .OrderBy(o => o.AMAFIKKontoBezeichnung))
                {
                    _finanzinstitutKontos.Add(_item);
                }
            }
        }
        catch (Exception ex)
        {
            // Fehler Log
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }

        return _finanzinstitutKontos;
    }

    /// <summary>
    /// Liefert eine Nummer für den nächste Finanzinstitut Kontos ID ein
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <param name="pFinanzInstitutKonto">Das AMAMOLOFinanzInstitutKonto Object wo die Eigenschaften ausgefüllt sein müssen</param>
    /// <returns>Liefert eine Nummer für den nächste Finanzinstitut Kontos ID ein</returns>
    public static int SelectHoechsteID(AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOFinanzInstitutKonto pFinanzInstitutKonto)
    {
        // This start value is returned when the table is empty or the context is null. Insert adds
        // one to it, so numbering begins at 100001.
        int _functionReturnValue = 100000;

        try
        {
            if (pContextMandantLohn != null)
            {
                // Überprüfen ob min. ein Datensatz vorhanden ist
                // Wenn nicht, dann nummer mit dem Anfangswert der im Datenbankmodel steht
                // verwenden
                if ((from _object in
                        pContextMandantLohn.AMAMOLOFinanzInstitutKonto
                       select _object.AMAFIKID).Count() > 0)
                {
                    _functionReturnValue = (from _object in
                        pContextMandantLohn.AMAMOLOFinanzInstitutKonto
                                            select _object.AMAFIKID).Max();
                }
            }

            return _functionReturnValue;
        }
        catch (Exception ex)
        {
            // Fehler Log
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }
    }

    /// <summary>
    /// Einfügen oder Updatem, in Abhängigkeit von Objekt Neu wird verwendet, oder wird der Datensatz angelegt oder upgedated
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <param name="pFinanzInstitutKonto">Das AMAMOLOFinanzInstitutKonto Object wo die Eigenschaften ausgefüllt sein müssen</param>
    /// <param name="pNeuModus">True = Neu oder False = Update</param>
    public static void InsertOderUpdate(AOMandantLohnContextCore pContextMandantLohn,
                                        AMAMOLOFinanzInstitutKonto pFinanzInstitutKonto, bool pNeuModus)
    {
        if (pContextMandantLohn != null)
        {
            if (pNeuModus)
            {
                Insert(pContextMandantLohn, pFinanzInstitutKonto);
            }
            else
            {
                Update(pContextMandantLohn, pFinanzInstitutKonto);
            }
        }
    }

    /// <summary>
    /// Aktualisiert den Finanzinstitutskonto- Datensatz
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <param name="pFinanzInstitutKonto">Das AMAMOLOFinanzInstitutKonto Object wo die Eigenschaften ausgefüllt sein müssen</param>
    /// <param name="pAufrufAusMigrationDB">
    /// Wenn True, dann ADBHistorie wird nicht ausgeführt. Dient
    /// für den Migrationslauf, siehe AMADBMigration
    /// </param>
    public static void Update(AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOFinanzInstitutKonto pFinanzInstitutKonto, bool pAufrufAusMigrationDB = false)
    {
        if (pContextMandantLohn != null
            && pFinanzInstitutKonto != null)
        {
            try
            {
                var _mandantMO = new AOMandantRepositoryCore(pContextMandantLohn);

                // Update only saves when both the account ID and the head office number are
                // greater than zero; otherwise the call does nothing and raises no error.
                if (pFinanzInstitutKonto.AMAFIKID > 0
                    && pFinanzInstitutKonto.AMAFIBCNrHauptsitz > 0)
                {
                    // If the caller did not carry over the creator fields, they are reloaded from
                    // the stored row so the update does not blank them. Since SelectOneNurAktive
                    // only finds active rows, an inactive account keeps an empty creator here.
                    if (string.IsNullOrEmpty(pFinanzInstitutKonto.AHIErsteller))
                    {
                        var _objectR = SelectOneNurAktive(pContextMandantLohn, pFinanzInstitutKonto);

                        if (_objectR != null)
                        {
                            pFinanzInstitutKonto.AHIErsteller = _objectR.AHIErsteller;
                            pFinanzInstitutKonto.AHIErstellDatum = _objectR.AHIErstellDatum;
                            _objectR = null;
                        }
                    }

                    // During a migration run the change history is left as supplied and not
                    // restamped with the current user and time.
                    if (!pAufrufAusMigrationDB)
                    {
                        // Historie von der Datentabelle setzen (Bearbeitung)
                        var _historie = ADBHistorie.SetHistorieForUpdate();
                        if (_historie != null)
                        {
                            pFinanzInstitutKonto.AHIAenderer = _historie.AHIAenderer;
                            pFinanzInstitutKonto.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                            _historie = null;
                        }
                    }

                    // Hauptsitz is cleared for the same reason as on insert: only the foreign key
                    // is written, not the head office entity.
                    pFinanzInstitutKonto.Hauptsitz = null;

                    _mandantMO.Update(pFinanzInstitutKonto);
                }
            }
            catch (Exception ex)
            {
                // Fehler Log
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }
    }

    /// <summary>
    /// Neuanlage Finanzinstitutskonto- Datensatz
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <param name="pFinanzInstitutKonto">Das AMAMOLOFinanzInstitutKonto Object wo die Eigenschaften ausgefüllt sein müssen</param>
    /// <returns>Liefert das neu erstellte AMAMOLOFinanzInstitutKonto Object in der Datenbank</returns>
    public static AMAMOLOFinanzInstitutKonto Insert(AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOFinanzInstitutKonto pFinanzInstitutKonto)
    {
        AMAMOLOFinanzInstitutKonto _insertObject = null;

        // Insert needs a head office number greater than zero; otherwise nothing is written and
        // null is returned.
        if (pContextMandantLohn != null
            && pFinanzInstitutKonto != null
            && pFinanzInstitutKonto.AMAFIBCNrHauptsitz > 0)
        {
            try
            {
                var _mandantMO = new AOMandantRepositoryCore(pContextMandantLohn);
                // The new ID is the current highest ID plus one. With an empty table
                // SelectHoechsteID returns 100000, so the first account gets 100001; with a
                // highest ID of 100007 the next gets 100008. Two inserts that read the maximum at
                // the same time can compute the same ID.
                pFinanzInstitutKonto.AMAFIKID = SelectHoechsteID(pContextMandantLohn, pFinanzInstitutKonto) + 1;

                // Historie von der Datentabelle setzen (Neuanlage)
                var _historie = ADBHistorie.SetHistorieForInsert();
                pFinanzInstitutKonto.AHIErsteller = _historie.AHIErsteller;
                pFinanzInstitutKonto.AHIErstellDatum = _historie.AHIErstellDatum;
                pFinanzInstitutKonto.AHIAenderer = _historie.AHIAenderer;
                pFinanzInstitutKonto.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                _historie = null;

                // Hauptsitz is cleared before saving, so only the foreign key AMAFIBCNrHauptsitz
                // is stored and the attached head office object is not inserted or modified with
                // the account.
                pFinanzInstitutKonto.Hauptsitz = null;

                _insertObject = _mandantMO.Insert(pFinanzInstitutKonto);
            }
            catch (Exception ex)
            {
                // Fehler Log
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }
        }

        return _insertObject;
    }

    /// <summary>
    /// Liste von Datensätze in der Datentabelle einfügen
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <param name="pListFinanzInstitutKonto">Liste von Datensätze für die Datentabelle</param>
    /// <param name="pSetHistorieFelder">
    /// Ein Boolischer Wert ob die ADB-Historiefelder der List
    /// Elemente neu gesetzt werden sollen
    /// </param>
    public static void InsertList(AOMandantLohnContextCore pContextMandantLohn,
        List<AMAMOLOFinanzInstitutKonto> pListFinanzInstitutKonto, bool pSetHistorieFelder = true)
    {
        try
        {
            if (pContextMandantLohn != null
                && pListFinanzInstitutKonto != null
                && pListFinanzInstitutKonto.Count > 0)
            {
                // All list entries get the same history values, taken once, so they share one
                // creator and one timestamp. With pSetHistorieFelder false, the values already on
                // the entries are kept.
                if (pSetHistorieFelder)
                {
                    // Historie von der Datentabelle setzen
                    var _historie = ADBHistorie.SetHistorieForInsert();
                    foreach (var _item in pListFinanzInstitutKonto)
                    {
                        _item.AHIErsteller = _historie.AHIErsteller;
                        _item.AHIErstellDatum = _historie.AHIErstellDatum;
                        _item.AHIAenderer = _historie.AHIAenderer;
                        _item.AHIAenderungsDatum = _historie.AHIAenderungsDatum;
                    }

                    _historie = null;
                }

                // The IDs on the list entries are used as given; no new ID is assigned here,
                // unlike in Insert.
                var _mandantPO = new AOMandantRepositoryCore(pContextMandantLohn);
                // Insert is skipped silently when the table does not exist yet, so this can be
                // called before the schema is fully created.
                if (_mandantPO.TableExist<AMAMOLOFinanzInstitutKonto>() == true)
                {
                    _mandantPO.InsertList(pListFinanzInstitutKonto);
                }
            }
        }
        catch (Exception ex)
        {
            // Fehler Log
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false);
            throw ex;
        }
    }

    /// <summary>
    /// Löschen Finanzinstitutskonto- Datensatz
    /// </summary>
    /// <param name="pContextMandantLohn">Der aktuelle Mandant Datenbank Context Lohn/Finanz (AOMandantLohnContextCore)</param>
    /// <param name="pFinanzInstitutKonto">Das AMAMOLOFinanzInstitutKonto Object wo die Eigenschaften ausgefüllt sein müssen</param>
    public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn,
        AMAMOLOFinanzInstitutKonto pFinanzInstitutKonto)
    {
        int _anzFinanzInstitutKonto = 0;
        bool _boolLoeschen = true;

        try
        {
            if (pContextMandantLohn != null && pFinanzInstitutKonto != null)
            {
                var _mandantPO = new AOMandantRepositoryCore(pContextMandantLohn);

                // An ID of zero or below is treated as an unsaved account, and nothing is deleted
                // or deactivated.
                if (pFinanzInstitutKonto.AMAFIKID > 0)
                {
                    // The reference checks run in a fixed order and stop at the first hit, so
                    // later, costlier checks are skipped once deletion is ruled out.
                    if (_mandantPO.Count<AMAMOLOMitarbeiterAuszahlung>
                                                (one => one.AMAFIKID == pFinanzInstitutKonto.AMAFIKID) > 0)
                    {
                        _boolLoeschen = false;
                    }

                    // Übernahme aus Auszahlung zu Lohndaten
                    if (_boolLoeschen == true)
                    {
                        if (_mandantPO.Count<AMAMOLOLohndatenMitarbeiterAuszahlung>
                            (one => one.AMAFIKID == pFinanzInstitutKonto.AMAFIKID) > 0)
                        {
                            _boolLoeschen = false;
                        }
                    }

                    if (_boolLoeschen == true)
                    {
                        // Only advances paid out from this cash box or bank account (type
                        // Vorschuss) block deletion; other types that point at it do not.
                        if (_mandantPO.Count<AMAMOLOMitarbeiterVorschuss>(one => one.AMAFIKID == pFinanzInstitutKonto.AMAFIKID
                                && one.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Vorschuss) > 0)
                        {
                            _boolLoeschen = false;
                        }
                    }

                    if (_boolLoeschen == true)
                    {
                        if (AMADBLOZahlungsAuftrag.CheckExistFinanzInstitutKonto(pContextMandantLohn,
                                pFinanzInstitutKontoID: pFinanzInstitutKonto.AMAFIKID) > 0)
                        {
                            _boolLoeschen = false;
                        }
                    }

                    if (_boolLoeschen == true)
                    {
                        // The reversal count is kept in _anzFinanzInstitutKonto, but it is only
                        // compared against zero; a count of one and a count of many both lead to
                        // deactivation.
                        _anzFinanzInstitutKonto =
                            AMADBLOAuszahlungStorno.CheckExistFinanzInstitutKonto(pContextMandantLohn,
                                pFinanzInstitutKontoID: pFinanzInstitutKonto.AMAFIKID);

                        if (_anzFinanzInstitutKonto > 0)
                        {
                            _boolLoeschen = false;
                        }
                    }

                    if (_boolLoeschen == true)
                    {
                        // The navigation to the head office is cleared before deleting, so the
                        // head office row is not part of the delete.
                        pFinanzInstitutKonto.Hauptsitz = null;

                        _mandantPO.Delete(pFinanzInstitutKonto);
                    }
                    else
                    {
                        // An account still referenced by payouts, payroll payouts, cash or bank
                        // advances, payment orders or reversals is only deactivated, so those
                        // records keep a valid account ID. Update runs the full history and
                        // Hauptsitz handling, and SaveChanges persists the flag here.
                        pFinanzInstitutKonto.AMAFIKAktiv = false;
                        Update(pContextMandantLohn: pContextMandantLohn, pFinanzInstitutKonto: pFinanzInstitutKonto);
                        pContextMandantLohn.SaveChanges();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Fehler Log
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            throw ex;
        }
    }

    /// <summary>
    /// Liefert den Text der Kasse-/Finanzinstitut- Kontos
    /// </summary>
    /// <param name="pFinanzInstitutKonto">Das AMAMOLOFinanzInstitutKonto Object wo die Eigenschaften ausgefüllt sein müssen</param>
    /// <returns>Liefert den Text der Kasse-/Finanzinstitut- Kontos</returns>
    public static string GetTextZahlstelleUnternehmen(AMAMOLOFinanzInstitutKonto pFinanzInstitutKonto)
    {
        string _result = string.Empty;

        if (pFinanzInstitutKonto != null)
        {
            // Kassen - Art
            if (pFinanzInstitutKonto.AMAFIKArtFinanzInstitutKonto == (int)AMAMOLOFinanzInstitutKonto.AMAMOEnumArtFinanzInstitutKonto.Bar)
            {
                if (!string.IsNullOrEmpty(pFinanzInstitutKonto.AMAFIKKontoBezeichnung))
                {
                    _result = pFinanzInstitutKonto.AMAFIKKontoBezeichnung;
                }
                else
                {
                    _result = AOResource.TXT_in + " " + AOResource.COM_FinanzInstitutKontoArt_Bar;
                }

                // The currency code is appended even when it is null or empty, so the text then
                // ends in " - ".
                _result = _result + " - " + pFinanzInstitutKonto.AMAFIKWrgISOCode;
            }
            // Banken - Art
            else if (pFinanzInstitutKonto.AMAFIKArtFinanzInstitutKonto ==
                     (int)AMAMOLOFinanzInstitutKonto.AMAMOEnumArtFinanzInstitutKonto.Konto)
            {
                _result = AOResource.TXT_IBAN + " " + pFinanzInstitutKonto.AMAFIKIBAN;

                if (!string.IsNullOrEmpty(pFinanzInstitutKonto.AMAFIKKontoBezeichnung))
                {
                    _result = _result + " - " + pFinanzInstitutKonto.AMAFIKKontoBezeichnung;
                }

                _result = _result + " - " + pFinanzInstitutKonto.AMAFIKWrgISOCode;
            }
        }

        return _result;
    }
}

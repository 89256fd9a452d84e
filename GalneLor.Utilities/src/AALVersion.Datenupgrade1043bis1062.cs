/*
 * Brings a payroll client database forward through a series of numbered data-upgrade steps. Each
 * step is a static method that opens its own AOMandantLohnContextCore on
 * AALGlobal.GLDatenbankMandantConnectionString, makes sure the connection is open, repairs or
 * defaults column values, and saves. Two write styles appear. Entities loaded through the AMADB
 * helper classes are changed in memory and passed back through their Update method with the same
 * context before SaveChanges. Column backfills go straight to the database as UPDATE statements
 * through ExecuteSqlRaw. Many steps only touch values that are still NULL, and every step catches
 * any exception and rethrows it to its caller.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalneLor.Utilities
{
    public static partial class AALVersion
    {
        #region UPGRADE Version_1043

        /// <summary>
        /// Upgrade von AgroOfice.NET - 1043 - Core
        /// </summary>
        /// <param name="pMandant"></param>
        public static void Version_1043_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                // The context is created inside the try, so the using block disposes it before an
                // exception reaches the catch; the same layout repeats in every step below.
                using (AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    #region DB-Verbindung öffnen

                    // Öffnen DB-Verbindung (falls nicht vorhanden);
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_context);

                    #endregion

                    #region Einstellungen: Art der Auszahlung

                    // Every Mitarbeiter row is loaded, but only rows whose AMAMIArtDerLohnzahlung
                    // is 20 and which have no AMAMIArtDerAuszahlung yet are given 10. Rows already
                    // holding a value are never overwritten, so a second run changes nothing here.
                    List<AMAMOLOMitarbeiter> _listMitarbeiter = new List<AMAMOLOMitarbeiter>(AMADBLOMitarbeiter.SelectAllForXML(_context));
                    if (_listMitarbeiter != null && _listMitarbeiter.Count > 0)
                    {
                        foreach (AMAMOLOMitarbeiter _itemMitarbeiter in _listMitarbeiter)
                        {
                            if (_itemMitarbeiter.AMAMIArtDerLohnzahlung == 20 && _itemMitarbeiter.AMAMIArtDerAuszahlung == null)
                            {
                                _itemMitarbeiter.AMAMIArtDerAuszahlung = 10;
                                // Only changed rows are passed to Update; they share the one
                                // context that is saved once after all three sections.
                                AMADBLOMitarbeiter.Update(_context, _itemMitarbeiter, true);
                            }
                        }
                    }

                    #endregion

                    #region Einstellungen: Berechnungsmodell Quellensteuer

                    List<AMAMOLOMandantQST> _listMandantQST = new List<AMAMOLOMandantQST>(AMADBLOMandantQST.SelectAllForXML(_context));
                    if (_listMandantQST != null && _listMandantQST.Count > 0)
                    {
                        foreach (AMAMOLOMandantQST _itemMandantQST in _listMandantQST)
                        {
                            // Only records without a calculation model get one, so models chosen
                            // before this step are kept.
                            if (_itemMandantQST.AMAMQBerechnungsModellTyp == null)
                            {

                                #region Berechnungsmodell Quellensteuer zuordnen

                                // The canton code is trimmed before each comparison, and the
                                // comparison is exact and case-sensitive. " GE " becomes "GE" and
                                // gets model 20, while "ge" or any code other than the five listed
                                // gets 10.
                                if (_itemMandantQST.AMAMQQSTKantonCD.Trim() == "FR" || _itemMandantQST.AMAMQQSTKantonCD.Trim() == "GE" || _itemMandantQST.AMAMQQSTKantonCD.Trim() == "TI" || _itemMandantQST.AMAMQQSTKantonCD.Trim() == "VD" || _itemMandantQST.AMAMQQSTKantonCD.Trim() == "VS")
                                {
                                    _itemMandantQST.AMAMQBerechnungsModellTyp = 20;
                                }
                                else
                                {
                                    _itemMandantQST.AMAMQBerechnungsModellTyp = 10;
                                }

                                #endregion

                                // Update is reached only for records that just received a model;
                                // records that already had one are not touched.
                                AMADBLOMandantQST.Update(_context, _itemMandantQST, true);
                            }
                        }
                    }

                    #endregion

                    #region Einstellungen: Weitere Felder bei entsprechender Beschäftigung (nur GE und VD)

                    List<AMAMOLOMitarbeiterQST> _listMitarbeiterQST = new List<AMAMOLOMitarbeiterQST>(AMADBLOMitarbeiterQST.SelectAllForXML(_context));
                    if (_listMitarbeiterQST != null && _listMitarbeiterQST.Count > 0)
                    {
                        foreach (AMAMOLOMitarbeiterQST _itemMitarbeiterQST in _listMitarbeiterQST)
                        {
                            // Only rows with AMAMQSTWeitereBeschaeftigungJN exactly true are
                            // processed; false and null both skip the row. The two extra fields
                            // are filled independently, each only while still null.
                            if (_itemMitarbeiterQST.AMAMQSTWeitereBeschaeftigungJN == true)
                            {
                                if (_itemMitarbeiterQST.AMAMQSTWeitereAGArbeitspensumNichtBestimmbar == null)
                                {
                                    _itemMitarbeiterQST.AMAMQSTWeitereAGArbeitspensumNichtBestimmbar = false;
                                }
                                if (_itemMitarbeiterQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp == null)
                                {
                                    _itemMitarbeiterQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp = 0;
                                }

                                // The row is updated whenever the flag is true, even if both
                                // fields already held values.
                                AMADBLOMitarbeiterQST.Update(_context, _itemMitarbeiterQST, true);
                            }
                        }
                    }

                    #endregion

                    // Speichern Datensätze
                    _context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Rethrows to the caller, so a failure in any section ends the step before
                // SaveChanges is reached.
                throw ex;
            }
        }

        #endregion

        #region UPGRADE Version_1044

        /// <summary>
        /// Upgrade von AgroOfice.NET - 1044 - Core
        /// </summary>
        /// <param name="pMandant"></param>
        public static void Version_1044_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                #region Setzen der Informationen - Überprüfen, ob "AustraegeDrittenAbzugAufLohnausweis", "AustraegeDrittenTextAbzugAufLohnausweis" in die Tabelle "AMALOLohnart" bereits vorhanden
                // Einstellung: "Abzüge kumulierte Spalte 6 und 9 im QST-Abzug berücksichtigen"

                using (AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    #region DB-Verbindung öffnen

                    // Öffnen DB-Verbindung (falls nicht vorhanden);
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_context);

                    #endregion

                    // Setzen der potentiellen Felder "AustraegeDrittenAbzugAufLohnausweis", "AustraegeDrittenTextAbzugAufLohnausweis"
                    string _lohnausweisZiffer = AOUTools.EnumToDescription(AMAMOLOLohnart.AMAMOEnumLohnausweisZiffer.OhneAuswahl);

                    // 300 = LAL_SATZBESTIMMUNG_FESTSATZ_MIT_KATEGORIE
                    string _stringsqlKommandoUpdate1 = "Update AMALOLohnart set AMALAQSTSatzbestimmungsTyp=300";
                    // ExecuteSqlRaw turns {0} into a database parameter bound to the description
                    // text of OhneAuswahl, so the text is compared as a value rather than pasted
                    // into the SQL.
                    _stringsqlKommandoUpdate1 += " where AMALALohnAusweis={0}";
                    _stringsqlKommandoUpdate1 += " and AMALAQSTPflichtig=1";
                    _stringsqlKommandoUpdate1 += " and AMALAQSTSatzbestimmungsTyp IS NULL";
                    // The statement runs on the database immediately, independent of SaveChanges.
                    // The IS NULL condition leaves rows that already have a Satzbestimmungs type
                    // unchanged.
                    _context.Database.ExecuteSqlRaw(_stringsqlKommandoUpdate1, _lohnausweisZiffer ?? string.Empty);

                    // 100 = LAL_SATZBESTIMMUNG_STANDARD_TARIFCODE
                    string _stringsqlKommandoUpdate2 = "Update AMALOLohnart set AMALAQSTSatzbestimmungsTyp=100";
                    // This is the complement of the first statement: QST-liable rows whose
                    // Lohnausweis value differs from the OhneAuswahl text get 100. The two
                    // conditions are disjoint and both require a NULL type, so their order does
                    // not matter. A row whose AMALALohnAusweis is NULL satisfies neither = nor <>
                    // in SQL and keeps a NULL type.
                    _stringsqlKommandoUpdate2 += " where AMALALohnAusweis<>{0}";
                    _stringsqlKommandoUpdate2 += " and AMALAQSTPflichtig=1";
                    _stringsqlKommandoUpdate2 += " and AMALAQSTSatzbestimmungsTyp IS NULL";
                    _context.Database.ExecuteSqlRaw(_stringsqlKommandoUpdate2, _lohnausweisZiffer ?? string.Empty);

                    // 10 = LAL_AUSSCHEIDUNG_AUSLANDTAGE_AUTOMATISCH
                    string _stringsqlKommandoUpdate3 = "Update AMALOLohnart set AMALAQSTAusscheidungAuslandtageTyp=10";
                    // This does not depend on the Lohnausweis value: every QST-liable row still
                    // without an Auslandtage type gets 10.
                    _stringsqlKommandoUpdate3 += " where AMALAQSTPflichtig=1";
                    _stringsqlKommandoUpdate3 += " and AMALAQSTAusscheidungAuslandtageTyp IS NULL";
                    _context.Database.ExecuteSqlRaw(_stringsqlKommandoUpdate3);

                    // Speichern Datensätze
                    _context.SaveChanges();
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Statements that already ran before a failure are not undone by this method; the
                // exception goes on to the caller.
                throw ex;
            }
        }

        #endregion

        #region UPGRADE Version_1045

        /// <summary>
        /// Upgrade von AgroOfice.NET - 1045 - Core
        /// </summary>
        /// <param name="pMandant"></param>
        public static void Version_1045_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                #region Setzen der Informationen - Überprüfen, ob "EsrErstelltTyp" in die Tabelle "AMALOQSTKorrekturErstellTyp" bereits vorhanden

                using (AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    #region DB-Verbindung öffnen

                    // Öffnen DB-Verbindung (falls nicht vorhanden);
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_context);

                    #endregion

                    // Fills a NULL AMAQKKorrekturErstellTyp with 0 on all AMALOQSTKorrektur rows
                    // in one statement. Rows with a value are left alone, so repeating the step
                    // has no effect.
                    string _stringsqlKommandoUpdate = "Update AMALOQSTKorrektur set AMAQKKorrekturErstellTyp=0";
                    _stringsqlKommandoUpdate += " where AMAQKKorrekturErstellTyp IS NULL";
                    // Sent to the database at once; the following SaveChanges only writes entity
                    // changes tracked by the context.
                    _context.Database.ExecuteSqlRaw(_stringsqlKommandoUpdate);

                    // Speichern Datensätze
                    _context.SaveChanges();
                }

                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region UPGRADE Version_1046

        /// <summary>
        /// Upgrade von AgroOfice.NET - 1046 - Core
        /// </summary>
        /// <param name="pMandant"></param>
        public static void Version_1046_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                #region Setzen der Informationen - korrigieren der falsch im Lohndatenkonto eingetragene Werte

                using (AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    #region DB-Verbindung öffnen

                    // Öffnen DB-Verbindung (falls nicht vorhanden);
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_context);

                    #endregion

                    #region Löschen Datensätze, weil beim ersten Mal falsch gelöscht

                    // Repository für die Datenbank vom Mandanten laden
                    AOMandantRepositoryCore _repositoryMandant = new AOMandantRepositoryCore(_context);

                    // Prüfen, ob Tabelle für den Mandanten vorhanden
                    if (_repositoryMandant.TableExist<AMAMOLOLohndatenMitarbeiter>() == true)
                    {
                        // The section is skipped entirely when TableExist reports the table as
                        // missing. Otherwise only head rows of Quellensteuer runs from the year
                        // 2020 onward are considered. AsNoTracking keeps the context from
                        // following changes to these rows on its own.
                        List<AMAMOLOLohndatenKopf> _listlohndatenKopf = _context.AMAMOLOLohndatenKopf.AsNoTracking()
                                                                                                .Where(w => w.AMALKLohnlaufTyp == (int)AMAMOLOLohnlauf.AMAMOEnumLohnlaufTyp.Quellensteuer
                                                                                                       && w.AMAKJJahr >= 2020)
                                                                                                .ToList();
                        // SaveChanges sits inside this check, so nothing is saved when no
                        // qualifying head row exists.
                        if (_listlohndatenKopf != null && _listlohndatenKopf.Count > 0)
                        {
                            foreach (AMAMOLOLohndatenKopf _itemLohndatenKopf in _listlohndatenKopf)
                            {
                                // For each head row, a separate query loads the QST lines with the
                                // same year, period and run number that use the tariff-code model
                                // and are still of line type TarifCodeSatz. For example, a head
                                // row for year 2021, period 4 and run 2 selects only lines
                                // carrying those three keys and both type values.
                                List<AMAMOLOLohndatenQST> _listLohndatenQST = _context.AMAMOLOLohndatenQST.AsNoTracking()
                                                                                                .Where(w => w.AMAKJJahr == _itemLohndatenKopf.AMAKJJahr
                                                                                                       && w.AMAAPPeriodeID == _itemLohndatenKopf.AMAAPPeriodeID
                                                                                                       && w.AMALKLaufNr == _itemLohndatenKopf.AMALKLaufNr
                                                                                                       && w.AMALAQSTBerechnungsModellTyp == (int)AMAMOLOQuellensteuer.AMAMOEnumBerechnungsModell.TarifCode
                                                                                                       && w.AMALAZeilenTyp == (int)AMAMOLOLohndatenQST.AMAMOEnumZeilenTyp.TarifCodeSatz)
                                                                                                .ToList();

                                if (_listLohndatenQST != null && _listLohndatenQST.Count > 0)
                                {
                                    foreach (AMAMOLOLohndatenQST _itemlohndatenQST in _listLohndatenQST)
                                    {
                                        // Retyping a line to QSTSatzKorrektur also takes it out of
                                        // the filter above, so a second run finds nothing left to
                                        // change.
                                        _itemlohndatenQST.AMALAZeilenTyp = (int)AMAMOLOLohndatenQST.AMAMOEnumZeilenTyp.QSTSatzKorrektur;
                                        // The lines were loaded without tracking, so the new
                                        // AMALAZeilenTyp can reach the database only through this
                                        // Update call; setting the property alone would not be
                                        // saved.
                                        AMADBLOLohndatenQST.Update(_context, _itemlohndatenQST, true);
                                    }
                                }
                            }

                            // Speichern Datensätze
                            _context.SaveChanges();
                        }
                    }

                    #endregion

                }

                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region UPGRADE Version_1047

        /// <summary>
        /// Upgrade von AgroOfice.NET - 1047 - Core
        /// </summary>
        /// <param name="pMandant"></param>
        public static void Version_1047_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                using (AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    #region DB-Verbindung öffnen

                    // Öffnen DB-Verbindung (falls nicht vorhanden);
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_context);

                    #endregion

                    #region Einstellung: "QST-Detailausdruck anzeigen" setzen

                    // Loads all MandantLohn records. A missing AMAMLQSTDetailAusgabeAktiv becomes
                    // false, while existing true or false values stay as they are.
                    List<AMAMOLOMandantLohn> _listMandantLohn = new List<AMAMOLOMandantLohn>(AMADBLOMandantLohn.SelectAll(_context));
                    if (_listMandantLohn != null && _listMandantLohn.Count > 0)
                    {
                        foreach (AMAMOLOMandantLohn _itemMandantLohn in _listMandantLohn)
                        {
                            if (_itemMandantLohn.AMAMLQSTDetailAusgabeAktiv == null)
                            {
                                _itemMandantLohn.AMAMLQSTDetailAusgabeAktiv = false;
                            }
                            // Update is called for every record, whether or not it was changed.
                            AMADBLOMandantLohn.Update(_context, _itemMandantLohn, true);
                        }
                    }

                    #endregion

                    // Speichern Datensätze
                    _context.SaveChanges();
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region UPGRADE Version_1049

        /// <summary>
        /// Upgrade von AgroOfice.NET - 1049 - Core
        /// </summary>
        /// <param name="pMandant"></param>
        public static void Version_1049_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                using (AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    #region DB-Verbindung öffnen

                    // Öffnen DB-Verbindung (falls nicht vorhanden);
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_context);

                    #endregion

                    #region Einstellung: Kirchensteuer berücksichtigen der Landeskirchen zuordnen

                    // An empty result needs no separate check here; it simply skips the loop.
                    List<AMAMOLOMandantQST> _listMandantQST = new List<AMAMOLOMandantQST>(AMADBLOMandantQST.SelectAllForXML(_context));
                    foreach (AMAMOLOMandantQST _itemMandantQST in _listMandantQST)
                    {
                        // The default table is fetched per record for that record's own year, so
                        // records of different years get the values valid for their year. Records
                        // of the same year fetch it again each time.
                        List<MandantQSTKantonLandeskircheVorgabeWerte> _listlandeskircheVorgabeWerte = AOUTools.GetListQSTLandeskircheVorgabeWerte(_itemMandantQST.AMAKJJahr);

                        if (_listlandeskircheVorgabeWerte != null && _listlandeskircheVorgabeWerte.Count > 0)
                        {
                            // Liste filtern nach dem Kanton (wir gehen von einem Datensatz nur aus => FirstOrDefault!!!)
                            MandantQSTKantonLandeskircheVorgabeWerte _landeskircheVorgabeWertFilter = _listlandeskircheVorgabeWerte.Where(w => w.QSTKanton == _itemMandantQST.AMAMQQSTKantonCD)?.FirstOrDefault();
                            // Matching is an exact string comparison on the canton code without
                            // trimming, and the first matching entry wins. A record with no entry
                            // for its canton is left untouched and not updated.
                            if (_landeskircheVorgabeWertFilter != null)
                            {
                                // All four church flags are overwritten from the defaults whatever
                                // they held before, so running the step again resets any later
                                // manual change.
                                _itemMandantQST.AMAMQEvangReformierteKircheAktiv = _landeskircheVorgabeWertFilter.Evangelisch_refomierte_Kirche;
                                _itemMandantQST.AMAMQRoemischKatholischeKircheAktiv = _landeskircheVorgabeWertFilter.Roemisch_katholische_Kirche;
                                _itemMandantQST.AMAMQChristKatholischeKircheAktiv = _landeskircheVorgabeWertFilter.Christ_katholische_Kirche;
                                _itemMandantQST.AMAMQIsraelitischeKultusgemeindeAktiv = _landeskircheVorgabeWertFilter.Israelitische_Kultusgemeinde;
                                AMADBLOMandantQST.Update(_context, _itemMandantQST, true);
                            }
                        }
                    }

                    #endregion

                    // Speichern Datensätze
                    _context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region UPGRADE Version_1050

        /// <summary>
        /// Upgrade von AgroOfice.NET - 1050 - Core
        /// </summary>
        /// <param name="pMandant"></param>
        public static void Version_1050_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                using (AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    #region DB-Verbindung öffnen

                    // Öffnen DB-Verbindung (falls nicht vorhanden);
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_context);

                    #endregion

                    #region Einstellungen: Berechnung Mitarbeiter bei unterjährigen Versicherungen bzw. unterjährigen Ein- und Austritten

                    // Only insurances of kind Berufsgenossenschaft are processed, together with
                    // their rows in AMAMOListVersicherungDetail.
                    List<AMAMOLOVersicherung> _listVersicherung = new List<AMAMOLOVersicherung>(AMADBLOVersicherung.SelectAll(_context, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Berufsgenossenschaft));
                    if (_listVersicherung != null && _listVersicherung.Count > 0)
                    {
                        foreach (AMAMOLOVersicherung _itemVersicherung in _listVersicherung)
                        {
                            if (_itemVersicherung.AMAMOListVersicherungDetail != null && _itemVersicherung.AMAMOListVersicherungDetail.Count > 0)
                            {
                                foreach (AMAMOLOVersicherungDetail _itemVersicherungDetail in _itemVersicherung.AMAMOListVersicherungDetail)
                                {
                                    // The contribution type decides which of the two method fields
                                    // is kept: type 1 keeps the Berechnungsmethode and clears the
                                    // ProRataMethode, and type 2 does the reverse.
                                    if (_itemVersicherungDetail.AMAVEDBVGBeitragsArt == 1)
                                    {
                                        #region Setzen "Berechnungsmethode"

                                        _itemVersicherungDetail.AMAVEDBVGProRataMethode = null;

                                        #endregion
                                    }
                                    else if (_itemVersicherungDetail.AMAVEDBVGBeitragsArt == 2)
                                    {
                                        #region Setzen "ProrataMethode"

                                        _itemVersicherungDetail.AMAVEDBVGBerechnungsmethode = null;
                                        // For example, a type-2 detail with ProRataMethode 0 and
                                        // Berechnungsmethode 5 ends with Berechnungsmethode null
                                        // and ProRataMethode set to ProzentualeBerechnung. A
                                        // type-2 detail with any nonzero ProRataMethode keeps it.
                                        if (_itemVersicherungDetail.AMAVEDBVGProRataMethode == null || _itemVersicherungDetail.AMAVEDBVGProRataMethode == 0)
                                        {
                                            _itemVersicherungDetail.AMAVEDBVGProRataMethode = (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGProRataMethode.ProzentualeBerechnung;
                                        }

                                        #endregion
                                    }

                                    // Reached for every detail, including those whose contribution
                                    // type is neither 1 nor 2; those are updated without any field
                                    // change.
                                    AMADBLOVersicherungDetail.Update(_context, _itemVersicherungDetail, true);
                                }
                            }
                        }
                    }

                    #endregion

                    // Speichern Datensätze
                    _context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Rethrows to the caller; the using block has already disposed the context at this
                // point.
                throw ex;
            }
        }

        #endregion

        #region UPGRADE Version_1051

        /// <summary>
        /// Upgrade von AgroOfice.NET - 1051 - Core
        /// </summary>
        /// <param name="pMandant"></param>
        public static void Version_1051_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                using (AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    #region DB-Verbindung öffnen

                    // Öffnen DB-Verbindung (falls nicht vorhanden);
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_context);

                    #endregion

                    #region Einstellungen: Lohnausweis Ziffer 15

                    // 40 = Bruttolohn Brutto
                    int artKorrekturBruttolohn = (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.KorrekturBruttolohn;

                    // Setzen der Daten bei Lohnarten, wo der Typ nicht "Bruttolohn Brutto" ist, auf "nicht Aktiv"
                    string _stringsqlKommandoUpdate1 = "Update AMALOLohnart set AMALALohnAusweisZiffer15Aktiv=0";
                    // Rows of type KorrekturBruttolohn are excluded, so their
                    // AMALALohnAusweisZiffer15Aktiv stays NULL after this statement. All other
                    // rows with a NULL flag become inactive.
                    _stringsqlKommandoUpdate1 += " where AMALALohnAusweisZiffer15Aktiv IS NULL";
                    _stringsqlKommandoUpdate1 += " and AMALALohnartTyp<>" + artKorrekturBruttolohn.ToString();
                    _context.Database.ExecuteSqlRaw(_stringsqlKommandoUpdate1);

                    // The four label statements, for the columns ending in DE, FR, IT and EN, turn
                    // NULL labels into empty strings and leave existing labels as they are.
                    string _stringsqlKommandoUpdate2 = "Update AMALOLohnart set AMALALohnAusweisZiffer15BezDE=''";
                    _stringsqlKommandoUpdate2 += " where AMALALohnAusweisZiffer15BezDE IS NULL";
                    _context.Database.ExecuteSqlRaw(_stringsqlKommandoUpdate2);

                    string _stringsqlKommandoUpdate3 = "Update AMALOLohnart set AMALALohnAusweisZiffer15BezFR=''";
                    _stringsqlKommandoUpdate3 += " where AMALALohnAusweisZiffer15BezFR IS NULL";
                    _context.Database.ExecuteSqlRaw(_stringsqlKommandoUpdate3);

                    string _stringsqlKommandoUpdate4 = "Update AMALOLohnart set AMALALohnAusweisZiffer15BezIT=''";
                    _stringsqlKommandoUpdate4 += " where AMALALohnAusweisZiffer15BezIT IS NULL";
                    _context.Database.ExecuteSqlRaw(_stringsqlKommandoUpdate4);

                    string _stringsqlKommandoUpdate5 = "Update AMALOLohnart set AMALALohnAusweisZiffer15BezEN=''";
                    _stringsqlKommandoUpdate5 += " where AMALALohnAusweisZiffer15BezEN IS NULL";
                    _context.Database.ExecuteSqlRaw(_stringsqlKommandoUpdate5);

                    // Zuordnen der Informationen für Checkbox "Für Lohnausweis C10: Korrekturzeile anzeigen"
                    AMAMOLOMandantLohn _mandantLohn = AMADBLOMandantLohn.SelectOneLight(_context, new AMAMOLOMandantLohn() { AMAMLMandantLohnID = 1 });
                    // The KTG correction is applied only when SelectOneLight returns the record
                    // with AMAMLMandantLohnID 1 and its AMAMLKTGAbzugAufLohnausweis is true; null
                    // or false skips it.
                    if (_mandantLohn != null)
                    {
                        if (_mandantLohn.AMAMLKTGAbzugAufLohnausweis == true)
                        {
                            int artAbzugStellvertretenderKTG = (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.AbzugStellvertretenderKTG;
                            int berechnungsTypLohnausweisSpalte10 = (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST;
                            int autogenStellvertretenderKTG = (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.KTG;

                            // The label text is read here, before the second block below clears it
                            // on the record.
                            string _abzugStellvertretenderKTG = _mandantLohn.AMAMLKTGTextAbzugAufLohnausweis;

                            // Setzen der Korrekturzeile für Lohnausweis C10 bei den Lohnarten "Abzug stellvertretender KTG"
                            string _stringsqlKommandoUpdate1Lohn = "Update AMALOLohnart";
                            // This statement runs after the generic ones. On matching rows it
                            // overrides the 0 the first statement may have written to
                            // Ziffer15Aktiv, and it replaces the empty labels written by the label
                            // statements.
                            _stringsqlKommandoUpdate1Lohn += " set AMALALohnAusweisZiffer15Aktiv=1";
                            _stringsqlKommandoUpdate1Lohn += ", AMALALohnAusweisZiffer15Art=1";
                            // The same {0} parameter feeds all four label columns, so each of them
                            // gets the one text taken from the record.
                            _stringsqlKommandoUpdate1Lohn += ", AMALALohnAusweisZiffer15BezDE={0}";
                            _stringsqlKommandoUpdate1Lohn += ", AMALALohnAusweisZiffer15BezFR={0}";
                            _stringsqlKommandoUpdate1Lohn += ", AMALALohnAusweisZiffer15BezIT={0}";
                            _stringsqlKommandoUpdate1Lohn += ", AMALALohnAusweisZiffer15BezEN={0}";
                            // A row is changed only when all three values match: Lohnart type
                            // AbzugStellvertretenderKTG, calculation type AutoGenVersicherungQST
                            // and auto-gen subtype KTG. Unlike the statements above, this one has
                            // no IS NULL guard and overwrites existing values.
                            _stringsqlKommandoUpdate1Lohn += " where AMALALohnartTyp=" + artAbzugStellvertretenderKTG.ToString();
                            _stringsqlKommandoUpdate1Lohn += " and AMALABerechnungsTyp=" + berechnungsTypLohnausweisSpalte10.ToString();
                            _stringsqlKommandoUpdate1Lohn += " and AMALABerechnungsAutoGenSubTyp=" + autogenStellvertretenderKTG.ToString();
                            // A null text on the record is sent as an empty string.
                            _context.Database.ExecuteSqlRaw(_stringsqlKommandoUpdate1Lohn, _abzugStellvertretenderKTG ?? string.Empty);
                        }
                    }

                    // Speichern Datensätze einfügen Korrekturzeilen => Lohnausweis C10
                    _context.SaveChanges();

                    // The flag is cleared only after the correction rows were written. A failure
                    // before this point leaves the flag true, and once it is cleared a later run
                    // no longer reapplies the correction.
                    if (_mandantLohn != null)
                    {
                        if (_mandantLohn.AMAMLKTGAbzugAufLohnausweis == true)
                        {
                            // Checkbox "Für Lohnausweis C10: Korrekturzeile anzeigen" auf False setzen
                            _mandantLohn.AMAMLKTGAbzugAufLohnausweis = false;
                            // The text is cleared together with the flag, which is why it had to
                            // be copied into a local variable beforehand.
                            _mandantLohn.AMAMLKTGTextAbzugAufLohnausweis = string.Empty;
                            AMADBLOMandantLohn.Update(_context, _mandantLohn, true);

                            // Speichern Datensätze
                            _context.SaveChanges();
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region UPGRADE Version_1052

        /// <summary>
        /// Upgrade von AgroOfice.NET - 1052 - Core
        /// </summary>
        /// <param name="pMandant"></param>
        public static void Version_1052_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                using (AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    #region DB-Verbindung öffnen

                    // Öffnen DB-Verbindung (falls nicht vorhanden);
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_context);

                    #endregion

                    #region Einstellungen: Custom-ProRataMethode umsetzen auf: Mitarbeiterbasiert

                    // 10 = Repetetiver Wert 
                    int artRepetetiverWert = (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.RepetetiverWert;

                    // 30 = Individueller Wert
                    int artIndividuellerWert = (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.IndividuellerWert;

                    // 1 = Repetetiver Wert
                    int berechnungsTypRepetetiverWert = (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.RepetetiverMonatlicherWert;

                    // 3 = Individueller Wert
                    int berechnungsTypIndividuellerWert = (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.IndividuellerWert;

                    // Setzen der Daten bei repetitiven und individuellen Lohnarten auf "Mitarbeiter basiert"
                    string _stringsqlKommandoUpdate = "Update AMALOLohnart set AMALAProRataMethodeTyp=1";
                    // The parentheses matter because SQL binds AND tighter than OR. Without them,
                    // rows matching only one of the later alternatives would be changed even when
                    // their ProRataMethodeTyp is already set.
                    _stringsqlKommandoUpdate += " where AMALAProRataMethodeTyp IS NULL";
                    _stringsqlKommandoUpdate += " and (AMALALohnartTyp=" + artRepetetiverWert.ToString();
                    _stringsqlKommandoUpdate += " or AMALALohnartTyp=" + artIndividuellerWert.ToString() + ")";
                    // The two pairs combine freely: a row with Lohnart type RepetetiverWert and
                    // calculation type IndividuellerWert also matches, as long as its
                    // ProRataMethodeTyp is NULL.
                    _stringsqlKommandoUpdate += " and (AMALABerechnungsTyp=" + berechnungsTypRepetetiverWert.ToString();
                    _stringsqlKommandoUpdate += " or AMALABerechnungsTyp=" + berechnungsTypIndividuellerWert.ToString() + ")";
                    // Rows already holding a ProRataMethodeTyp are kept; the update is sent at
                    // once, not through SaveChanges.
                    _context.Database.ExecuteSqlRaw(_stringsqlKommandoUpdate);

                    // Speichern Datensätze
                    _context.SaveChanges();
                    #endregion
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region UPGRADE Version_1060

        /// <summary>
        /// Upgrade von AgroOfice.NET - 1060 - Core
        /// </summary>
        /// <param name="pMandant"></param>
        public static void Version_1060_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                using (AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    #region DB-Verbindung öffnen

                    // Überprüfen, ob die DB-Verbindung noch vorhanden
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_context);

                    #endregion

                    #region Einstellungen: Standardsortierung setzen

                    // Each MandantLohn record without a standard sort order gets PersonalNr, and
                    // existing choices are kept.
                    List<AMAMOLOMandantLohn> _listMandantLohn = new List<AMAMOLOMandantLohn>(AMADBLOMandantLohn.SelectAll(_context));
                    foreach (AMAMOLOMandantLohn _itemMandantLohn in _listMandantLohn)
                    {
                        if (_itemMandantLohn.AMAMLStandardSortierung == null)
                        {
                            _itemMandantLohn.AMAMLStandardSortierung = (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr;
                        }

                        // Every record is updated, whether or not the default was applied.
                        AMADBLOMandantLohn.Update(_context, _itemMandantLohn, true);
                    }

                    #endregion

                    // Speichern Datensätze
                    _context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region UPGRADE Version_1061

        /// <summary>
        /// Upgrade von AgroOfice.NET - 1061 - Core
        /// </summary>
        /// <param name="pMandant"></param>
        public static void Version_1061_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                using (AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    #region DB-Verbindung öffnen

                    // Überprüfen, ob die DB-Verbindung noch vorhanden
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_context);

                    #endregion

                    #region Einstellungen: Darstellung Name/Vorname setzen mit "Name, Vorname"

                    // This follows the sort-order step: a missing name display setting becomes
                    // NachnameVorname, and other values are kept.
                    List<AMAMOLOMandantLohn> _listMandantLohn = new List<AMAMOLOMandantLohn>(AMADBLOMandantLohn.SelectAll(_context));
                    foreach (AMAMOLOMandantLohn _itemMandantLohn in _listMandantLohn)
                    {
                        if (_itemMandantLohn.AMAMLDarstellungNameVorname == null)
                        {
                            _itemMandantLohn.AMAMLDarstellungNameVorname = (int)AMAMOLOMandantLohn.AMAMOEnumDarstellungNameVorname.NachnameVorname;
                        }

                        // As in the previous step, each record is passed to Update even when
                        // unchanged.
                        AMADBLOMandantLohn.Update(_context, _itemMandantLohn, true);
                    }

                    #endregion

                    // Speichern Datensätze
                    _context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region UPGRADE Version_1062

        /// <summary>
        /// Upgrade von AgroOfice.NET - 1062 - Core
        /// </summary>
        /// <param name="pMandant"></param>
        public static void Version_1062_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                using (AOMandantLohnContextCore _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    #region DB-Verbindung öffnen
                    // Verwendete Variablen
                    ASYMOPlz plz;

                    // Überprüfen, ob die DB-Verbindung noch vorhanden
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_context);

                    #endregion

                    #region Einstellungen: Bereinigen der Informationen in der Tabelle AMALOMandantArbeitsstaette

                    // Each workplace row is normalized in place and passed to Update, and one
                    // SaveChanges follows the loop.
                    List<AMAMOLOMandantArbeitsstaette> _listArbeitsstaette = new List<AMAMOLOMandantArbeitsstaette>(AMADBLOMandantArbeitsstaette.SelectAll(_context));
                    foreach (AMAMOLOMandantArbeitsstaette _itemArbeitsstaette in _listArbeitsstaette)
                    {
                        // The three text fields get empty strings when null, so they hold strings
                        // for the steps below.
                        if (_itemArbeitsstaette.AMAASInHouseID == null)
                        {
                            _itemArbeitsstaette.AMAASInHouseID = string.Empty;
                        }

                        if (_itemArbeitsstaette.AMAASPlz == null)
                        {
                            _itemArbeitsstaette.AMAASPlz = string.Empty;
                        }

                        if (_itemArbeitsstaette.AMAASOrt == null)
                        {
                            _itemArbeitsstaette.AMAASOrt = string.Empty;
                        }

                        // When AMAASOrdnungsNrPlz is above zero, the postal record with that
                        // number is looked up. A null or non-positive number skips the lookup and
                        // keeps the current Plz and Ort.
                        if (_itemArbeitsstaette.AMAASOrdnungsNrPlz > 0)
                        {
                            // plz serves only as a search key holding the number; the variable is
                            // reused across rows and rebuilt each time.
                            plz = new ASYMOPlz() { ASYPZONrp = (int)_itemArbeitsstaette.AMAASOrdnungsNrPlz };

                            // Filter der Datenbank für den ältesten Satz (wenn vorhanden)
                            ASYMOPlz _Plz = ASYDBPlz.SelectOneFromListOrDB(null, plz);
                            if (_Plz != null)
                            {
                                // A found record's postcode and Ort replace whatever the row held,
                                // including the empty strings set just above. When none is found,
                                // the row keeps its own values.
                                _itemArbeitsstaette.AMAASPlz = _Plz.ASYPZPlz.ToString();
                                _itemArbeitsstaette.AMAASOrt = _Plz.ASYPZOrt27;
                            }
                        }

                        // Only non-empty numeric BUR numbers are rewritten. For example, "1234"
                        // becomes "A1234", "0" becomes empty, and a non-numeric value stays
                        // unchanged.
                        if (!string.IsNullOrEmpty(_itemArbeitsstaette.AMAASBURNummer) && AALGlobal.IsNumeric(_itemArbeitsstaette.AMAASBURNummer))
                        {
                            // A digit string outside the Int32 range makes Convert.ToInt32 throw,
                            // which ends the step through the catch before SaveChanges.
                            if (Convert.ToInt32(_itemArbeitsstaette.AMAASBURNummer) > 0)
                            {
                                _itemArbeitsstaette.AMAASBURNummer = "A" + _itemArbeitsstaette.AMAASBURNummer.ToString();
                            }
                            else
                            {
                                _itemArbeitsstaette.AMAASBURNummer = string.Empty;
                            }
                        }

                        // Eintrag das Feld AMAASMehrereArbeitszeiten
                        if (_itemArbeitsstaette.AMAASMehrereArbeitszeiten == null)
                        {
                            _itemArbeitsstaette.AMAASMehrereArbeitszeiten = false;
                        }

                        // Löschen des Feldes: AMAASFerientagProJahr
                        _itemArbeitsstaette.AMAASFerientagProJahr = null;

                        // Löschen des Feldes AMAASPostfach
                        _itemArbeitsstaette.AMAASPostfach = string.Empty;

                        // Einfügen AMAASInterneNr (falls null ist, dann setzen wir die Inhalt vom AMAASBURNummer mit dem "A" davor) 
                        if (string.IsNullOrEmpty(_itemArbeitsstaette.AMAASInterneNr))
                        {
                            // This runs after the BUR rewrite, so an empty AMAASInterneNr receives
                            // the prefixed number. For example, BUR "57" yields "A57" in both
                            // fields, while a BUR number of "0" leaves both empty.
                            _itemArbeitsstaette.AMAASInterneNr = _itemArbeitsstaette.AMAASBURNummer;
                        }


                        // Every row is updated, and AMAASFerientagProJahr and AMAASPostfach are
                        // cleared on all of them, not only on rows that needed a default.
                        AMADBLOMandantArbeitsstaette.Update(_context, _itemArbeitsstaette, true);
                    }

                    #endregion

                    // Speichern Datensätze
                    _context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Any exception inside the loop ends the step before the SaveChanges call and is
                // passed on to the caller.
                throw ex;
            }
        }

        #endregion
    }
}

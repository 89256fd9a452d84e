/*
 * Prepares per-employee data for a pay-slip report of one pay run. GetDatenListMitarbeiter takes
 * the run header from its call structure and chooses the records: one for a given employee, a
 * supplied list, or all records of the run. It sorts them, loads departments and groups once, then
 * builds a MitarbeiterLohndaten for each record with converted codes, a formatted
 * SozialversicherungsNr and two address blocks from GetKompletteAdresse. Each record is wrapped
 * with pay lines, advance payouts, payouts and tax corrections read by other report classes. The
 * name order in the address follows AALGlobal.GLMandantLohn, and on error the wrappers finished so
 * far are returned.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report.Lohn.Quellensteuer;
using GalneLor.Report.Lohn.Unternehmen;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace GalneLor.Report.Lohn.Lohndaten
{
    /// <summary>
    /// Holds one employee's master and address data in the printable form used for the pay slip.
    /// GetDatenListMitarbeiter fills it, and any field it leaves untouched keeps its constructor
    /// default.
    /// </summary>
    public class MitarbeiterLohndaten
    {
        /// <summary>
        /// Strings start empty, dates and Beschaeftigungsgrad start null, and Arbeitsort starts as
        /// a new default workplace, so fields a record does not supply stay empty or null.
        /// VorschussSaldo is not set here and therefore starts as null.
        /// </summary>
        public MitarbeiterLohndaten()
        {
            Personalnummer = 0;
            Anrede = string.Empty;
            Name = string.Empty;
            Vorname = string.Empty;
            Eintritt = null;
            Austritt = null;
            SozialversicherungsNr = string.Empty;
            Geburtsdatum = null;
            Zivilstand = string.Empty;
            Beschaeftigungsgrad = null;
            Zusatz = string.Empty;
            Strasse = string.Empty;
            Postfach = string.Empty;
            Plz = string.Empty;
            Ort = string.Empty;
            Land = string.Empty;
            COUNTRY = string.Empty;
            KompletteAdresse = string.Empty;
            KompletteAdresse_mitCOUNTRY = string.Empty;
            Sprache = string.Empty;
            Arbeitsort = new Unternehmen.Arbeitsort();
            Abteilung = string.Empty;
            Gruppe = string.Empty;
            FreierText1 = string.Empty;
            FreierText2 = string.Empty;
            Abrechnungsdatum = null;
            Auszahlungsdatum = null;
            Hinweistext = String.Empty;
        }


        public int Personalnummer { get; set; }

        /// <summary>
        /// Text from AOLOAnredeCodeToStringConverter; it stays empty when the stored code is 0 or
        /// below.
        /// </summary>
        public string Anrede { get; set; }

        public string Name { get; set; }

        public string Vorname { get; set; }

        public DateTime? Eintritt { get; set; }

        public DateTime? Austritt { get; set; }

        public string SozialversicherungsNr { get; set; }

        public DateTime? Geburtsdatum { get; set; }

        /// <summary>
        /// Text from AOLOZivilstandCodeToStringConverter; it stays empty when the stored code is 0
        /// or below.
        /// </summary>
        public string Zivilstand { get; set; }

        public int? Beschaeftigungsgrad { get; set; }

        public string Zusatz { get; set; }

        public string Strasse { get; set; }

        public string Postfach { get; set; }

        public string Plz { get; set; }

        public string Ort { get; set; }

        /// <summary>
        /// The country code exactly as stored. COUNTRY holds its readable name when
        /// AOUTools.GetLandBezeichung returns one.
        /// </summary>
        public string Land { get; set; }

        public string COUNTRY { get; set; }

        /// <summary>
        /// Multi-line address built by GetKompletteAdresse without the country line;
        /// KompletteAdresse_mitCOUNTRY is the same text with that line added.
        /// </summary>
        public string KompletteAdresse { get; set; }

        public string KompletteAdresse_mitCOUNTRY { get; set; }

        public string Sprache { get; set; }

        /// <summary>
        /// Replaced by the lookup result only when the workplace query returns exactly one entry.
        /// </summary>
        public Unternehmen.Arbeitsort Arbeitsort { get; set; }

        public string Abteilung { get; set; }

        public string Gruppe { get; set; }

        public string FreierText1 { get; set; }

        public string FreierText2 { get; set; }

        public DateTime? Abrechnungsdatum { get; set; }

        public DateTime? Auszahlungsdatum { get; set; }

        public string Hinweistext { get; set; }

        /// <summary>
        /// Left null by the constructor and copied from the pay-run record, which may itself hold
        /// null.
        /// </summary>
        public decimal? VorschussSaldo { get; set; }

    }

    /// <summary>
    /// Bundles one employee's data with the lists read for that employee in the same pay run.
    /// </summary>
    public class MitarbeiterLohndatenMitListeLohndaten
    {
        /// <summary>
        /// The four lists start empty. ListeQSTKorrektur is not created here and stays null until
        /// GetDatenListMitarbeiter assigns it.
        /// </summary>
        public MitarbeiterLohndatenMitListeLohndaten()
        {
            MitarbeiterLohndaten = new List<MitarbeiterLohndaten>();
            ListeLohndatenZeile = new List<LohndatenZeile>();
            ListeAuszahlungenVorschuss = new List<LohndatenAuszahlungVorschuss>();
            ListeAuszahlungen = new List<LohndatenAuszahlung>();
        }

        public List<MitarbeiterLohndaten> MitarbeiterLohndaten { get; set; }

        public List<LohndatenZeile> ListeLohndatenZeile { get; set; }

        public List<LohndatenAuszahlungVorschuss> ListeAuszahlungenVorschuss { get; set; }

        public List<LohndatenAuszahlung> ListeAuszahlungen { get; set; }

        /// <summary>
        /// Nullable, unlike the other lists, because the constructor does not create it.
        /// </summary>
        public List<QSTKorrektur>? ListeQSTKorrektur { get; set; }

        #region 'ListenErsatz-Datenstelle for Reporting'
        ///Liste mit allen Mitarbeitern inkl. den Lohdaten der aktuellen Abrechnung
        public static List<MitarbeiterLohndatenMitListeLohndaten> GetDatenListMitarbeiter(Datenbank.AOMandantLohnContextCore pContextMandantLohn, Auswertungen.Lohnabrechnung.AALStrukAufrufDatenLohnabrechnung pStrukAufrufDatenLohnabrechnung)
        {
            // The result list is returned even when an exception occurs, so a caller gets the
            // employees prepared up to the failure and never null.
            List<MitarbeiterLohndatenMitListeLohndaten> mitarbeiterLohndaten = new List<MitarbeiterLohndatenMitListeLohndaten>();
            // Holds the selected pay-run records and is then replaced by a sorted copy. The sort
            // is by name and first name when SortierungLohnabrechnungDruck is 0, otherwise by
            // personnel number. OrderBy is stable, so equal keys keep their selection order.
            List<Model.AMAMOLOLohndatenMitarbeiter>? DBLohndatenMitarbeiter = null;

            // Selection, caching and the whole employee loop share this one try block, so a
            // failure in any lookup stops all remaining employees.
            try
            {
                // Without a pay-run header nothing is read and an empty list is returned; the
                // header supplies year, period and run number for every lookup below.
                if (pStrukAufrufDatenLohnabrechnung != null && pStrukAufrufDatenLohnabrechnung.LohndatenKopf != null)
                {
                    #region 'Cache'
                    // Assigned only after selection and sorting and used only inside the loop.
                    // Without a header none of this runs, so they stay unassigned.
                    List<AMAMOLOAbteilung>? cacheAbteilung;
                    List<AMAMOLOGruppe>? cacheGruppe;
                    #endregion

                    #region 'Daten Lohndaten-Mitarbeiter einlesen'
                    //Einlesen: Lohnabrechnungsdaten der "zu verarbeitenden" Mitarbeiter:
                    if (pStrukAufrufDatenLohnabrechnung.Mitarbeiter != null)
                    {
                        //Selektiv für den aktuellen Mitarbeiter:
                        Model.AMAMOLOLohndatenMitarbeiter vColLohndatenMitarbeiter = new Model.AMAMOLOLohndatenMitarbeiter
                        {
                            AMAKJJahr = pStrukAufrufDatenLohnabrechnung.LohndatenKopf.AMAKJJahr,
                            AMAAPPeriodeID = pStrukAufrufDatenLohnabrechnung.LohndatenKopf.AMAAPPeriodeID,
                            AMALKLaufNr = pStrukAufrufDatenLohnabrechnung.LohndatenKopf.AMALKLaufNr,
                            AMAMIMitarbeiterID = pStrukAufrufDatenLohnabrechnung.Mitarbeiter.AMAMIMitarbeiterID
                        };
                        // A single employee yields a one-element list; SelectOne's result is added
                        // as it comes, so a missed lookup puts null into the list and the loop
                        // below then throws into the catch.
                        DBLohndatenMitarbeiter = new List<Model.AMAMOLOLohndatenMitarbeiter>();
                        DBLohndatenMitarbeiter.Add(Datenbank.AMADBLOLohndatenMitarbeiter.SelectOne(pContextMandantLohn, vColLohndatenMitarbeiter));
                    }
                    else
                        if (pStrukAufrufDatenLohnabrechnung.ListLohndatenMitarbeiter != null)
                    {
                        //Liste der Lohndaten-Mitarbeiter-Daten:
                        DBLohndatenMitarbeiter = new List<Model.AMAMOLOLohndatenMitarbeiter>(pStrukAufrufDatenLohnabrechnung.ListLohndatenMitarbeiter);
                    }
                    else
                    {
                        //Alle Lohndaten-Mitarbeiter-Daten:
                        DBLohndatenMitarbeiter = new List<Model.AMAMOLOLohndatenMitarbeiter>(Datenbank.AMADBLOLohndatenMitarbeiter.SelectAll(pContextMandantLohn, pStrukAufrufDatenLohnabrechnung.LohndatenKopf));
                    }

                    //Sortierung:
                    if (pStrukAufrufDatenLohnabrechnung.SortierungLohnabrechnungDruck == 0)
                    {
                        //Name / Vorname:
                        DBLohndatenMitarbeiter = new List<Model.AMAMOLOLohndatenMitarbeiter>(DBLohndatenMitarbeiter
                                                    .OrderBy(o => o.AMALMName)
                                                    .ThenBy(o => o.AMALMVorname));
                    }
                    else
                    {
                        //Personalnummer:
                        DBLohndatenMitarbeiter = new List<Model.AMAMOLOLohndatenMitarbeiter>(DBLohndatenMitarbeiter
                                                     .OrderBy(o => o.AMALMPersonalnummer));
                    }
                    #endregion

                    #region 'Cache'
                    // Departments and groups are read once per call, so the per-employee lookups
                    // below touch the database only through these lists.
                    cacheAbteilung = new List<AMAMOLOAbteilung>(Datenbank.AMADBLOAbteilung.SelectAll(pContextMandantLohn));
                    // Both caches hold every entry that SelectAll returns, not only the
                    // departments and groups the selected employees use.
                    cacheGruppe = new List<AMAMOLOGruppe>(Datenbank.AMADBLOGruppe.SelectAll(pContextMandantLohn));
                    #endregion

                    #region 'Mitarbeiterdaten aufbereiten'
                    //Aufbereiten der Stamm- und zug. Tabellendaten für die Output-Struktur
                    foreach (Model.AMAMOLOLohndatenMitarbeiter _item in DBLohndatenMitarbeiter)
                    {
                        // Each output element wraps exactly one employee: MitarbeiterLohndaten is
                        // a list, but only one entry is ever added here.
                        MitarbeiterLohndatenMitListeLohndaten _mit =new MitarbeiterLohndatenMitListeLohndaten();

                        #region  'Mitarbeiter: Nur die für den Lohnausweis benötigten und aufbereiteten Felder werden gesetzt'
                        // Only the fields set below are filled. For example, Anrede and Zivilstand
                        // stay empty for codes of 0 or below, because their converters run only
                        // for positive codes.
                        MitarbeiterLohndaten _mitarbeiterLohndaten = new MitarbeiterLohndaten();
                        _mitarbeiterLohndaten.Personalnummer = _item.AMALMPersonalnummer;

                        //Anrede:
                        if (_item.AMALMAnrede > 0)
                            _mitarbeiterLohndaten.Anrede = Convert.ToString(new AOLOAnredeCodeToStringConverter()
                                                            .Convert(_item.AMALMAnrede, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture));

                        //Zivilstand:
                        if (_item.AMALMZivilstand > 0)
                            _mitarbeiterLohndaten.Zivilstand = Convert.ToString(new AOLOZivilstandCodeToStringConverter()
                                                            .Convert(_item.AMALMZivilstand, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture));

                        //Name / Vorname:
                        _mitarbeiterLohndaten.Name = _item.AMALMName;
                        // Name parts and entry and exit dates are copied unchanged, so null values
                        // from the record stay null.
                        _mitarbeiterLohndaten.Vorname = _item.AMALMVorname;
                        _mitarbeiterLohndaten.Eintritt = _item.AMALMEintritt;
                        _mitarbeiterLohndaten.Austritt = _item.AMALMAustritt;
                        // The raw number is stored only in its formatted form; reports never see
                        // the unformatted value.
                        _mitarbeiterLohndaten.SozialversicherungsNr = AOUTools.SozialversicherungsNrFormat(_item.AMALMSozialversicherungsNr);
                        // Birth date, Beschaeftigungsgrad, Zusatz, street, postcode and town are
                        // copied as stored; only Postfach passes through AOUTools.ConcatPostfach
                        // first.
                        _mitarbeiterLohndaten.Geburtsdatum = _item.AMALMGeburtsdatum;
                        _mitarbeiterLohndaten.Beschaeftigungsgrad = _item.AMALMBeschaeftigungsGrad;
                        _mitarbeiterLohndaten.Zusatz = _item.AMALMZusatz;
                        _mitarbeiterLohndaten.Postfach = AOUTools.ConcatPostfach(_item.AMALMPostfach);
                        _mitarbeiterLohndaten.Strasse = _item.AMALMStrasse;
                        _mitarbeiterLohndaten.Plz = _item.AMALMPlz;
                        _mitarbeiterLohndaten.Ort = _item.AMALMOrt;

                        // Land keeps the country code; the readable name goes to COUNTRY, which
                        // stays empty when the code is empty or has no name.
                        _mitarbeiterLohndaten.Land = _item.AMALMLandCD;
                        //Länderbezeichnung:
                        if (!string.IsNullOrEmpty(_mitarbeiterLohndaten.Land))
                        {
                            // May return an empty value for an unknown code, in which case COUNTRY
                            // keeps its empty default.
                            string vBezeichnung = AOUTools.GetLandBezeichung(_mitarbeiterLohndaten.Land);
                            if (!string.IsNullOrEmpty(vBezeichnung))
                                _mitarbeiterLohndaten.COUNTRY = vBezeichnung;
                        }

                        //Komplette Adresse, ohne und mit Länderbezeichnung:
                        _mitarbeiterLohndaten.KompletteAdresse = GetKompletteAdresse(_mitarbeiterLohndaten, false);

                        // Both address versions are built after Land, Postfach and the name fields
                        // are set, because GetKompletteAdresse reads them from this object.
                        _mitarbeiterLohndaten.KompletteAdresse_mitCOUNTRY = GetKompletteAdresse(_mitarbeiterLohndaten, true);

                        // The language code is stored as is, without conversion to text.
                        _mitarbeiterLohndaten.Sprache = _item.AMALMSprachCode;

                        //Arbeitsort incl. Adresse
                        if (_item.AMALMArbeitsstaetteID != null && _item.AMALMArbeitsstaetteID > 0)
                        {
                            // The workplace is queried for each employee without a cache, unlike
                            // departments and groups.
                            List<Unternehmen.Arbeitsort> vArbeitsort = Unternehmen.Arbeitsort.GetDatenUnternehmensArbeitsort(pContextMandantLohn, ((int)_item.AMALMArbeitsstaetteID));

                            if (vArbeitsort != null)
                            {
                                // Only an unambiguous result is used; zero or several matches
                                // leave the default workplace.
                                if (vArbeitsort.Count == 1)
                                {
                                    // The list element itself is stored, replacing the default
                                    // workplace created by the constructor.
                                    _mitarbeiterLohndaten.Arbeitsort = vArbeitsort[0];
                                }
                            }
                        }

                        //Abteilung incl. Bezeichung:
                        if (_item.AMALMAbteilungID != null && _item.AMALMAbteilungID > 0)
                        {
                            //Cache versuchen:
                            if (_item.Abteilung != null)
                            {
                                // A department already attached to the record takes precedence
                                // over the cache, and its description is used directly.
                                _mitarbeiterLohndaten.Abteilung = _item.Abteilung.AMAABBezeichnung;
                            }
                            else
                            {
                                //über Cache:
                                if (cacheAbteilung != null)
                                {
                                    // An ID missing from the cache leaves Abteilung empty; no
                                    // database query is made in that case.
                                    AMAMOLOAbteilung _genItem2 = cacheAbteilung.Where(w => w.AMAABAbteilungID == _item.AMALMAbteilungID.GetValueOrDefault())
                                                                        .FirstOrDefault();
                                    if (_genItem2 != null)
                                        _mitarbeiterLohndaten.Abteilung = _genItem2.AMAABBezeichnung;
                                }
                                else
                                {
                                    // Reached only when the cache is null, which the shown code
                                    // never leaves it after the fill above.
                                    AMAMOLOAbteilung? _gen = Datenbank.AMADBLOAbteilung.SelectOne(pContextMandantLohn, new AMAMOLOAbteilung
                                    {
                                        AMAABAbteilungID = (int)_item.AMALMAbteilungID
                                    });
                                    if (_gen != null)
                                        _mitarbeiterLohndaten.Abteilung = _gen.AMAABBezeichnung;
                                }
                            }
                        }

                        //Gruppe incl. Bezeichung:
                        if (_item.AMALMGruppeID != null && _item.AMALMGruppeID > 0)
                        {
                            //Cache versuchen:
                            if (_item.Gruppe != null)
                            {
                                // Same order as for departments: the group attached to the record
                                // first, then the cached list.
                                _mitarbeiterLohndaten.Gruppe = _item.Gruppe.AMAGRBezeichnung;
                            }
                            else
                            {
                                //über Cache:
                                if (cacheGruppe != null)
                                {
                                    // As with departments, an unknown group ID leaves Gruppe empty
                                    // without a further query.
                                    AMAMOLOGruppe _genItem3 = cacheGruppe.Where(w => w.AMAGRGruppeID == _item.AMALMGruppeID.GetValueOrDefault())
                                                                        .FirstOrDefault();
                                    if (_genItem3 != null)
                                        _mitarbeiterLohndaten.Gruppe = _genItem3.AMAGRBezeichnung;
                                }
                                else
                                {
                                    AMAMOLOGruppe? _gen = Datenbank.AMADBLOGruppe.SelectOne(pContextMandantLohn, new AMAMOLOGruppe
                                    {
                                        AMAGRGruppeID = (int)_item.AMALMGruppeID
                                    });
                                    if (_gen != null)
                                        _mitarbeiterLohndaten.Gruppe = _gen.AMAGRBezeichnung;
                                }
                            }
                        }

                        // Free texts, both dates, the note text and the advance balance come
                        // straight from the pay-run record.
                        _mitarbeiterLohndaten.FreierText1 = _item.AMALMFreierText01;
                        _mitarbeiterLohndaten.FreierText2 = _item.AMALMFreierText02;

                        _mitarbeiterLohndaten.Abrechnungsdatum = _item.AMALMAbrechnungsdatum;
                        _mitarbeiterLohndaten.Auszahlungsdatum = _item.AMALMAuszahlungsdatum;
                        _mitarbeiterLohndaten.Hinweistext = _item.AMALMHinweisLohnabrechnung;
                        _mitarbeiterLohndaten.VorschussSaldo = _item.AMALMVorschussSaldo;

                        // Each wrapper is appended to mitarbeiterLohndaten only at the end of the
                        // iteration. An exception while reading the lists below therefore leaves
                        // this employee out of the result.
                        _mit.MitarbeiterLohndaten.Add(_mitarbeiterLohndaten);
                        #endregion

                        // Pay lines, advances, payouts and tax corrections are each read per
                        // employee, so the cost grows with the number of employees selected.
                        _mit.ListeLohndatenZeile = LohndatenZeile.GetDatenListLohndatenZeile(pContextMandantLohn,
                                                    pStrukAufrufDatenLohnabrechnung.LohndatenKopf, _item);
                        // Advance payouts and payouts are each read with only the pay-run record
                        // as input, unlike the pay lines, which also receive the header.
                        _mit.ListeAuszahlungenVorschuss = LohndatenAuszahlungVorschuss.GetDatenListLohndatenAuszahlungVorschuss(pContextMandantLohn, _item);
                        _mit.ListeAuszahlungen = LohndatenAuszahlung.GetDatenListLohndatenAuszahlung(pContextMandantLohn, _item);
                        // Assigns the nullable ListeQSTKorrektur, replacing the constructor's null
                        // with whatever GetDatenQSTKorrektur returns.
                        _mit.ListeQSTKorrektur = QSTKorrektur.GetDatenQSTKorrektur(pContextMandantLohn, _item);

                        // Results keep the sorted order of DBLohndatenMitarbeiter.
                        mitarbeiterLohndaten.Add(_mit);
                    }
                    #endregion
                }
            }
            catch (Exception _ex)
            {
                // Logs the innermost exception. Employees after the failing one are not processed,
                // and those already added are returned.
                AALGlobalLog.Write(TraceLevel.Error, _ex.GetBaseException().ToString(), true);
                return mitarbeiterLohndaten;
            }

            return mitarbeiterLohndaten;
        }

        //Komplette Adresse, OPTION: incl. Länderbezeichnung
        private static string GetKompletteAdresse(MitarbeiterLohndaten pMitarbeiterLohndaten, bool pInklCOUNTRY)
        {
            // vAdresse starts empty, so every append checks it first to avoid a leading NewLine.
            string vAdresse = string.Empty;
            // The address is assembled from parts joined with Environment.NewLine, in this order:
            // name, Zusatz, Strasse, Postfach, PLZ with Ort, and the country name when
            // pInklCOUNTRY is true. Empty parts are skipped. Example: Vorname V, Name N, Strasse
            // S, Plz 8000 and Ort O give the three lines "V N", "S" and "8000 O".
            string vAdrName = string.Empty;
            string vAdrOrtPLZ = string.Empty;
            string vAdrLand = string.Empty;

            try
            {
                // A null employee returns the empty string from the end of the method.
                if (pMitarbeiterLohndaten != null)
                {
                    //Name:
                    //Evol. + Blank:
                    if (!string.IsNullOrEmpty(pMitarbeiterLohndaten.Vorname))
                        vAdrName = pMitarbeiterLohndaten.Vorname;

                    // By default the first name comes first, with a single blank between the parts
                    // only when both are present.
                    if (!string.IsNullOrEmpty(pMitarbeiterLohndaten.Name))
                    {
                        if (!string.IsNullOrEmpty(vAdrName))
                            vAdrName = vAdrName + " " + pMitarbeiterLohndaten.Name;
                        else
                            vAdrName = pMitarbeiterLohndaten.Name;
                    }
                    //Customizing:
                    if (AALGlobal.GLMandantLohn != null && AALGlobal.GLMandantLohn.AMAMLDarstellungNameVorname != null)
                    {
                        // The global setting can reverse the order. VornameNachname, any unlisted
                        // value and a null setting all keep the default. Example: Vorname V and
                        // Name N give "V N" by default and "N V" for NachnameVorname.
                        switch (AALGlobal.GLMandantLohn.AMAMLDarstellungNameVorname)
                        {
                            case (int)AMAMOLOMandantLohn.AMAMOEnumDarstellungNameVorname.VornameNachname:
                                break;

                            case (int)AMAMOLOMandantLohn.AMAMOEnumDarstellungNameVorname.NachnameVorname:
                                // Cleared so the name is rebuilt from scratch in surname-first
                                // order.
                                vAdrName = string.Empty;
                                if (!string.IsNullOrEmpty(pMitarbeiterLohndaten.Name))
                                    vAdrName = pMitarbeiterLohndaten.Name;

                                if (!string.IsNullOrEmpty(pMitarbeiterLohndaten.Vorname))
                                {
                                    if (!string.IsNullOrEmpty(vAdrName))
                                        vAdrName = vAdrName + " " + pMitarbeiterLohndaten.Vorname;
                                    else
                                        vAdrName = pMitarbeiterLohndaten.Vorname;
                                }
                                break;
                        }
                    }
                    //Wenn ungleich empty: Name in der Ausgabe eintragen:
                    if (!string.IsNullOrEmpty(vAdrName))
                    {
                        // vAdresse is still empty here, so a non-empty name always becomes the
                        // first line.
                        if (!string.IsNullOrEmpty(vAdresse))
                            vAdresse = vAdresse + Environment.NewLine + vAdrName;
                        else
                            vAdresse = vAdrName;
                    }

                    //Zusatz:
                    //Wenn ungleich empty: Zusatz in der Ausgabe eintragen:
                    if (!string.IsNullOrEmpty(pMitarbeiterLohndaten.Zusatz))
                    {
                        // Each later part is joined with a NewLine only after something is already
                        // present, so skipped parts leave no blank lines.
                        if (!string.IsNullOrEmpty(vAdresse))
                            vAdresse = vAdresse + Environment.NewLine + pMitarbeiterLohndaten.Zusatz;
                        else
                            vAdresse = pMitarbeiterLohndaten.Zusatz;
                    }

                    //Strasse:
                    //Wenn ungleich empty: Strasse in der Ausgabe eintragen:
                    if (!string.IsNullOrEmpty(pMitarbeiterLohndaten.Strasse))
                    {
                        if (!string.IsNullOrEmpty(vAdresse))
                            vAdresse = vAdresse + Environment.NewLine + pMitarbeiterLohndaten.Strasse;
                        else
                            vAdresse = pMitarbeiterLohndaten.Strasse;
                    }

                    //Postfach:
                    //Wenn ungleich empty: Postfach in der Ausgabe eintragen:
                    if (!string.IsNullOrEmpty(pMitarbeiterLohndaten.Postfach))
                    {
                        // Postfach, in the form AOUTools.ConcatPostfach produced, gets its own
                        // line after Strasse.
                        if (!string.IsNullOrEmpty(vAdresse))
                            vAdresse = vAdresse + Environment.NewLine + pMitarbeiterLohndaten.Postfach;
                        else
                            vAdresse = pMitarbeiterLohndaten.Postfach;
                    }

                    //PLZ:
                    //Wenn ungleich empty: PLZ in der Ausgabe eintragen:
                    if (!string.IsNullOrEmpty(pMitarbeiterLohndaten.Plz))
                    {
                        // vAdrOrtPLZ is always empty at this point, so the branch with "-" is
                        // never taken and the PLZ stands alone.
                        if (!string.IsNullOrEmpty(vAdrOrtPLZ))
                            vAdrOrtPLZ = vAdrOrtPLZ + "-" + pMitarbeiterLohndaten.Plz;
                        else
                            vAdrOrtPLZ = pMitarbeiterLohndaten.Plz;
                    }
                    //Ort:
                    //Wenn ungleich empty: Ort in der Ausgabe eintragen:
                    if (!string.IsNullOrEmpty(pMitarbeiterLohndaten.Ort))
                    {
                        // With only one of PLZ and Ort present, that value forms the line on its
                        // own.
                        if (!string.IsNullOrEmpty(vAdrOrtPLZ))
                            vAdrOrtPLZ = vAdrOrtPLZ + " " + pMitarbeiterLohndaten.Ort;
                        else
                            vAdrOrtPLZ = pMitarbeiterLohndaten.Ort;
                    }

                    //PLZ-Ort in der Ausgabe:
                    if (!string.IsNullOrEmpty(vAdrOrtPLZ))
                    {
                        // PLZ and Ort together form one line. Example: Plz 8000 and Ort O give
                        // "8000 O", while Ort alone gives "O".
                        if (!string.IsNullOrEmpty(vAdresse))
                            vAdresse = vAdresse + Environment.NewLine + vAdrOrtPLZ;
                        else
                            vAdresse = vAdrOrtPLZ;
                    }

                    //Land:
                    if (pInklCOUNTRY)
                    {
                        // The country line is added only when the code resolves to a name; an
                        // unknown code adds nothing.
                        if (!string.IsNullOrEmpty(pMitarbeiterLohndaten.Land))
                        {
                            // The country name is looked up again here instead of read from
                            // COUNTRY, so the result does not depend on COUNTRY having been set.
                            string? vAdrLandBez = AOUTools.GetLandBezeichung(pMitarbeiterLohndaten.Land);
                            if (!string.IsNullOrEmpty(vAdrLandBez))
                            {
                                vAdrLand = vAdrLandBez;

                                if (!string.IsNullOrEmpty(vAdrLand))
                                {

                                    if (!string.IsNullOrEmpty(vAdresse))
                                        vAdresse = vAdresse + Environment.NewLine + vAdrLand;
                                    else
                                        vAdresse = vAdrLand;
                                }
                            }
                        }
                    }

                    // Normal exit for a non-null employee.
                    return vAdresse;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                // An exception discards any partly built address and returns an empty string.
                return string.Empty;
            }

            // Reached only when the employee is null, and vAdresse is then still empty.
            return vAdresse;
        }
        #endregion
    }
}

/*
 * Turns an employee's stored QST records into report objects for display. The payroll client is
 * checked first: nothing is read unless the client has QST switched on, and the employee must be
 * flagged as subject to it. Each record becomes one Quellensteuer. Numeric codes are turned into
 * readable text through converter classes. Municipality, canton and country codes are resolved to
 * names through a system database context that stays open for the whole loop. Address lines are
 * joined into one multi-line string. Errors are logged rather than thrown, so a null result can
 * mean a switched-off client, an exempt employee, no records, or a failure.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using GalneLor.Report.Lohn.Unternehmen;

namespace GalneLor.Report.Lohn.Mitarbeiter
{
    /// <summary>
    /// One report entry per QST record of an employee: a validity label, a type text, and detail
    /// objects for the employee and for the partner.
    /// </summary>
    public class Quellensteuer
    {

        /// <summary>
        /// Sets the label to null and the type to empty, and creates both detail objects, so code
        /// that fills them can write to their members at once.
        /// </summary>
        public Quellensteuer()
        {
            GueltigAb = null;
            Typ = string.Empty;
            QST_DetailMitarbeiter = new QSTDetailMitarbeiter();
            QST_DetailPartner = new QSTDetailPartner();
        }

        /// <summary>
        /// Set by GetDatenMitarbeiterQuellensteuer to the billing-period label, a space, and the
        /// record's year.
        /// </summary>
        public string? GueltigAb { get; set; }

        /// <summary>
        /// Holds the resource text chosen by GetMitarbeiterQSTTyp from the record's declaration
        /// category, or an empty string when the category is not one of the three known values.
        /// </summary>
        public string? Typ { get; set; }

        public QSTDetailMitarbeiter QST_DetailMitarbeiter { get; set; }

        public QSTDetailPartner QST_DetailPartner { get; set; }


        /// <summary>
        /// Returns one entry per QST record of pMitarbeiter, or null when there is nothing to show.
        /// With pAlleQSTDetailsLesen false, only the single record from SelectOne by employee ID is
        /// used; with true, every record from SelectAll is mapped. With pAufDBLesen false, the
        /// passed employee object is used as-is instead of being reloaded, so it must already carry
        /// the QST flag and ID.
        /// </summary>
        public static List<Quellensteuer>? GetDatenMitarbeiterQuellensteuer(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, bool pAlleQSTDetailsLesen, bool pAufDBLesen = true)
        {
            // Stays null unless the employee is QST-liable, and is assigned only once, after the
            // loop, so a failure in between always yields null.
            List<Quellensteuer> result = null;
            AMAMOLOMitarbeiter vMitarbeiter = null;
            bool vQSTMandantAktiv = false;

            try
            {
                // The client is looked up through the global GLMandantLohn, not through the
                // employee. If it is not found, vQSTMandantAktiv stays false and the method
                // returns null.
                AMAMOLOMandantLohn vMandant = AMADBLOMandantLohn.SelectOneLight(pContextMandantLohn, AALGlobal.GLMandantLohn);
                if (vMandant != null)
                {
                    vQSTMandantAktiv = vMandant.AMAMLQSTAktiv;
                }

                if (vQSTMandantAktiv && pMitarbeiter != null)
                {
                    if (pAufDBLesen)
                    {
                        vMitarbeiter = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, pMitarbeiter);
                    }
                    else
                    {
                        vMitarbeiter = pMitarbeiter;
                    }

                    if (vMitarbeiter != null)
                    {
                        // A single system-database context serves all municipality, canton and
                        // country lookups for every record. It is disposed when the loop ends, so
                        // those lookups must stay inside this block.
                        using (AOSystemContextCore vSYSTEMContext = new AOSystemContextCore((AALGlobal.GLDatenbankSystemConnectionString)))
                        {
                            // Makes sure the connection is open before the first
                            // SelectOneFromListOrDB call uses it.
                            AOSystemContextCore.CheckDbConnectionOpen(vSYSTEMContext);
                            List<Quellensteuer> _daten = null;
                            Quellensteuer vQuellensteuer = null;

                            // A non-liable employee skips the whole mapping, and result keeps its
                            // initial null.
                            if (vMitarbeiter.AMAMIQSTPlichtig)
                            {
                                List<AMAMOLOMitarbeiterQST> vDatenQST = new List<AMAMOLOMitarbeiterQST>();
                                if (!pAlleQSTDetailsLesen)
                                {
                                    AMAMOLOMitarbeiterQST vMiQST = AMADBLOMitarbeiterQST.SelectOne(pContextMandantLohn, vMitarbeiter.AMAMIMitarbeiterID);
                                    if (vMiQST != null)
                                    {
                                        vDatenQST.Add(vMiQST);
                                    }
                                }
                                else
                                {
                                    // Copies the sequence from SelectAll into a new list. If
                                    // SelectAll returned null, the List constructor would throw,
                                    // and the catch below would log it and the method would return
                                    // null.
                                    vDatenQST = new List<AMAMOLOMitarbeiterQST>(AMADBLOMitarbeiterQST.SelectAll(pContextMandantLohn, vMitarbeiter));
                                }


                                // An empty record list leaves _daten null, so the caller gets null
                                // rather than an empty list.
                                if (vDatenQST != null && vDatenQST.Count > 0)
                                {
                                    foreach (AMAMOLOMitarbeiterQST vQST in vDatenQST)
                                    {
                                        vQuellensteuer = new Quellensteuer();
                                        // The list is created lazily on the first record, which is
                                        // why "no records" and "not liable" both end up as null.
                                        if (_daten == null)
                                        {
                                            _daten = new List<Quellensteuer>();
                                        }

                                        // A missing period ID is passed as 0. GueltigAb then
                                        // becomes the label returned for that ID, a space, and the
                                        // year.
                                        var vPeriodeBezeichnung = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(vQST.AMAMQPeriodeID ?? 0);
                                        vQuellensteuer.GueltigAb = vPeriodeBezeichnung + " " + vQST.AMAMQJJahr.ToString();
                                        vQuellensteuer.Typ = GetMitarbeiterQSTTyp(vQST);

                                        if (vQuellensteuer.QST_DetailMitarbeiter == null)
                                        {
                                            vQuellensteuer.QST_DetailMitarbeiter = new QSTDetailMitarbeiter();
                                        }

                                        // The same pattern repeats for each coded field below:
                                        // only a code greater than zero is converted, using the
                                        // current UI culture. Otherwise the detail property keeps
                                        // whatever the QSTDetailMitarbeiter constructor gave it.
                                        if (vQST.AMAMQSTKonfession > 0)
                                        {
                                            vQuellensteuer.QST_DetailMitarbeiter.Konfession = Convert.ToString(new AOLOKonfessionCodeToStringConverter().Convert(vQST.AMAMQSTKonfession, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture)!);
                                        }

                                        if (vQST.AMAMQSTZivilstand > 0)
                                        {
                                            vQuellensteuer.QST_DetailMitarbeiter.Zivilstand = Convert.ToString(new AOLOZivilstandCodeToStringConverter().Convert(vQST.AMAMQSTZivilstand, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture)!);
                                        }

                                        // The date fields here and below are copied unchanged,
                                        // whether or not a status code is present.
                                        vQuellensteuer.QST_DetailMitarbeiter.Zivilstand_gueltig_ab = vQST.AMAMQSTZivilstandGueltigAb;

                                        if (vQST.AMAMQSTBeschaeftigung > 0)
                                        {
                                            vQuellensteuer.QST_DetailMitarbeiter.Beschaeftigungsart = Convert.ToString(new AOLOBeschaeftigungCodeToStringConverter().Convert(vQST.AMAMQSTBeschaeftigung, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture)!);
                                        }

                                        // Only an explicit true fills the further-employment
                                        // details. Both false and null fall to the else branch,
                                        // which shows the resource "no" text.
                                        if (vQST.AMAMQSTWeitereBeschaeftigungJN == true)
                                        {
                                            if (vQST.AMAMQSTWeitereBeschaeftigung > 0)
                                            {
                                                vQuellensteuer.QST_DetailMitarbeiter.WeitereBeschaeftigung = Convert.ToString(new AOLOWeitereBeschaeftigungCodeToStringConverter().Convert(vQST.AMAMQSTWeitereBeschaeftigung, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture)!);
                                            }

                                            // A null flag is treated as false, so the report never
                                            // shows an undetermined value here.
                                            vQuellensteuer.QST_DetailMitarbeiter.Pensum_nicht_bestimmbar = vQST.AMAMQSTWeitereAGArbeitspensumNichtBestimmbar ?? false;

                                            if (vQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp > 0)
                                            {

                                                vQuellensteuer.QST_DetailMitarbeiter.Zusaetzlicher_AG_Ersatzeinkuenfte = Convert.ToString(new AOLOWeitereAGErsatzeinkuenfteCodeToStringConverter().Convert(vQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture)!);

                                                // Apart from the converted text, only type 20
                                                // supplies a total employment level and only type 30
                                                // supplies a total wage sum, each defaulting to 0
                                                // when null. Any other positive type gets the text
                                                // alone.
                                                if (vQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp == 20)
                                                {
                                                    vQuellensteuer.QST_DetailMitarbeiter.Zusaetzlicher_AG_Beschaeftigungsgrad = vQST.AMAMQSTWeitereAGTotalBeschGrad ?? 0;
                                                }

                                                if (vQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp == 30)
                                                {
                                                    vQuellensteuer.QST_DetailMitarbeiter.Zusaetzlicher_AG_Bruttolohnsumme = vQST.AMAMQSTWeitereAGTotalLohn ?? 0;

                                                }
                                            }
                                        }
                                        else
                                        {
                                            vQuellensteuer.QST_DetailMitarbeiter.WeitereBeschaeftigung = AOResource.TXT_Nein;
                                        }

                                        // The workplace is filled only when the unit lookup
                                        // returns exactly one entry. Zero or several matches leave
                                        // Arbeitsort unset rather than picking one.
                                        if (vQST.AMAMQArbeitsstaetteID != null)
                                        {
                                            if (vQST.AMAMQArbeitsstaetteID > 0)
                                            {
                                                var vArbeitsortDaten = Arbeitsort.GetDatenUnternehmensArbeitsort(pContextMandantLohn, vQST.AMAMQArbeitsstaetteID ?? 0);
                                                if (vArbeitsortDaten != null && vArbeitsortDaten.Count == 1)
                                                {
                                                    vQuellensteuer.QST_DetailMitarbeiter.Arbeitsort = vArbeitsortDaten[0];
                                                }
                                            }
                                        }

                                        vQuellensteuer.QST_DetailMitarbeiter.Beschaeftigungsgrad = vQST.AMAMQBeschaeftigungsGrad;
                                        vQuellensteuer.QST_DetailMitarbeiter.AnzahlFerientage = vQST.AMAMQSTFerientagProJahr;
                                        vQuellensteuer.QST_DetailMitarbeiter.WoechtlicheArbeitszeitStunden = vQST.AMAMQSTIndivArbeitsZeitProWoche;
                                        vQuellensteuer.QST_DetailMitarbeiter.WoechtlicheArbeitszeitLektionen = vQST.AMAMQSTIndivLektionenProWoche;

                                        // Only code 1 counts as receiving a pension. Zero, null or
                                        // any other value gives false.
                                        if (vQST.AMAMQSTRente == 1)
                                        {
                                            vQuellensteuer.QST_DetailMitarbeiter.Rentenbezug = true;
                                        }
                                        else
                                        {
                                            vQuellensteuer.QST_DetailMitarbeiter.Rentenbezug = false;
                                        }

                                        if (vQST.AMAMQSTKonkubinat > 0)
                                        {
                                            vQuellensteuer.QST_DetailMitarbeiter.Konkubinat = Convert.ToString(new AOLOKonkubinatCodeToStringConverter().Convert(vQST.AMAMQSTKonkubinat, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture)!);
                                        }

                                        // The category text needs a code greater than zero. The
                                        // detail below is chosen separately, by the exact
                                        // procedure value.
                                        if (vQST.AMAMQSTAbrechnungsverfahren != null)
                                        {
                                            if (vQST.AMAMQSTAbrechnungsverfahren > 0)
                                            {
                                                vQuellensteuer.QST_DetailMitarbeiter.QST_Kategorie = Convert.ToString(new AOLOQSTCodeKategorieTypCodeToStringConverter().Convert(vQST.AMAMQSTAbrechnungsverfahren, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture)!);
                                            }
                                        }

                                        // Procedure 1 shows the raw QST code and procedure 3 shows
                                        // the free-text open category. Procedure 2 shows the
                                        // converted predefined category, but only when that
                                        // category is above zero. Any other value leaves
                                        // DetailZurQST_Kategorie untouched.
                                        if (vQST.AMAMQSTAbrechnungsverfahren == 1)
                                        {
                                            vQuellensteuer.QST_DetailMitarbeiter.DetailZurQST_Kategorie = vQST.AMAMQSTCode;
                                        }
                                        else if (vQST.AMAMQSTAbrechnungsverfahren == 3)
                                        {
                                            vQuellensteuer.QST_DetailMitarbeiter.DetailZurQST_Kategorie = vQST.AMAMQSTOffeneKategorie;
                                        }
                                        else if (vQST.AMAMQSTAbrechnungsverfahren == 2)
                                        {
                                            if (vQST.AMAMQSTVordefinierteKategorie != null && vQST.AMAMQSTVordefinierteKategorie > 0)
                                            {
                                                vQuellensteuer.QST_DetailMitarbeiter.DetailZurQST_Kategorie = Convert.ToString(new AOLOQSTKategorieCodeToStringConverter().Convert(vQST.AMAMQSTVordefinierteKategorie, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture)!);
                                            }
                                        }

                                        // A null municipality number is looked up as 0. If that
                                        // finds nothing, the name and canton code stay unset.
                                        vQuellensteuer.QST_DetailMitarbeiter.QST_GemeindeNr = vQST.AMAMQSTGemeindeNr;

                                        var vGemeinde = ASYDBUmwandlungPlzGemeinde.SelectOneFromListOrDB(vSYSTEMContext, new ASYMOStrukGemeinde()
                                        {
                                            GemeindeNr = vQST.AMAMQSTGemeindeNr ?? 0
                                        });

                                        if (vGemeinde != null)
                                        {
                                            vQuellensteuer.QST_DetailMitarbeiter.QST_GemeindeName = vGemeinde.GemeindeName;
                                            vQuellensteuer.QST_DetailMitarbeiter.QST_Kantonskuerzel = vGemeinde.KantonCD;
                                        }

                                        // The canton name can be resolved only after the
                                        // municipality lookup has supplied the canton code, so
                                        // this step must stay after it. The name is fetched in the
                                        // language from the user configuration.
                                        if (!string.IsNullOrEmpty(vQuellensteuer.QST_DetailMitarbeiter.QST_Kantonskuerzel))
                                        {
                                            var vKanton = ASYDBKantone.SelectOneFromListOrDB(vSYSTEMContext, new ASYMOKantone() { ASYKAKantonCode = vQuellensteuer.QST_DetailMitarbeiter.QST_Kantonskuerzel }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                            if (vKanton != null)
                                            {
                                                vQuellensteuer.QST_DetailMitarbeiter.QST_Kanton = vKanton.ASYKABezeichnung;
                                            }
                                        }

                                        // Status 0 leaves Aufenthaltsstatus empty and also skips
                                        // the whole residence block further down.
                                        if (vQST.AMAMQSTWohnsitzStatus != 0)
                                        {
                                            vQuellensteuer.QST_DetailMitarbeiter.Aufenthaltsstatus = Convert.ToString(new AOLOQSTAufenthalterCodeToStringConverter().Convert(vQST.AMAMQSTWohnsitzStatus, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture)!);
                                        }

                                        // The individual residence parts are stored alongside the
                                        // joined KompletteAdresse, so the report can use either
                                        // form.
                                        vQuellensteuer.QST_DetailMitarbeiter.Wohnsitzadresse = new QSTDetailMitarbeiterWohnsitzAdresse();
                                        vQuellensteuer.QST_DetailMitarbeiter.Wohnsitzadresse.Zusatz = vQST.AMAMQSTWohnsitzZusatz;
                                        vQuellensteuer.QST_DetailMitarbeiter.Wohnsitzadresse.Strasse = vQST.AMAMQSTWohnsitzStrasse;
                                        vQuellensteuer.QST_DetailMitarbeiter.Wohnsitzadresse.Postfach = vQST.AMAMQSTWohnsitzPostfach;
                                        vQuellensteuer.QST_DetailMitarbeiter.Wohnsitzadresse.Land = vQST.AMAMQSTWohnsitzLandCD;
                                        vQuellensteuer.QST_DetailMitarbeiter.Wohnsitzadresse.Plz = vQST.AMAMQSTWohnsitzPlz;
                                        vQuellensteuer.QST_DetailMitarbeiter.Wohnsitzadresse.Ort = vQST.AMAMQSTWohnsitzOrt;

                                        // Joins supplement, street and P.O. box with newlines,
                                        // skipping empty parts, and then always adds a final
                                        // "country - postcode town" line. For example, an empty
                                        // supplement and P.O. box with street "Hauptstrasse 1",
                                        // country "CH", postcode "8000" and town "Zürich" gives
                                        // "Hauptstrasse 1", a newline, then "CH - 8000 Zürich".
                                        string vAdresse = string.Empty;
                                        if (!string.IsNullOrEmpty(vQST.AMAMQSTWohnsitzZusatz))
                                        {
                                            vAdresse = vQST.AMAMQSTWohnsitzZusatz;
                                        }

                                        if (!string.IsNullOrEmpty(vQST.AMAMQSTWohnsitzStrasse))
                                        {
                                            if (!string.IsNullOrEmpty(vAdresse))
                                            {
                                                vAdresse = vAdresse + System.Environment.NewLine + vQST.AMAMQSTWohnsitzStrasse;
                                            }
                                            else
                                            {
                                                vAdresse = vQST.AMAMQSTWohnsitzStrasse;
                                            }
                                        }

                                        if (!string.IsNullOrEmpty(vQST.AMAMQSTWohnsitzPostfach))
                                        {
                                            if (!string.IsNullOrEmpty(vAdresse))
                                            {
                                                vAdresse = vAdresse + System.Environment.NewLine + vQST.AMAMQSTWohnsitzPostfach;
                                            }
                                            else
                                            {
                                                vAdresse = vQST.AMAMQSTWohnsitzPostfach;
                                            }
                                        }

                                        // The last line is added even when country, postcode and
                                        // town are all empty, so KompletteAdresse is never an
                                        // empty string. At minimum it is " - " followed by a
                                        // space.
                                        if (!string.IsNullOrEmpty(vAdresse))
                                        {
                                            vAdresse = vAdresse + System.Environment.NewLine + vQST.AMAMQSTWohnsitzLandCD + " - " + vQST.AMAMQSTWohnsitzPlz + " " + vQST.AMAMQSTWohnsitzOrt;
                                        }
                                        else
                                        {
                                            vAdresse = vQST.AMAMQSTWohnsitzLandCD + " - " + vQST.AMAMQSTWohnsitzPlz + " " + vQST.AMAMQSTWohnsitzOrt;
                                        }
                                        vQuellensteuer.QST_DetailMitarbeiter.Wohnsitzadresse.KompletteAdresse = vAdresse;

                                        if (vQST.AMAMQSTWohnsitzStatus != 0)
                                        {
                                            // Status 3 resolves the residence municipality and
                                            // canton names from their codes, each only when its
                                            // code is present.
                                            if (vQST.AMAMQSTWohnsitzStatus == 3)
                                            {
                                                if (vQST.AMAMQSTWohnsitzGemeindeNr != null)
                                                {
                                                    vQuellensteuer.QST_DetailMitarbeiter.WohngemeindeNr = vQST.AMAMQSTWohnsitzGemeindeNr;

                                                    // The lookup uses the same municipality conversion
                                                    // as for the tax municipality, with a null number
                                                    // treated as 0. That cannot occur here, because of
                                                    // the null check above.
                                                    var vGemeindeMitarbeiter = ASYDBUmwandlungPlzGemeinde.SelectOneFromListOrDB(vSYSTEMContext, new ASYMOStrukGemeinde()
                                                    {
                                                        GemeindeNr = vQST.AMAMQSTWohnsitzGemeindeNr ?? 0
                                                    });

                                                    if (vGemeindeMitarbeiter != null)
                                                    {
                                                        vQuellensteuer.QST_DetailMitarbeiter.WohngemeindeName = vGemeindeMitarbeiter.GemeindeName;
                                                    }
                                                }

                                                if (!string.IsNullOrEmpty(vQST.AMAMQSTWohnsitzKantonCD))
                                                {
                                                    vQuellensteuer.QST_DetailMitarbeiter.Wohnkantonskuerzel = vQST.AMAMQSTWohnsitzKantonCD;
                                                    var vKantonMitarbeiter = ASYDBKantone.SelectOneFromListOrDB(vSYSTEMContext, new ASYMOKantone() { ASYKAKantonCode = vQST.AMAMQSTWohnsitzKantonCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                                    if (vKantonMitarbeiter != null)
                                                    {
                                                        vQuellensteuer.QST_DetailMitarbeiter.Wohnkanton = vKantonMitarbeiter.ASYKABezeichnung;
                                                    }
                                                }
                                            }
                                            else if (vQST.AMAMQSTWohnsitzStatus == 1)
                                            {
                                                vQuellensteuer.QST_DetailMitarbeiter.Wohnkantonskuerzel = vQST.AMAMQSTWohnsitzKantonCD;
                                                vQuellensteuer.QST_DetailMitarbeiter.Wohnkanton = AOResource.TXT_Ausland;
                                            }
                                            else if (vQST.AMAMQSTWohnsitzStatus == 2)
                                            {
                                                vQuellensteuer.QST_DetailMitarbeiter.Wohnkantonskuerzel = vQST.AMAMQSTWohnsitzKantonCD;
                                                vQuellensteuer.QST_DetailMitarbeiter.Wohnkanton = AOResource.TXT_Ausland;

                                                vQuellensteuer.QST_DetailMitarbeiter.Wochenaufenthalt_Adresse = new QSTDetailMitarbeiterWohnsitzAdresse();
                                                vQuellensteuer.QST_DetailMitarbeiter.Wochenaufenthalt_Adresse.Zusatz = vQST.AMAMQSTWochenAufAdrZusatz;
                                                vQuellensteuer.QST_DetailMitarbeiter.Wochenaufenthalt_Adresse.Postfach = vQST.AMAMQSTWochenAufAdrPostfach;
                                                vQuellensteuer.QST_DetailMitarbeiter.Wochenaufenthalt_Adresse.Strasse = vQST.AMAMQSTWochenAufAdrStrasse;
                                                vQuellensteuer.QST_DetailMitarbeiter.Wochenaufenthalt_Adresse.Land = vQST.AMAMQSTWochenAufAdrLandCD;
                                                vQuellensteuer.QST_DetailMitarbeiter.Wochenaufenthalt_Adresse.Plz = vQST.AMAMQSTWochenAufAdrPlz;
                                                vQuellensteuer.QST_DetailMitarbeiter.Wochenaufenthalt_Adresse.Ort = vQST.AMAMQSTWochenAufAdrOrt;

                                                // Built with the same rules as the residence address
                                                // above: optional supplement, street and P.O. box
                                                // lines, then a country, postcode and town line that
                                                // is always added.
                                                string vAdresseAuslandWoh = string.Empty;
                                                if (!string.IsNullOrEmpty(vQST.AMAMQSTWochenAufAdrZusatz))
                                                {
                                                    vAdresseAuslandWoh = vQST.AMAMQSTWochenAufAdrZusatz;
                                                }

                                                if (!string.IsNullOrEmpty(vQST.AMAMQSTWochenAufAdrStrasse))
                                                {
                                                    if (!string.IsNullOrEmpty(vAdresseAuslandWoh))
                                                    {
                                                        vAdresseAuslandWoh = vAdresseAuslandWoh + System.Environment.NewLine + vQST.AMAMQSTWochenAufAdrStrasse;
                                                    }
                                                    else
                                                    {
                                                        vAdresseAuslandWoh = vQST.AMAMQSTWochenAufAdrStrasse;
                                                    }
                                                }

                                                if (!string.IsNullOrEmpty(vQST.AMAMQSTWochenAufAdrPostfach))
                                                {
                                                    if (!string.IsNullOrEmpty(vAdresseAuslandWoh))
                                                    {
                                                        vAdresseAuslandWoh = vAdresseAuslandWoh + System.Environment.NewLine + vQST.AMAMQSTWochenAufAdrPostfach;
                                                    }
                                                    else
                                                    {
                                                        vAdresseAuslandWoh = vQST.AMAMQSTWochenAufAdrPostfach;
                                                    }
                                                }

                                                if (!string.IsNullOrEmpty(vAdresseAuslandWoh))
                                                {
                                                    vAdresseAuslandWoh = vAdresseAuslandWoh + System.Environment.NewLine + vQST.AMAMQSTWochenAufAdrLandCD + " - " + vQST.AMAMQSTWochenAufAdrPlz + " " + vQST.AMAMQSTWochenAufAdrOrt;
                                                }
                                                else
                                                {
                                                    vAdresseAuslandWoh = vQST.AMAMQSTWochenAufAdrLandCD + " - " + vQST.AMAMQSTWochenAufAdrPlz + " " + vQST.AMAMQSTWochenAufAdrOrt;
                                                }
                                                vQuellensteuer.QST_DetailMitarbeiter.Wochenaufenthalt_Adresse.KompletteAdresse = vAdresseAuslandWoh;
                                            }
                                        }

                                        if (vQuellensteuer.QST_DetailPartner == null)
                                        {
                                            vQuellensteuer.QST_DetailPartner = new QSTDetailPartner();
                                        }

                                        // The partner's name and birth date are copied for every
                                        // record, even when they are empty.
                                        vQuellensteuer.QST_DetailPartner.Name = vQST.AMAMQSTPartnerName;
                                        vQuellensteuer.QST_DetailPartner.Vorname = vQST.AMAMQSTPartnerVorname;
                                        vQuellensteuer.QST_DetailPartner.Geburtsdatum = vQST.AMAMQSTPartnerGeburtsdatum;

                                        // When the partner shares the address, the employee's
                                        // address lookup is reused. The partner's first and last
                                        // name are written onto the object returned by DeepClone,
                                        // not onto vMitarbeiter, which the later loop iterations
                                        // still read and which may be the caller's own object.
                                        if (vQST.AMAMQSTPartnerGleicheAdresse == true)
                                        {
                                            var vMitarbeiterQST = vMitarbeiter.DeepClone<AMAMOLOMitarbeiter>();
                                            vMitarbeiterQST.AMAMIVorname = vQST.AMAMQSTPartnerVorname;
                                            vMitarbeiterQST.AMAMIName = vQST.AMAMQSTPartnerName;

                                            var vPartnerAdresse = MitarbeiterAdresse.GetDatenMitarbeiterAdresse(pContextMandantLohn, vMitarbeiterQST, false);
                                            if (vPartnerAdresse != null)
                                            {
                                                // These writes go into the Adresse object that
                                                // QSTDetailPartner provides. If no address is found,
                                                // Adresse keeps whatever it already held.
                                                vQuellensteuer.QST_DetailPartner.Adresse.KompletteAdresse = vPartnerAdresse.KompletteAdresse;
                                                vQuellensteuer.QST_DetailPartner.Adresse.Zusatz = vPartnerAdresse.Zusatz;
                                                vQuellensteuer.QST_DetailPartner.Adresse.Strasse = vPartnerAdresse.Strasse;
                                                // Unlike the other fields, the P.O. box goes through
                                                // AOUTools.ConcatPostfach rather than being copied
                                                // unchanged.
                                                vQuellensteuer.QST_DetailPartner.Adresse.Postfach = AOUTools.ConcatPostfach(vPartnerAdresse.Postfach);
                                                vQuellensteuer.QST_DetailPartner.Adresse.Plz = vPartnerAdresse.Plz;
                                                vQuellensteuer.QST_DetailPartner.Adresse.Ort = vPartnerAdresse.Ort;
                                                vQuellensteuer.QST_DetailPartner.Adresse.Land = vPartnerAdresse.Land;
                                            }
                                        }
                                        else
                                        {
                                            // When the address is not shared, the partner address
                                            // is built from the partner fields of the QST record
                                            // itself.
                                            vQuellensteuer.QST_DetailPartner.Adresse = QSTDetailPartnerAdresse.GetDatenQSTPartnerAdresse(pContextMandantLohn, vQST, false);
                                        }

                                        // An explicit true shows the resource text for an unknown
                                        // number. Otherwise the stored number is formatted by
                                        // AOUTools, whatever its value.
                                        if (vQST.AMAMQSTPartnerSozVerNrUnbekannt == true)
                                        {
                                            vQuellensteuer.QST_DetailPartner.Sozialversicherungsnummer = AOResource.TXT_Nummer_Unbekannt;
                                        }
                                        else
                                        {
                                            vQuellensteuer.QST_DetailPartner.Sozialversicherungsnummer = AOUTools.SozialversicherungsNrFormat(vQST.AMAMQSTPartnerSozialversicherungsNr);
                                        }

                                        if (vQuellensteuer.QST_DetailPartner.Einkommen_des_Partners == null)
                                        {
                                            vQuellensteuer.QST_DetailPartner.Einkommen_des_Partners = new QSTDetailPartnerEinkommen();
                                        }

                                        // Null means the same as "no income" here.
                                        vQuellensteuer.QST_DetailPartner.Einkommen_des_Partners.Bezieht_der_Partner_ein_Einkommen = vQST.AMAMQSTPartnerEinkommenAuswahl ?? false;

                                        if (vQST.AMAMQSTPartnerEinkommen > 0)
                                        {
                                            vQuellensteuer.QST_DetailPartner.Einkommen_des_Partners.Typ = Convert.ToString(new AOLOPartnerEinkommenCodeToStringConverter().Convert(vQST.AMAMQSTPartnerEinkommen, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture)!);
                                        }

                                        if (vQST.AMAMQSTPartnerBeschaeftigung > 0)
                                        {
                                            vQuellensteuer.QST_DetailPartner.Einkommen_des_Partners.Beschaeftigungsart = Convert.ToString(new AOLOBeschaeftigungCodeToStringConverter().Convert(vQST.AMAMQSTPartnerBeschaeftigung, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture)!);
                                        }

                                        // The raw canton and country codes are kept even when the
                                        // name lookup fails, so the report can still show the
                                        // code.
                                        vQuellensteuer.QST_DetailPartner.Einkommen_des_Partners.Arbeitsort_Kantonskuerzel = vQST.AMAMQSTPartnerArbeitsortkantonCD;

                                        if (!string.IsNullOrEmpty(vQST.AMAMQSTPartnerArbeitsortkantonCD))
                                        {
                                            var vArbeitsortKanton = ASYDBKantone.SelectOneFromListOrDB(vSYSTEMContext, new ASYMOKantone() { ASYKAKantonCode = vQST.AMAMQSTPartnerArbeitsortkantonCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                            if (vArbeitsortKanton != null)
                                            {
                                                vQuellensteuer.QST_DetailPartner.Einkommen_des_Partners.Arbeitsort_Kanton = vArbeitsortKanton.ASYKABezeichnung;
                                            }
                                        }

                                        vQuellensteuer.QST_DetailPartner.Einkommen_des_Partners.Arbeitsort_Landkuerzel = vQST.AMAMQSTPartnerArbeitsortLandCD;

                                        if (!string.IsNullOrEmpty(vQST.AMAMQSTPartnerArbeitsortLandCD))
                                        {
                                            // Country names come from the states table in the
                                            // user's configured language, just as canton names
                                            // come from the cantons table.
                                            var vArbeitsortLand = ASYDBStaaten.SelectOneFromListOrDB(vSYSTEMContext, new ASYMOStaaten() { ASYSTStaatCode = vQST.AMAMQSTPartnerArbeitsortLandCD }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                                            if (vArbeitsortLand != null)
                                            {
                                                vQuellensteuer.QST_DetailPartner.Einkommen_des_Partners.Arbeitsort_Land = vArbeitsortLand.ASYSTBezeichnung;
                                            }
                                        }

                                        vQuellensteuer.QST_DetailPartner.Einkommen_des_Partners.Beginn_der_Taetigkeit = vQST.AMAMQSTPartnerTaetigkeitBeginn;
                                        vQuellensteuer.QST_DetailPartner.Einkommen_des_Partners.Ende_der_Taetigkeit = vQST.AMAMQSTPartnerTaetigkeitEnde;

                                        // The entry is appended only after all its fields are
                                        // filled. The list order therefore follows the order
                                        // returned by SelectOne or SelectAll.
                                        _daten.Add(vQuellensteuer);
                                    }
                                }

                                // Assigned even when _daten is still null, which is how a liable
                                // employee with no records ends up with a null result.
                                result = _daten;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the innermost exception is logged. The caller sees no exception, only a
                // null return, and cannot tell a failure apart from missing data.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return result;
        }

        /// <summary>
        /// Maps the declaration category of a record to a resource text. Category 100 gives
        /// TXT_Eintritt, 200 gives TXT_Mutation and 300 gives TXT_Austritt. A null record or any
        /// other category gives an empty string.
        /// </summary>
        private static string GetMitarbeiterQSTTyp(AMAMOLOMitarbeiterQST pMitarbeiterQST)
        {
            string result = string.Empty;

            try
            {
                if (pMitarbeiterQST != null)
                {
                    if (pMitarbeiterQST.AMAMQSTDeklarationsKategorie == 100)
                    {
                        result = AOResource.TXT_Eintritt;
                    }
                    else if (pMitarbeiterQST.AMAMQSTDeklarationsKategorie == 200)
                    {
                        result = AOResource.TXT_Mutation;
                    }
                    else if (pMitarbeiterQST.AMAMQSTDeklarationsKategorie == 300)
                    {
                        result = AOResource.TXT_Austritt;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and the empty string is returned, so one bad record does not
                // stop the caller's loop through this call.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return result;
        }
    }
}

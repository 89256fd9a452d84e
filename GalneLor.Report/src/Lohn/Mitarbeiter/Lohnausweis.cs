/*
 * Assembles one employee's salary-certificate details for a report by merging the employee record
 * with the payroll client record selected through AALGlobal.GLMandantLohn. Some fields come from
 * the employee alone and some from the client alone. For several flags the client setting decides
 * whether the employee's own value applies, a fixed true is used, or false. Free texts from client
 * and employee are joined into single strings, and share-plan status flags become a
 * comma-separated list of resource texts. As in the sibling readers, the employee is reloaded or
 * taken as given, and any failure returns defaults.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Resources.Resources;

namespace GalneLor.Report.Lohn.Mitarbeiter
{
    public class Lohnausweis
    {
        /// <summary>
        /// Objekt Lohnausweis initialisieren
        /// </summary>
        public Lohnausweis()
        {
            // Empty strings and false are what a report gets for every field when the employee is
            // null, not found, or reading fails.
            this.Bescheinigungstyp = string.Empty;
            this.UnentgeldlicheBefoerderungZwischenWohnUndArbeitsort = false;
            this.KantinenverpflegungLunchChecks = false;
            this.EffektiveSpesenExpatriates = false;
            this.WerdenBedingungen_RZ_52_eingehalten = false;
            this.WeitereGehaltsnebenleistungen = string.Empty;
            this.Bemerkungen = string.Empty;
            this.Spesenreglement = false;
            this.Privatanteil_an_Geschaeftswagen = false;
            this.MitarbeiterbeteiligungVerkehrswert = false;
            this.PrivatanteilGeschaeftswagen_im_Veranlagungsverfahren_abzuklaeren = false;
            this.MA_bezahlt_Prozent_pro_MonatPrivatanteil = false;
            this.Mitarbeiterbeteilungen_noch_ohne_steuerbaresEinkommen = string.Empty;
            this.Mitarbeiterbeteiligung_durch_Drittgesellschaft = string.Empty;
            this.Kinderzulagen_durchAusgleichskasse_ausbezahlt = string.Empty;
            this.Umzugskosten_durch_Arbeitgeber = string.Empty;

        }   //  public Lohnausweis()

        public string Bescheinigungstyp { get; set; }

        public bool UnentgeldlicheBefoerderungZwischenWohnUndArbeitsort { get; set; }

        public bool KantinenverpflegungLunchChecks { get; set; }

        public bool EffektiveSpesenExpatriates { get; set; }

        public bool WerdenBedingungen_RZ_52_eingehalten { get; set; }

        public string WeitereGehaltsnebenleistungen { get; set; }

        public string Bemerkungen { get; set; }

        public bool Spesenreglement { get; set; }

        public bool Privatanteil_an_Geschaeftswagen { get; set; }

        public bool MitarbeiterbeteiligungVerkehrswert { get; set; }

        public bool PrivatanteilGeschaeftswagen_im_Veranlagungsverfahren_abzuklaeren { get; set; }

        public bool MA_bezahlt_Prozent_pro_MonatPrivatanteil { get; set; }

        public string Mitarbeiterbeteilungen_noch_ohne_steuerbaresEinkommen { get; set; }

        public string Mitarbeiterbeteiligung_durch_Drittgesellschaft { get; set; }

        public string Kinderzulagen_durchAusgleichskasse_ausbezahlt { get; set; }

        public string Umzugskosten_durch_Arbeitgeber { get; set; }

        /// <summary>
        /// Mitarbeiter Lohnausweis lesen
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung</param>
        /// <param name="pMitarbeiter">Mitarbeiter</param>
        /// <param name="pAufDBLesen">Lesen von Datenbank ja/nein (wenn die Selektion des Mitarbeiters vorgängig schon üfegeführt wurde und vorhanden ist, kann die nochmalige Suche in der Datenbank vermieden werden.</param>
        /// <returns>neues Objekt der Klasse Mitarbeiter-Lohnausweis</returns>
        public static Lohnausweis GetDatenMitarbeiterLohnausweis(AOMandantLohnContextCore pContextMandantLohn,
                                                                 AMAMOLOMitarbeiter pMitarbeiter,
                                                                 bool pAufDBLesen = true)
        {
            Lohnausweis lohnausweis = new Lohnausweis();
            AMAMOLOMitarbeiter mitarbeiter = null;
            try
            {
                if (pMitarbeiter != null)
                {
                    // With true the given object is only the lookup key and the stored record is
                    // read again; a null result leaves the default Lohnausweis.
                    if (pAufDBLesen == true)
                    {
                        mitarbeiter = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, pMitarbeiter);
                    }
                    else
                    {
                        mitarbeiter = pMitarbeiter;
                    }
                    if (mitarbeiter != null)
                    {
                        // Fields go into a temporary object that replaces the default only at the
                        // end, so an exception anywhere below returns an all-default result.
                        Lohnausweis tmpLohnausweis = new Lohnausweis();
                        // The client record does not depend on the employee and is read once for
                        // all later decisions. If it is null, the RZ 52 flag stays false unless
                        // the employee defines it, Spesenreglement,
                        // Privatanteil_an_Geschaeftswagen and MitarbeiterbeteiligungVerkehrswert
                        // stay false, and only employee texts enter WeitereGehaltsnebenleistungen.
                        AMAMOLOMandantLohn mandantLohn = AMADBLOMandantLohn.SelectOneLight(pContextMandantLohn, AALGlobal.GLMandantLohn);
                        // Only a positive code is converted to text; otherwise Bescheinigungstyp
                        // stays empty, and a null converter result also becomes empty through
                        // Convert.ToString.
                        if (mitarbeiter.AMAMILohnausweisRenten>0)
                        {
                            tmpLohnausweis.Bescheinigungstyp = Convert.ToString(new AOLOLohnausweisRentenCodeToStringConverter().Convert(mitarbeiter.AMAMILohnausweisRenten,
                                                                                                                                            typeof(string),
                                                                                                                                            null,
                                                                                                                                            CultureInfo.CurrentCulture));
                        }   //  if (mitarbeiter.AMAMILohnausweisRenten > 0)
                        tmpLohnausweis.UnentgeldlicheBefoerderungZwischenWohnUndArbeitsort = mitarbeiter.AMAMIUnentgeldlicheBefoerderung;
                        tmpLohnausweis.KantinenverpflegungLunchChecks = mitarbeiter.AMAMIKantinenverpflegung;
                        tmpLohnausweis.EffektiveSpesenExpatriates = mitarbeiter.AMAMIEffektiveSpesenExpatriate;
                        // When the employee's definition is 2, the employee's own value decides;
                        // otherwise the client's value decides. In both cases only the value 1
                        // gives true. Example: definition 2 with employee value 0 gives false even
                        // if the client value is 1.
                        if (mitarbeiter.AMAMIBedingungenRz52Definition == 2)
                        {
                            if (mitarbeiter.AMAMIBedingungenRz52Eingehalten == 1)
                            {
                                tmpLohnausweis.WerdenBedingungen_RZ_52_eingehalten = true;
                            }   //  if (mitarbeiter.AMAMIBedingungenRz52Eingehalten == 1)
                            else
                            {
                                tmpLohnausweis.WerdenBedingungen_RZ_52_eingehalten = false;
                            }   //  else Bereich zu if (mitarbeiter.AMAMIBedingungenRz52Eingehalten == 1)
                        }   //  if (mitarbeiter.AMAMIBedingungenRz52Definition == 2)
                        else
                        {
                            if (mandantLohn != null)
                            {
                                if (mandantLohn.AMAMLBedingungenRz52Eingehalten == 1)
                                {
                                    tmpLohnausweis.WerdenBedingungen_RZ_52_eingehalten = true;
                                }   //  if (mandantLohn.AMAMLBedingungenRz52Eingehalten==1)
                                else
                                {
                                    tmpLohnausweis.WerdenBedingungen_RZ_52_eingehalten=false;
                                }   //  else Bereich zu if (mandantLohn.AMAMLBedingungenRz52Eingehalten==1)
                            }   //  if(mandantLohn!=null)
                        }   //  else Bereich zu if (mitarbeiter.AMAMIBedingungenRz52Definition == 2)
                        // Client texts are joined with a space, then employee texts are appended,
                        // the first after a comma and the second after a space. Example: client
                        // "A" and "B" with employee "C" and "D" give "A B, C D"; only client "B"
                        // and employee "D" give "B D".
                        string tmpGehaltsnebenleistung = string.Empty;
                        if (mandantLohn != null)
                        {
                            if(!string.IsNullOrEmpty(mandantLohn.AMAMLWeitereGehaltsnebenleistung1))
                            {
                                tmpGehaltsnebenleistung = mandantLohn.AMAMLWeitereGehaltsnebenleistung1;
                            }   //  if(!string.IsNullOrEmpty(mandantLohn.AMAMLWeitereGehaltsnebenleistung1))
                            if (!string.IsNullOrEmpty(mandantLohn.AMAMLWeitereGehaltsnebenleistung2))
                            {
                                // Trim removes the leading space the join leaves when the first
                                // client text is empty, but it also trims any outer whitespace of
                                // the texts themselves.
                                tmpGehaltsnebenleistung = (tmpGehaltsnebenleistung + " " + mandantLohn.AMAMLWeitereGehaltsnebenleistung2).Trim();
                            }   //  if (!string.IsNullOrEmpty(mandantLohn.AMAMLWeitereGehaltsnebenleistung2))
                        }   //  if (mandantLohn != null)
                        if (!string.IsNullOrEmpty(mitarbeiter.AMAMIWeitereGehaltsnebenleistung1))
                        {
                            // The comma only separates employee text from existing client text;
                            // with no client text the employee's first text stands alone without a
                            // separator.
                            if(!string.IsNullOrEmpty(tmpGehaltsnebenleistung))
                            {
                                tmpGehaltsnebenleistung = (tmpGehaltsnebenleistung + ", " + mitarbeiter.AMAMIWeitereGehaltsnebenleistung1).Trim();
                            }   //  if (!string.IsNullOrEmpty(tmpGehaltsnebenleistung))
                            else
                            {
                                tmpGehaltsnebenleistung = mitarbeiter.AMAMIWeitereGehaltsnebenleistung1;
                            }   //  else Bereich zu if (!string.IsNullOrEmpty(tmpGehaltsnebenleistung))
                        }   //  if(!string.IsNullOrEmpty(mitarbeiter.AMAMIWeitereGehaltsnebenleistung1))
                        if (!string.IsNullOrEmpty(mitarbeiter.AMAMIWeitereGehaltsnebenleistung2))
                        {
                            tmpGehaltsnebenleistung = (tmpGehaltsnebenleistung + " " + mitarbeiter.AMAMIWeitereGehaltsnebenleistung2).Trim();
                        }   //  if (!string.IsNullOrEmpty(mitarbeiter.AMAMIWeitereGehaltsnebenleistung2))
                        // An empty combination leaves the property at its constructor value, so it
                        // is never set to null here.
                        if(!string.IsNullOrEmpty(tmpGehaltsnebenleistung))
                        {
                            tmpLohnausweis.WeitereGehaltsnebenleistungen = tmpGehaltsnebenleistung;
                        }   //  if (!string.IsNullOrEmpty(tmpGehaltsnebenleistung))
                        // The two remark lines are joined with one space, for example "X" and "Y"
                        // give "X Y". With only the second line filled, Trim drops the leading
                        // space and "Y" remains.
                        string tmpBemerkungen = string.Empty;
                        if (!string.IsNullOrEmpty(mitarbeiter.AMAMILohnausweisBemerkung1))
                        {
                            tmpBemerkungen = mitarbeiter.AMAMILohnausweisBemerkung1;
                        }   //  if (!string.IsNullOrEmpty(mitarbeiter.AMAMILohnausweisBemerkung1))
                        if (!string.IsNullOrEmpty(mitarbeiter.AMAMILohnausweisBemerkung2))
                        {
                            tmpBemerkungen = (tmpBemerkungen + " " + mitarbeiter.AMAMILohnausweisBemerkung2).Trim();
                        }   //  if (!string.IsNullOrEmpty(mitarbeiter.AMAMILohnausweisBemerkung2))
                        if(!string.IsNullOrEmpty(tmpBemerkungen))
                        {
                            tmpLohnausweis.Bemerkungen = tmpBemerkungen;
                        }   //  if (!string.IsNullOrEmpty(tmpBemerkungen))
                        // Each of the three client settings below picks the source the same way: 3
                        // takes the employee's own flag, 2 forces true for every employee, and any
                        // other value gives false. Example: client Spesenreglement 2 sets the flag
                        // even for an employee whose own flag is false.
                        if(mandantLohn!=null)
                        {
                            if(mandantLohn.AMAMLSpesenreglement==3)
                            {
                                tmpLohnausweis.Spesenreglement = mitarbeiter.AMAMISpesenreglement;
                            }   //  if (mandantLohn.AMAMLSpesenreglement == 3)
                            else if(mandantLohn.AMAMLSpesenreglement==2)
                            {
                                tmpLohnausweis.Spesenreglement = true;
                            }   //  else if(mandantLohn.AMAMLSpesenreglement==2)
                            else
                            {
                                tmpLohnausweis.Spesenreglement = false;
                            }   //  else Bereich zu if (mandantLohn.AMAMLSpesenreglement == 3)
                        }   //  if (mandantLohn != null)
                        if(mandantLohn!=null)
                        {
                            if (mandantLohn.AMAMLPrivatGeschaeftswagen == 3)
                            {
                                tmpLohnausweis.Privatanteil_an_Geschaeftswagen = mitarbeiter.AMAMIPrivatGeschaeftswagen;
                            }   //  if (mandantLohn.AMAMLPrivatGeschaeftswagen == 3)
                            else if (mandantLohn.AMAMLPrivatGeschaeftswagen == 2)
                            {
                                tmpLohnausweis.Privatanteil_an_Geschaeftswagen = true;
                            }   //  else if(mandantLohn.AMAMLPrivatGeschaeftswagen==2)
                            else
                            {
                                tmpLohnausweis.Privatanteil_an_Geschaeftswagen = false;
                            }   //  else Bereich zu if (mandantLohn.AMAMLPrivatGeschaeftswagen == 3)
                        }   //  if (mandantLohn!=null)
                        if(mandantLohn!=null)
                        {
                            if (mandantLohn.AMAMLMitarbeiterbeteiligung == 3)
                            {
                                tmpLohnausweis.MitarbeiterbeteiligungVerkehrswert = mitarbeiter.AMAMIMitarbeiterbeteiligung;
                            }   //  if (mandantLohn.AMAMLMitarbeiterbeteiligung == 3)
                            else if (mandantLohn.AMAMLMitarbeiterbeteiligung == 2)
                            {
                                tmpLohnausweis.MitarbeiterbeteiligungVerkehrswert = true;
                            }   //  else if(mandantLohn.AMAMLMitarbeiterbeteiligung==2)
                            else
                            {
                                tmpLohnausweis.MitarbeiterbeteiligungVerkehrswert=false;
                            }   //  else Bereich zu if (mandantLohn.AMAMLMitarbeiterbeteiligung == 3)
                        }   //  if (mandantLohn!=null)
                        // These two flags come from the employee alone and do not depend on the
                        // client record.
                        tmpLohnausweis.PrivatanteilGeschaeftswagen_im_Veranlagungsverfahren_abzuklaeren = mitarbeiter.AMAMIPrivatanteilGeschaeftswagen;
                        tmpLohnausweis.MA_bezahlt_Prozent_pro_MonatPrivatanteil = mitarbeiter.AMAMIBezahltPrivatanteilGeschaeftswagen;
                        // Set to empty so the field has a defined value when the employee is not
                        // flagged as without taxable income, or none of the four status flags is
                        // set.
                        tmpLohnausweis.Mitarbeiterbeteilungen_noch_ohne_steuerbaresEinkommen = string.Empty;
                        // Status texts are gathered only for employees flagged without taxable
                        // income, in the fixed order TXT_AnwartschaftlicheRechte,
                        // TXT_Veraeusserungssperre, TXT_AusgabeNichtBewertbareOptionen,
                        // TXT_GesperrteMitarbeiteroptioen. Example: with the first and last flags
                        // set, the result is those two texts separated by ", ".
                        if (mitarbeiter.AMAMIOhneSteuerbaresEinkommen == true)
                        {
                            string tmpVorherZahlungsstatus = string.Empty;
                            if (mitarbeiter.AMAMIAnwartschaftlicheRechte == true)
                            {
                                tmpVorherZahlungsstatus = AOResource.TXT_AnwartschaftlicheRechte;
                            }   //  if (mitarbeiter.AMAMIAnwartschaftlicheRechte == true)
                            if (mitarbeiter.AMAMIVeraeusserungssperre == true)
                            {
                                // Each later text is prefixed with ", " only if something was
                                // already collected, so the list never starts with a separator.
                                if (!string.IsNullOrEmpty(tmpVorherZahlungsstatus))
                                {
                                    tmpVorherZahlungsstatus = tmpVorherZahlungsstatus + ", " + AOResource.TXT_Veraeusserungssperre;
                                }   //  if(!string.IsNullOrEmpty(tmpVorherZahlungsstatus))
                                else
                                {
                                    tmpVorherZahlungsstatus = AOResource.TXT_Veraeusserungssperre;
                                }   //  else Bereich zu if(!string.IsNullOrEmpty(tmpVorherZahlungsstatus))
                            }   //  if (mitarbeiter.AMAMIVeraeusserungssperre == true)
                            if (mitarbeiter.AMAMINichtBewertbareOptionen == true)
                            {
                                if (!string.IsNullOrEmpty(tmpVorherZahlungsstatus))
                                {
                                    tmpVorherZahlungsstatus = tmpVorherZahlungsstatus + ", " + AOResource.TXT_AusgabeNichtBewertbareOptionen;
                                }   //  if(!string.IsNullOrEmpty(tmpVorherZahlungsstatus))
                                else
                                {
                                    tmpVorherZahlungsstatus = AOResource.TXT_AusgabeNichtBewertbareOptionen;
                                }   //  else Bereich zu if(!string.IsNullOrEmpty(tmpVorherZahlungsstatus))
                            }   //  if (mitarbeiter.AMAMINichtBewertbareOptionen == true)
                            if (mitarbeiter.AMAMIGesperrteOptionen == true)
                            {
                                if (!string.IsNullOrEmpty(tmpVorherZahlungsstatus))
                                {
                                    tmpVorherZahlungsstatus = tmpVorherZahlungsstatus + ", " + AOResource.TXT_GesperrteMitarbeiteroptioen;
                                }   //  if(!string.IsNullOrEmpty(tmpVorherZahlungsstatus))
                                else
                                {
                                    tmpVorherZahlungsstatus = AOResource.TXT_GesperrteMitarbeiteroptioen;
                                }   //  else Bereich zu if(!string.IsNullOrEmpty(tmpVorherZahlungsstatus))
                            }   //  if (mitarbeiter.AMAMIGesperrteOptionen == true)
                            if (!string.IsNullOrEmpty(tmpVorherZahlungsstatus))
                            {
                                tmpLohnausweis.Mitarbeiterbeteilungen_noch_ohne_steuerbaresEinkommen = tmpVorherZahlungsstatus;
                            }   //  if (!string.IsNullOrEmpty(tmpVorherZahlungsstatus))
                        }   //  if (mitarbeiter.AMAMIOhneSteuerbaresEinkommen == true)
                        // The third-party company name is copied as stored; without the flag the
                        // field stays empty.
                        if (mitarbeiter.AMAMIBeteiligungDrittgesellschaft == true)
                        {
                            tmpLohnausweis.Mitarbeiterbeteiligung_durch_Drittgesellschaft = mitarbeiter.AMAMINameDrittgesellschaft;
                        }   //  if (mitarbeiter.AMAMIBeteiligungDrittgesellschaft == true)
                        // The amount appears only when direct payment is flagged and the amount is
                        // not zero. It is formatted with the "n" format of the current culture,
                        // with group separators and the culture's default decimal places; for
                        // example, 1234.5 becomes "1,234.50" under en-US.
                        if ((mitarbeiter.AMAMIKinderzulagenDirektAusgleichskasse == true) && (mitarbeiter.AMAMIKinderzulageBetrag != 0))
                        {
                            string tmpKinderzulagen = string.Format("{0:n}", mitarbeiter.AMAMIKinderzulageBetrag);
                            tmpLohnausweis.Kinderzulagen_durchAusgleichskasse_ausbezahlt = tmpKinderzulagen;
                        }   //  if ((mitarbeiter.AMAMIKinderzulagenDirektAusgleichskasse == true) && (mitarbeiter.AMAMIKinderzulageBetrag != 0))
                        // Same rule and formatting as the child allowance: both the flag and a
                        // non-zero amount are needed, otherwise the text stays empty.
                        if ((mitarbeiter.AMAMIUmzugskostenDurchArbeitgeber == true) && (mitarbeiter.AMAMIUmzugskostenBetrag != 0))
                        {
                            string tmpUmzugskosten = string.Format("{0:n}", mitarbeiter.AMAMIUmzugskostenBetrag);
                            tmpLohnausweis.Umzugskosten_durch_Arbeitgeber = tmpUmzugskosten;
                        }   //  if ((mitarbeiter.AMAMIUmzugskostenDurchArbeitgeber == true) && (mitarbeiter.AMAMIUmzugskostenBetrag != 0))
                        lohnausweis = tmpLohnausweis;

                    }   //  if (mitarbeiter != null)
                }   //  if (pMitarbeiter != null)
            }
            catch (Exception ex)
            {
                // The exception is logged with its innermost cause and not rethrown; the caller
                // gets the default object, never null.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return lohnausweis;

        }   //  public static Lohnausweis GetDatenMitarbeiterLohnausweis(AOMandantLohnContextCore pContextMandantLohn,AMAMOLOMitarbeiter pMitarbeiter,bool pAufDBLesen = true)

    }   //  public class Lohnausweis
}

/*
 * Collects the employer's salary-certificate settings from one client payroll record into a report
 * object. GetDatenUnternehmensLohnausweis either reloads the record through
 * AMADBLOMandantLohn.SelectOne or uses the one passed in. It then fills three Genehmigt blocks
 * using the same pattern, sets the Randziffer 52 flag and text, the two Ziffer 14 lines, and the
 * contact person, which it gets from Ansprechperson using the record already loaded. Display texts
 * come from the resource class and, for approved regulations, are formatted with canton and date.
 * Any exception is logged and the object filled so far is returned, so callers always get a
 * non-null instance.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GalneLor.Report.Lohn.Unternehmen
{
    /// <summary>
    /// Regelungen welche der Arbeitgeber trifft und in den Lohnausweis einfliessen müssen, wenn sie j albegünstigt sind.
    /// </summary>
    public class Lohnausweis
    {
        /// <summary>
        /// Every string starts empty and every nested object is created, so a report can read
        /// Spesenreglement.Kanton or Ansprechperson.Name without null checks even when nothing was
        /// loaded.
        /// </summary>
        public Lohnausweis()
        {
            this.Spesenreglement = new Genehmigt();
            this.SpesenreglementText = string.Empty;
            
            this.PrivatanteilAnGeschaeftswagen = new Genehmigt();
            this.PrivatanteilAnGeschaeftswagenText = string.Empty;
            
            this.MitarbeiterbeteiligungVerkehrswert = new Genehmigt();
            this.MitarbeiterbeteiligungVerkehrswertText = string.Empty;
            
            // Defaults to false; GetDatenUnternehmensLohnausweis sets it to true only when the
            // stored value is 1.
            this.Randziffer52WirdEingehalten = false;
            this.Randziffer52WirdEingehaltenText = string.Empty;
            
            this.LohnausweisZiffer14_Zeile1 = string.Empty;
            this.LohnausweisZiffer14_Zeile2 = string.Empty;
            this.LohnausweisZiffer14_Zeile1_und_2 = string.Empty;

            this.Ansprechperson = new Ansprechperson();
        }

        /// <summary>
        /// Spesenreglement, welches durch das Kanton (Steuerverwaltung) genehmigt wurde
        /// </summary>
        public Genehmigt Spesenreglement { get; set; }

        /// <summary>
        /// Spesenreglement im vorbereiteten Textformat
        /// </summary>
        public string SpesenreglementText { get; set; }

        /// <summary>
        /// Privatanteil an Geschäftswagen, welcher durch das Kanton (Steuerverwaltung) genehmigt wurde
        /// </summary>
        public Genehmigt PrivatanteilAnGeschaeftswagen { get; set; }

        /// <summary>
        /// Privatanteil an Genehmigswagen im vorbereiteten Textformat
        /// </summary>
        public string PrivatanteilAnGeschaeftswagenText { get; set; }

        /// <summary>
        /// Mitarbeiterbeteiligung, welche den Verkehrswert betrifft. Von der Steuerverwaltung dazu eine Regelung 
        /// genehmigt wurde
        /// </summary>
        public Genehmigt MitarbeiterbeteiligungVerkehrswert { get; set; }

        /// <summary>
        /// Mitarbeiterbeteiligung im vorbereiteten Textformat
        /// </summary>
        public string MitarbeiterbeteiligungVerkehrswertText { get; set; }

        /// <summary>
        /// Bedingung Randziffer 52 wird eingehalten
        /// </summary>
        public bool Randziffer52WirdEingehalten { get; set; }

        /// <summary>
        /// Bedingung Randziffer 52 im vorbereiteten Textformat
        /// </summary>
        public string Randziffer52WirdEingehaltenText { get; set; }

        /// <summary>
        /// Zeile auf dem Lohnausweis bei Ziffer 14. (Da die Zeile 14 mehrzeilig sein kann, wird hier nur die erste
        /// Zeile übergeben.
        /// </summary>
        public string LohnausweisZiffer14_Zeile1 { get; set; }

        /// <summary>
        /// Second line of Ziffer 14, copied from the second further salary-benefit field of the
        /// client record.
        /// </summary>
        public string LohnausweisZiffer14_Zeile2 { get; set; }

        /// <summary>
        /// Both Ziffer 14 lines joined by one space and trimmed, so with Zeile1 "A" and an empty
        /// Zeile2 the result is "A" rather than "A ".
        /// </summary>
        public string LohnausweisZiffer14_Zeile1_und_2 { get; set; }

        /// <summary>
        /// Ansprechperson, welche im Report angedruckt wird
        /// </summary>
        public Ansprechperson Ansprechperson { get; set; }

        /// <summary>
        /// Methode liest die Unternehmens Stammdaten Steuerverwaltung Daten von der Datenbank
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung zur Mandanten-Lohnstammdatenbank</param>
        /// <param name="pMandantLohn">Übergebene Mandantenlohndaten</param>
        /// <param name="pAufDBLesen">Gibt an, ob die Daten aus der Datenbank geladen werden sollen (true), oder ob die in 
        /// pMandantLohn übergebenen Daten benutzt werden sollen (false)</param>
        /// <returns>Instanz der Klasse</returns>
        public static Lohnausweis GetDatenUnternehmensLohnausweis(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOMandantLohn pMandantLohn, bool pAufDBLesen = true)
        {
            // Created up front so the method returns an empty but complete instance when
            // pMandantLohn is null, the record is not found, or an exception stops the filling.
            Lohnausweis vLohnausweis = new Lohnausweis();
            AMAMOLOMandantLohn? vMandantLohn = null;

            try
            {
                if (pMandantLohn != null)
                {
                    // With pAufDBLesen false the caller's record is used as is, which avoids a
                    // second database read when it is already loaded.
                    if (pAufDBLesen == true)
                    { vMandantLohn = AMADBLOMandantLohn.SelectOne(pContextMandantLohn, pMandantLohn); }
                    else { vMandantLohn = pMandantLohn; }

                    if (vMandantLohn != null)
                    {
                        // The approval list is loaded once and shared by the three lookups below;
                        // if it is null, every GueltigFuer keeps its empty default.
                        List<AOLOSteuerverwaltungGenehmigung>? vGenehmigung =
                            AOLOSteuerverwaltungGenehmigung.GetListSteuerverwaltungGenehmigung();

                        #region Spesenreglement

                        // The stored value does double duty: 1 selects the resource text for no
                        // approved expense regulation and leaves Spesenreglement at its defaults,
                        // while any other value is looked up as an ID in the approval list to get
                        // GueltigFuer.
                        if (vMandantLohn.AMAMLSpesenreglement == 1)
                        {
                            vLohnausweis.SpesenreglementText =
                                GalneLor.Resources.Resources.AOResource.TXT_Kein_genehmigtes_Spesenreglement;
                        }
                        else
                        {
                            vLohnausweis.Spesenreglement.GenehmigtPer = vMandantLohn.AMAMLSpesenreglementDatum;
                            vLohnausweis.Spesenreglement.Kanton = vMandantLohn.AMAMLSpesenreglementKantonCD;
                            if (vGenehmigung != null)
                            {
                                // Find returns the first entry whose ID equals the stored value,
                                // and that entry's Bezeichnung becomes the year text. If no entry
                                // matches, the resulting exception is caught below and the
                                // remaining sections keep their defaults.
                                vLohnausweis.Spesenreglement.GueltigFuer =
                                    vGenehmigung.Find(f => f.ID == vMandantLohn.AMAMLSpesenreglement)!.Bezeichnung;
                            }

                            // The resource text is assigned first and only replaced by its
                            // formatted form when both canton and date exist; otherwise it stays
                            // exactly as stored in the resources.
                            vLohnausweis.SpesenreglementText = 
                                GalneLor.Resources.Resources.AOResource.TXT_Spesenreglement_durch_Kanton_genehmigt;
                            if (!string.IsNullOrEmpty(vMandantLohn.AMAMLSpesenreglementKantonCD))
                            {
                                if (vMandantLohn.AMAMLSpesenreglementDatum != null)
                                {
                                    // Argument 0 is the canton code and argument 1 the approval
                                    // date as day, month and four-digit year separated by dots;
                                    // the cast is reached only after the date was checked for
                                    // null.
                                    vLohnausweis.SpesenreglementText = string.Format(
                                        vLohnausweis.SpesenreglementText,
                                        vLohnausweis.Spesenreglement.Kanton,
                                        ((DateTime)vLohnausweis.Spesenreglement.GenehmigtPer).ToString("dd.MM.yyyy"));
                                }
                            }
                        }

                        #endregion Spesenreglement

                        #region Privatanteil Geschäftswagen

                        // Same pattern as the expense rules: 1 gives the resource text for no
                        // special regulation, and any other value is an ID into the approval list.
                        if (vMandantLohn.AMAMLPrivatGeschaeftswagen == 1)
                        {
                            vLohnausweis.PrivatanteilAnGeschaeftswagenText =
                                GalneLor.Resources.Resources.AOResource.TXT_Keine_spezielle_Regelung;
                        }
                        else
                        {
                            vLohnausweis.PrivatanteilAnGeschaeftswagen.GenehmigtPer =
                                vMandantLohn.AMAMLPrivatGeschaeftswagenDatum;
                            vLohnausweis.PrivatanteilAnGeschaeftswagen.Kanton =
                                vMandantLohn.AMAMLPrivatGeschaeftswagenKantonCD;
                            if (vGenehmigung != null)
                            {
                                vLohnausweis.PrivatanteilAnGeschaeftswagen.GueltigFuer =
                                    vGenehmigung.Find(f => f.ID == vMandantLohn.AMAMLPrivatGeschaeftswagen)!.Bezeichnung;
                            }

                            vLohnausweis.PrivatanteilAnGeschaeftswagenText =
                                GalneLor.Resources.Resources.AOResource.TXT_Privatanteil_fuer_Geschaeftswagen_durch_Kanton_genehmigt;

                            // Formatting needs both a canton code and a date; if either is
                            // missing, the unformatted resource text stays.
                            if (!string.IsNullOrEmpty(vMandantLohn.AMAMLPrivatGeschaeftswagenKantonCD))
                            {
                                if (vMandantLohn.AMAMLPrivatGeschaeftswagenDatum != null)
                                {
                                    vLohnausweis.PrivatanteilAnGeschaeftswagenText = string.Format(
                                        vLohnausweis.PrivatanteilAnGeschaeftswagenText,
                                        vLohnausweis.PrivatanteilAnGeschaeftswagen.Kanton,
                                        ((DateTime)vLohnausweis.PrivatanteilAnGeschaeftswagen.GenehmigtPer).ToString("dd.MM.yyyy"));
                                }
                            }
                        }

                        #endregion Privatanteil Geschäftswagen

                        #region Mitarbeiterbeteiligung Verkehrswert

                        // Same pattern again for employee participation at market value, with its
                        // own resource texts.
                        if (vMandantLohn.AMAMLMitarbeiterbeteiligung == 1)
                        {
                            vLohnausweis.MitarbeiterbeteiligungVerkehrswertText =
                                GalneLor.Resources.Resources.AOResource.TXT_Verkehrswert_nicht_speziell_geregelt;
                        }
                        else
                        {
                            vLohnausweis.MitarbeiterbeteiligungVerkehrswert.GenehmigtPer =
                                vMandantLohn.AMAMLMitarbeiterbeteiligungDatum;
                            vLohnausweis.MitarbeiterbeteiligungVerkehrswert.Kanton =
                                vMandantLohn.AMAMLMitarbeiterbeteiligungKantonCD;

                            if (vGenehmigung != null)
                            {
                                vLohnausweis.MitarbeiterbeteiligungVerkehrswert.GueltigFuer =
                                    vGenehmigung.Find(f => f.ID == vMandantLohn.AMAMLMitarbeiterbeteiligung)!.Bezeichnung;
                            }

                            vLohnausweis.MitarbeiterbeteiligungVerkehrswertText =
                                GalneLor.Resources.Resources.AOResource.TXT_Mitarbeiterbeteiligun_durch_Kanton_genehmig;
                            if (!string.IsNullOrEmpty(vMandantLohn.AMAMLMitarbeiterbeteiligungKantonCD))
                            {
                                if (vMandantLohn.AMAMLMitarbeiterbeteiligungDatum != null)
                                {
                                    vLohnausweis.MitarbeiterbeteiligungVerkehrswertText = string.Format(
                                        vLohnausweis.MitarbeiterbeteiligungVerkehrswertText,
                                        vLohnausweis.MitarbeiterbeteiligungVerkehrswert.Kanton,
                                        ((DateTime)vLohnausweis.MitarbeiterbeteiligungVerkehrswert.GenehmigtPer).ToString("dd.MM.yyyy"));
                                }
                            }
                        }

                        #endregion Mitarbeiterbeteiligung Verkehrswert

                        #region Bedingungen RZ 52 eingehalten

                        // Flag and text are first reset to the not-kept defaults, so every stored
                        // value other than 1 yields false and the not-kept text.
                        vLohnausweis.Randziffer52WirdEingehalten = false;
                        vLohnausweis.Randziffer52WirdEingehaltenText =
                            GalneLor.Resources.Resources.AOResource.TXT_BedingungenRz52NichtEingehalten_Vorgabewert;

                        if (vMandantLohn.AMAMLBedingungenRz52Eingehalten == 1)
                        {
                            vLohnausweis.Randziffer52WirdEingehaltenText =
                                GalneLor.Resources.Resources.AOResource.TXT_BedingungenRz52Eingehalten_Vorgabewert;
                            vLohnausweis.Randziffer52WirdEingehalten = true;
                        }

                        #endregion

                        #region Text bei Lohnausweis Ziffer 14

                        // The Ziffer 14 fields are copied without checks; a null field stays null
                        // in Zeile1 or Zeile2 but counts as empty in the joined text, because
                        // string concatenation treats null as empty.
                        vLohnausweis.LohnausweisZiffer14_Zeile1 = 
                            vMandantLohn.AMAMLWeitereGehaltsnebenleistung1;
                        vLohnausweis.LohnausweisZiffer14_Zeile2 =
                            vMandantLohn.AMAMLWeitereGehaltsnebenleistung2;
                        vLohnausweis.LohnausweisZiffer14_Zeile1_und_2 =
                            (vMandantLohn.AMAMLWeitereGehaltsnebenleistung1 + " " +
                            vMandantLohn.AMAMLWeitereGehaltsnebenleistung2).Trim();

                        #endregion

                        #region Ansprechperson

                        // The loaded record is passed with false, so the contact person comes from
                        // the same record without another read. As the last step, it keeps the
                        // constructor's empty instance if an earlier step threw.
                        vLohnausweis.Ansprechperson = 
                            Ansprechperson.GetDatenUnternehmensAnsprechperson(pContextMandantLohn, vMandantLohn, false);

                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the innermost exception text is logged and nothing is rethrown, so the
                // caller receives the partly filled object without an error signal.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return vLohnausweis;
        }
    }
}

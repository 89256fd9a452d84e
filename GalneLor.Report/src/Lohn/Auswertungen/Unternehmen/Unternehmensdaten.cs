/*
 * Collects company-level payroll data for one calendar year into a single report row.
 * GetDatenUnternehmensdaten opens a payroll database context for the mandant and loads the
 * calendar year, company master data, payroll settings, work locations, payment offices, the
 * year's social insurance lists and the occupations. It joins the occupation names into one text
 * and returns the row inside a ListeUnternehmensdaten. That list also gives the report designer
 * its data source name and field names. On invalid input or any exception the caller gets an empty
 * list.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using DevExpress.Data;
using System;

namespace GalneLor.Report.Lohn.Auswertungen.Unternehmen
{
    public class Unternehmensdaten
    {
        /// <summary>
        /// Every property starts as a non-null empty instance. The loader writes into the
        /// Sozialversicherungsanstalten object created here, and the occupation loop treats the
        /// empty string as "nothing appended yet".
        /// </summary>
        public Unternehmensdaten()
        {
            AktuellesKalenderjahr = new Kalenderjahr.Kalenderjahr();
            Unternehmen = new Center.Unternehmen.Unternehmen();
            Unternehmenslohndaten = new Lohn.Unternehmen.UnternehmensLohndaten();
            ListeArbeitsorte = new List<Lohn.Unternehmen.Arbeitsort>();
            ListeZahlstellen = new List<Lohn.Unternehmen.Zahlstelle>();
            Sozialversicherungsanstalten = new Lohn.Versicherung.Sozialversicherungsanstalt();
            ListeBerufe = new List<Lohn.Mitarbeiter.MitarbeiterBerufe>();
            ListeBerufeZusammengesetzterText = string.Empty;
        }

        public Kalenderjahr.Kalenderjahr? AktuellesKalenderjahr { get; set; }

        public Center.Unternehmen.Unternehmen? Unternehmen { get; set; }

        public Lohn.Unternehmen.UnternehmensLohndaten? Unternehmenslohndaten { get; set; }

        public List<Lohn.Unternehmen.Arbeitsort>? ListeArbeitsorte { get; set; }

        public List<Lohn.Unternehmen.Zahlstelle>? ListeZahlstellen { get; set; }

        public Lohn.Versicherung.Sozialversicherungsanstalt? Sozialversicherungsanstalten { get; set; }

        public List<Lohn.Mitarbeiter.MitarbeiterBerufe>? ListeBerufe { get; set; }

        public string? ListeBerufeZusammengesetzterText { get; set; }

        /// <summary>
        /// Returns at most one element. The list is empty when pKalenderjahr is zero or negative,
        /// when pMandant is null, or when any load throws.
        /// </summary>
        public static List<Unternehmensdaten> GetDatenUnternehmensdaten(int pKalenderjahr, AAPMOMandant pMandant)
        {
            ListeUnternehmensdaten aLUnternehmensdaten = new ListeUnternehmensdaten();

            Unternehmensdaten aAuswertungUnternehmensdaten = new Unternehmensdaten();

            try
            {
                using (AOMandantLohnContextCore agent = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // The connection is checked before any query runs on the agent.
                    AOMandantLohnContextCore.CheckDbConnectionOpen(agent);

                    if (pKalenderjahr > 0 && pMandant is not null)
                    {
                        // The calendar year is looked up by year number only; the description is
                        // passed as an empty string.
                        aAuswertungUnternehmensdaten.AktuellesKalenderjahr = Lohn.Kalenderjahr.Kalenderjahr.GetDatenKalenderjahr(agent, new AMAMOLOKalenderjahr() { AMAKJJahr = pKalenderjahr, AMAKJBezeichnung = string.Empty });

                        aAuswertungUnternehmensdaten.Unternehmen = Center.Unternehmen.Unternehmen.GetDatenUnternehmen(pMandant);

                        // The payroll settings here and the payment offices below are both read
                        // with a fixed mandant payroll ID of 1, independent of pMandant.
                        aAuswertungUnternehmensdaten.Unternehmenslohndaten = Lohn.Unternehmen.UnternehmensLohndaten.GetDatenUnternehmensLohndaten(agent, new AMAMOLOMandantLohn() { AMAMLMandantLohnID = 1 });

                        aAuswertungUnternehmensdaten.ListeArbeitsorte = Lohn.Unternehmen.Arbeitsort.GetDatenUnternehmensArbeitsort(agent, 0);

                        aAuswertungUnternehmensdaten.ListeZahlstellen = Lohn.Unternehmen.Zahlstelle.GetDatenUnternehmensZahlstelle(agent, new AMAMOLOMandantLohn() { AMAMLMandantLohnID = 1 });

                        // These six assignments fill the lists on the instance created in the
                        // constructor, which is why the null-forgiving operator holds. Each list
                        // is loaded for pKalenderjahr.
                        aAuswertungUnternehmensdaten.Sozialversicherungsanstalten!.ListeAusgleichskasse = Lohn.Versicherung.AHVALV.GetDatenVersicherungAHVALV(agent, pKalenderjahr);
                        aAuswertungUnternehmensdaten.Sozialversicherungsanstalten!.ListeFAK = Lohn.Versicherung.FAK.GetDatenVersicherungFAK(agent, pKalenderjahr);
                        aAuswertungUnternehmensdaten.Sozialversicherungsanstalten!.ListeUVG = Lohn.Versicherung.UVG.GetDatenVersicherungUVG(agent, pKalenderjahr);
                        aAuswertungUnternehmensdaten.Sozialversicherungsanstalten!.ListeUVGZ = Lohn.Versicherung.UVGZ.GetDatenVersicherungUVGZ(agent, pKalenderjahr);
                        aAuswertungUnternehmensdaten.Sozialversicherungsanstalten!.ListeKTG = Lohn.Versicherung.KTG.GetDatenVersicherungKTG(agent, pKalenderjahr);
                        aAuswertungUnternehmensdaten.Sozialversicherungsanstalten!.ListeBVG = Lohn.Versicherung.BVG.GetDatenVersicherungBVG(agent, pKalenderjahr);

                        aAuswertungUnternehmensdaten.ListeBerufe = Lohn.Mitarbeiter.MitarbeiterBerufe.GetDatenMitarbeiterBerufe(agent);

                        if (aAuswertungUnternehmensdaten.ListeBerufe is not null && aAuswertungUnternehmensdaten.ListeBerufe!.Count > 0)
                        {
                            foreach (Lohn.Mitarbeiter.MitarbeiterBerufe aMitarbeiterBerufe in aAuswertungUnternehmensdaten.ListeBerufe)
                            {
                                // Only the first occupation gets no separator. For example, "Koch"
                                // and then "Kellner" give "-Koch", then "-Koch, -Kellner".
                                if (string.IsNullOrEmpty(aAuswertungUnternehmensdaten.ListeBerufeZusammengesetzterText))
                                {
                                    aAuswertungUnternehmensdaten.ListeBerufeZusammengesetzterText = "-" + aMitarbeiterBerufe.Beruf;
                                }
                                else
                                {
                                    aAuswertungUnternehmensdaten.ListeBerufeZusammengesetzterText += ", -" + aMitarbeiterBerufe.Beruf;
                                }
                            }
                        }

                        // Add is the last step in the try block. If any earlier load throws, the
                        // partly filled row is dropped rather than returned.
                        aLUnternehmensdaten.Add(aAuswertungUnternehmensdaten);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the innermost exception is logged, and it is not rethrown, so the caller
                // sees an empty list.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }


            return aLUnternehmensdaten;
        }
    }

    /// <summary>
    /// Used as the report's data source type. The IDisplayNameProvider members control the names
    /// shown in the report designer.
    /// </summary>
    public class ListeUnternehmensdaten : List<Unternehmensdaten>, IDisplayNameProvider
    {
        string IDisplayNameProvider.GetDataSourceDisplayName()
        {
            return "Unternehmensdaten";
        }

        string IDisplayNameProvider.GetFieldDisplayName(string[] fieldAccessors)
        {
            // Only the last segment of a nested field path is translated. For ["Unternehmen",
            // "Name"], only "Name" is passed to GetReportFieldName.
            return AORETool.GetReportFieldName(fieldAccessors[fieldAccessors.Length - 1]);
        }
    }
}

/*
 * Builds the data source for a personal payroll account report with company totals. A static
 * method opens a client database context and loads the year and the company address. It then
 * writes every payroll type of the year into the selection object, and passes that same object to
 * the employee and company-total loaders. The result is a one-element ListeMitarbeiterLohnkonto on
 * success, or an empty list after a logged exception.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report.Center.Unternehmen;
using GalneLor.Report.Lohn.Abrechnungsperiode;
using GalneLor.Report.Lohn.Kalenderjahr;
using GalneLor.Report.Lohn.Lohnkonto;
using GalneLor.Resources.Resources;
using DevExpress.Data;
using System.Collections.Generic;
using System.Diagnostics;
namespace GalneLor.Report.Lohn.Auswertungen.MitarbeiterLohnkonto
{
    public class MitarbeiterLohnkonto
    {
        /// <summary>
        /// All members start as empty objects or lists so they are non-null even if loading stops
        /// early.
        /// </summary>
        public MitarbeiterLohnkonto()
        {
            this.AktuellesKalenderjahr = new Kalenderjahr.Kalenderjahr();
            this.Unternehmensadresse = new Unternehmensadresse();
            this.ListeMitarbeiterMitLohnkonti = new List<MitarbeiterLohnkonti>();
            this.ListeFirmenTotalMitLohnkonti = new List<FirmenTotalLohnkonti>();
        }

        public Unternehmensadresse Unternehmensadresse { get; set; }
        public Kalenderjahr.Kalenderjahr AktuellesKalenderjahr { get; set; }
        public List<MitarbeiterLohnkonti> ListeMitarbeiterMitLohnkonti { get; set; }
        public List<FirmenTotalLohnkonti> ListeFirmenTotalMitLohnkonti { get; set; }

        /// <summary>
        /// The ListLohnart step must run before both Lohnkonti calls, because it replaces the
        /// selection's payroll-type list in place and those calls receive the same selection.
        /// Unlike the recapitulation loader, there is no null check: a null selection throws inside
        /// the try, is logged, and yields an empty list.
        /// </summary>
        public static List<MitarbeiterLohnkonto> GetDatenMitarbeiterLohnkonto(AALStrukRepSelektionLohnkonto pStrukRepSelektionLohnkonto)
        {
            ListeMitarbeiterLohnkonto lListeMitarbeiterLohnkonto = new ListeMitarbeiterLohnkonto();
            MitarbeiterLohnkonto mitarbeiterLohnkonto = new MitarbeiterLohnkonto();

            try
            {
                // One context is shared by every lookup below and is disposed at the end of the
                // block.
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // The company address uses the client ID carried in the selection, not the
                    // global current client.
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);

                    // Aktuelles Kalenderjahr holen
                    mitarbeiterLohnkonto.AktuellesKalenderjahr = Kalenderjahr.Kalenderjahr.GetDatenKalenderjahr(lContext, new AMAMOLOKalenderjahr() { AMAKJJahr = pStrukRepSelektionLohnkonto.Kalenderjahr, AMAKJBezeichnung = string.Empty });

                    // Unternehmensadressen-Record holen
                    mitarbeiterLohnkonto.Unternehmensadresse = Unternehmensadresse.GetDatenUnternehmensAdresse(new AAPMOMandant() { AAPMAMandantID = pStrukRepSelektionLohnkonto.MandantID }, true);

                    // Liste Lohnarten holen
                    pStrukRepSelektionLohnkonto.ListLohnart = new List<AMAMOLOLohnart>(AMADBLOLohnart.SelectAllIncludeNoTracking(lContext, pStrukRepSelektionLohnkonto.Kalenderjahr));

                    // Liste Mitarbeiter mit Lohnkonti holen
                    mitarbeiterLohnkonto.ListeMitarbeiterMitLohnkonti = MitarbeiterLohnkonti.GetDatenMitarbeiterLohnkonti(lContext, pStrukRepSelektionLohnkonto);

                    // Liste Total Firma mit Lohnkonti holen
                    mitarbeiterLohnkonto.ListeFirmenTotalMitLohnkonti = FirmenTotalLohnkonti.GetDatenFirmenTotalLohnkonti(lContext, pStrukRepSelektionLohnkonto);

                    // Klasse der Auswertungsliste anfügen
                    lListeMitarbeiterLohnkonto.Add(mitarbeiterLohnkonto);
                }
            }
            catch (System.Exception ex)
            {
                // Only the innermost exception is logged; because the Add was not reached, the
                // caller gets an empty list.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true,
                string.Empty);
            }

            return lListeMitarbeiterLohnkonto;
        }
    }
    /// <summary>
    /// The list names itself in the field list and resolves each field name from the last element
    /// of its accessor path.
    /// </summary>
    public class ListeMitarbeiterLohnkonto : List<MitarbeiterLohnkonto>, IDisplayNameProvider
    {
        // Der Name der Datenquelle in der Feldliste
        string IDisplayNameProvider.GetDataSourceDisplayName()
        {
            return "Persönliches Lohnkonto mit Total Firma";
        }
        // Der Name der Felder in der Feldliste
        string IDisplayNameProvider.GetFieldDisplayName(string[] fieldAccessors)
        {
            // accessing the last in the tupple array containing the field-name
            return AORETool.GetReportFieldName(fieldAccessors[fieldAccessors.Length - 1]);
        }
    }
}

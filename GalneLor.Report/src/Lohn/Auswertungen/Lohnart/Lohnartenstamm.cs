/*
 * Builds the data source for a payroll-type master list for one calendar year. A static method
 * opens a client database context and loads three things: the year record, the address of the
 * current client, and the payroll types of that year. It returns them in a one-element
 * ListeLohnartenstamm, or in an empty list if any step throws, since errors are logged and not
 * rethrown.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report.Center.Unternehmen;
using GalneLor.Report.Lohn.Kalenderjahr;
using GalneLor.Report.Lohn.Lohnart;
using DevExpress.Data;
using System.Collections.Generic;
using System.Diagnostics;
namespace GalneLor.Report.Lohn.Auswertungen.Lohnart
{
    public class Lohnartenstamm
    {
        /// <summary>
        /// Members start as empty objects so they are non-null even before the loader fills them.
        /// </summary>
        public Lohnartenstamm()
        {
            this.AktuellesKalenderjahr = new Kalenderjahr.Kalenderjahr();
            this.Unternehmensadresse = new Unternehmensadresse();
            this.ListeLohnarten = new List<Lohn.Lohnart.Lohnart>();
        }

        public Kalenderjahr.Kalenderjahr AktuellesKalenderjahr { get; set; } 
        public Unternehmensadresse Unternehmensadresse { get; set; }
        public List<Lohn.Lohnart.Lohnart> ListeLohnarten { get; set; }

        /// <summary>
        /// The year is passed straight into both the year lookup and the payroll-type lookup, so
        /// both use the same year.
        /// </summary>
        public static List<Lohnartenstamm> GetDatenLohnartenstamm(int pKalenderJahr)
        {
            ListeLohnartenstamm lListeLohnartenstamm = new ListeLohnartenstamm();
            Lohnartenstamm lohnartenstamm = new Lohnartenstamm();

            try
            {
                // A single context serves every database lookup and is disposed when the block
                // ends.
                using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);

                    // Aktuelles Kalenderjahr holen
                    lohnartenstamm.AktuellesKalenderjahr = Kalenderjahr.Kalenderjahr.GetDatenKalenderjahr(lContext, new AMAMOLOKalenderjahr() { AMAKJJahr = pKalenderJahr, AMAKJBezeichnung = string.Empty });

                    // Unternehmensadressen-Record holen
                    lohnartenstamm.Unternehmensadresse = Unternehmensadresse.GetDatenUnternehmensAdresse(new AAPMOMandant() { AAPMAMandantID = AALGlobal.GLAktuelleMandantenID }, true);

                    // Liste Lohnarten holen
                    lohnartenstamm.ListeLohnarten = Lohn.Lohnart.Lohnart.GetDatenListLohnarten(lContext, pKalenderJahr);

                    // Klasse der Auswertungsliste anfügen
                    lListeLohnartenstamm.Add(lohnartenstamm);
                };
            }
            catch (System.Exception ex)
            {
                // Only the innermost exception is logged; the Add was not reached, so the caller
                // receives an empty list.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true,
                string.Empty);
            }

            return lListeLohnartenstamm;
        }
    }
    /// <summary>
    /// The data source name is fixed text. Field names are resolved from the last element of the
    /// accessor path only.
    /// </summary>
    public class ListeLohnartenstamm : List<Lohnartenstamm>, IDisplayNameProvider
    {
        // Der Name der Datenquelle in der Feldliste
        string IDisplayNameProvider.GetDataSourceDisplayName()
        {
            return "Lohnartenstamm";
        }
        // Der Name der Felder in der Feldliste
        string IDisplayNameProvider.GetFieldDisplayName(string[] fieldAccessors)
        {
            // accessing the last in the tupple array containing the field-name
            return AORETool.GetReportFieldName(fieldAccessors[fieldAccessors.Length - 1]);
        }
    }
}

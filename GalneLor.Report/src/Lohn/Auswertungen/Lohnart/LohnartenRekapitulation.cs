/*
 * Builds the data source for a monthly payroll-type recapitulation report. A static method opens a
 * client database context and fills one LohnartenRekapitulation with the calendar year, the from
 * and to periods, the company address, the recap rows and an optional subtitle. It returns that
 * object inside a one-element ListeLohnartenRekapitulation. The list type implements DevExpress
 * IDisplayNameProvider, so the field list shows a fixed source name and field names resolved
 * through AORETool.GetReportFieldName. Errors are logged and never thrown, so a caller gets an
 * empty list on a null selection or on any failure.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report.Center.Unternehmen;
using GalneLor.Report.Lohn.Abrechnungsperiode;
using GalneLor.Report.Lohn.Kalenderjahr;
using GalneLor.Report.Lohn.Lohnart;
using GalneLor.Resources.Resources;
using DevExpress.Data;
using System.Collections.Generic;
using System.Diagnostics;
namespace GalneLor.Report.Lohn.Auswertungen.Lohnart
{
    public class LohnartenRekapitulation
    {
        /// <summary>
        /// Every reference member starts as an empty object or empty string, so members that the
        /// loader skips stay non-null; AbrechnungsperiodeBis relies on this when both periods are
        /// the same.
        /// </summary>
        public LohnartenRekapitulation()
        {
            this.AktuellesKalenderjahr = new Kalenderjahr.Kalenderjahr();
            this.AbrechnungsperiodeVon = new Abrechnungsperiode.Abrechnungsperiode();
            this.AbrechnungsperiodeBis = new Abrechnungsperiode.Abrechnungsperiode();
            this.Unternehmensadresse = new Unternehmensadresse();
            this.ListeLohnartenRekapZeile = new List<LohnartRekapZeile>();
            this.Untertitel_bei_Einschraenkung_Lohnlaeufe = string.Empty;
        }

        public Unternehmensadresse Unternehmensadresse { get; set; }
        public Abrechnungsperiode.Abrechnungsperiode AbrechnungsperiodeVon { get; set; }
        public Abrechnungsperiode.Abrechnungsperiode AbrechnungsperiodeBis { get; set; }
        public Kalenderjahr.Kalenderjahr AktuellesKalenderjahr { get; set; }
        public List<LohnartRekapZeile> ListeLohnartenRekapZeile { get; set; }
        public string Untertitel_bei_Einschraenkung_Lohnlaeufe { get; set; }
        /// <summary>
        /// Always returns a list: one filled element on success, or no element when the selection
        /// is null or any step throws, because the Add is the last step inside the try.
        /// </summary>
        public static List<LohnartenRekapitulation> GetDatenLohnartenRekapitulation(
            AALStrukRepSelektionLohnartenRekap pStrukRepSelektionLohnartenRekap)
        {
            // Created before the try so the return statement has a list even when an exception is
            // caught.
            ListeLohnartenRekapitulation lListeLohnartenRekap = new ListeLohnartenRekapitulation();
            LohnartenRekapitulation lohnartenRekapitulation = new LohnartenRekapitulation();

            try
            {
                // A null selection skips all database work and yields the empty list.
                if (pStrukRepSelektionLohnartenRekap != null)
                {
                    using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // The connection is checked before the context is used by the lookups
                        // below, which all share this one context.
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);

                        // Aktuelles Kalenderjahr holen
                        lohnartenRekapitulation.AktuellesKalenderjahr = Kalenderjahr.Kalenderjahr.GetDatenKalenderjahr(lContext,
                            new AMAMOLOKalenderjahr()
                            {
                                AMAKJJahr = pStrukRepSelektionLohnartenRekap.Kalenderjahr,
                                AMAKJBezeichnung = string.Empty
                            });

                        // Von-Lohnperiode holen
                        lohnartenRekapitulation.AbrechnungsperiodeVon = Abrechnungsperiode.Abrechnungsperiode.GetDatenAbrechnungsperiode(lContext,
                            new AMAMOLOAbrechnungsPeriode() { AMAKJJahr = pStrukRepSelektionLohnartenRekap.Kalenderjahr, AMAAPPeriodeID = pStrukRepSelektionLohnartenRekap.PeriodeIDVon });

                        // Bis-Lohnperiode holen - nur wenn die Von/Bis-Perioden nicht identisch sind
                        if (pStrukRepSelektionLohnartenRekap.PeriodeIDVon != pStrukRepSelektionLohnartenRekap.PeriodeIDBis)
                        {
                            // Only loaded when the IDs differ; for example, PeriodeIDVon 3 and
                            // PeriodeIDBis 5 load period 5 as the upper bound.
                            lohnartenRekapitulation.AbrechnungsperiodeBis = Abrechnungsperiode.Abrechnungsperiode.GetDatenAbrechnungsperiode(lContext,
                                new AMAMOLOAbrechnungsPeriode() { AMAKJJahr = pStrukRepSelektionLohnartenRekap.Kalenderjahr, AMAAPPeriodeID = pStrukRepSelektionLohnartenRekap.PeriodeIDBis });
                        }
                        else
                        {
                            // With equal IDs, for example 3 and 3, the Bis period keeps the
                            // constructor's empty object and is marked with Periode 0 and an empty
                            // Bezeichnung instead of repeating the Von period.
                            lohnartenRekapitulation.AbrechnungsperiodeBis.Periode = 0;
                            lohnartenRekapitulation.AbrechnungsperiodeBis.Bezeichnung = string.Empty;
                        }

                        // Unternehmensadressen-Record holen
                        lohnartenRekapitulation.Unternehmensadresse = Unternehmensadresse.GetDatenUnternehmensAdresse(new AAPMOMandant() { AAPMAMandantID = AALGlobal.GLAktuelleMandantenID }, true);

                        // Liste Lohnartenrekapitulation holen
                        lohnartenRekapitulation.ListeLohnartenRekapZeile = LohnartRekapZeile.GetDatenListLohnartenRekapZeilen(lContext, pStrukRepSelektionLohnartenRekap);

                        // Untertital holen, falls die Einschränkung mit den Lohnläufen akiv ist
                        lohnartenRekapitulation.Untertitel_bei_Einschraenkung_Lohnlaeufe = string.Empty;
                        // The subtitle is set only when the run restriction is active; otherwise
                        // it stays empty from the line above.
                        if (pStrukRepSelektionLohnartenRekap.NurBestimmteLohnabrechnungen)
                        {
                            // Both dates are formatted as dd.MM.yyyy; a null date falls back to
                            // DateTime's default value and prints as 01.01.0001.
                            lohnartenRekapitulation.Untertitel_bei_Einschraenkung_Lohnlaeufe = string.Format(AOResource.REP_Lohnartenrekapitulation_Untertital,
                                pStrukRepSelektionLohnartenRekap.AbrechungsdatumVon.GetValueOrDefault().ToString("dd.MM.yyyy"),
                                pStrukRepSelektionLohnartenRekap.AbrechungsdatumBis.GetValueOrDefault().ToString("dd.MM.yyyy"));
                        }

                        // Klasse der Auswertungsliste anfügen
                        lListeLohnartenRekap.Add(lohnartenRekapitulation);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Only the innermost exception is logged, and the list returned below stays empty.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true,
                string.Empty);
            }

            return lListeLohnartenRekap;
        }
    }
    /// <summary>
    /// Exposes report data under readable names. For a field, only the last entry of the accessor
    /// path is passed to AORETool.GetReportFieldName, so a nested path ending in a row member is
    /// named by that member alone. The method expects at least one accessor.
    /// </summary>
    public class ListeLohnartenRekapitulation : List<LohnartenRekapitulation>, IDisplayNameProvider
    {
        // Der Name der Datenquelle in der Feldliste
        string IDisplayNameProvider.GetDataSourceDisplayName()
        {
            return "Monatliche Lohnartenrekapitulation";
        }
        // Der Name der Felder in der Feldliste
        string IDisplayNameProvider.GetFieldDisplayName(string[] fieldAccessors)
        {
            // accessing the last in the tupple array containing the field-name
            return AORETool.GetReportFieldName(fieldAccessors[fieldAccessors.Length - 1]);
        }
    }
}

/*
 * Gathers the data for an employee master-sheet report without employee data: one
 * MitarbeiterstammblattLeer carrying only the calendar year and the company address.
 * GetDatenMitarbeiterstammblattLeer opens a payroll context for the year lookup and adds the
 * instance once both lookups succeed. On error it logs the exception and returns the empty list.
 * ListeMitarbeiterstammblattLeer wraps the result and supplies display names to DevExpress.
 */
#region Using
using System;
using System.Collections.Generic;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Core;
using GalneLor.Utilities;
using GalneLor.Datenbank;
using GalneLor.Model;
using GalneLor.Global;
using GalneLor.Report.Center.Unternehmen;
using GalneLor.Report.Lohn.Kalenderjahr;
using ModelObject = GalneLor.Model;
#endregion


namespace GalneLor.Report.Lohn.Auswertungen.Mitarbeiter;

/// <summary>
/// Unlike Mitarbeiterstammblatt it has no employee list or control parameters, so only the year and
/// address reach the report.
/// </summary>
public class MitarbeiterstammblattLeer
{
    #region Konstruktor
    /// <summary>
    /// Both properties start as empty objects, so they are not null before the query fills them.
    /// </summary>
    public MitarbeiterstammblattLeer()
    {
        this.AktuellesKalenderjahr = new Kalenderjahr.Kalenderjahr();
        this.Unternehmensadresse = new Center.Unternehmen.Unternehmensadresse();
    }
    #endregion

    #region Eigenschaften

    public Kalenderjahr.Kalenderjahr AktuellesKalenderjahr { get; set; }
    public Center.Unternehmen.Unternehmensadresse Unternehmensadresse { get; set; }

    #endregion

    #region Datenabfrage

    public static List<MitarbeiterstammblattLeer> GetDatenMitarbeiterstammblattLeer(AALStrukRepSelektionMitarbeiterstammblattLeer pStrukRepSelektionMitarbeiterstammblattLeer)
    {
        //Resultat - Liste
        var ListeMitarbeiterstammblattLeer = new ListeMitarbeiterstammblattLeer();
        // The result holds at most this one instance; it is added only after both lookups
        // complete.
        var _Mitarbeiterstammblatt = new MitarbeiterstammblattLeer();
       //Abfrage der Daten
        try
        {
            // The context serves only the calendar-year lookup; the address lookup is called
            // without it.
            using (var _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(_context);


                //Ermittlung Kalenderjahr
                _Mitarbeiterstammblatt.AktuellesKalenderjahr =
                   Kalenderjahr.Kalenderjahr.GetDatenKalenderjahr(_context, new ModelObject.AMAMOLOKalenderjahr
                   {
                       AMAKJJahr = pStrukRepSelektionMitarbeiterstammblattLeer.Kalenderjahr,
                       AMAKJBezeichnung = string.Empty

                   });
                //Ermittlung Unternehmensadresse 
                _Mitarbeiterstammblatt.Unternehmensadresse =
                  Unternehmensadresse.GetDatenUnternehmensAdresse(new ModelObject.AAPMOMandant() { AAPMAMandantID = pStrukRepSelektionMitarbeiterstammblattLeer.MandantID }, true);

              
                //Resultat aufbereiten
                ListeMitarbeiterstammblattLeer.Add(_Mitarbeiterstammblatt);
            }
        }
        catch (Exception ex)
        {
            // Any failure leaves the list empty, since the Add comes last in the try.
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        return ListeMitarbeiterstammblattLeer;
    }

    #endregion //Datenabfrage
}

public class ListeMitarbeiterstammblattLeer : List<MitarbeiterstammblattLeer>, DevExpress.Data.IDisplayNameProvider
{
    #region IDisplayNameProvider Members
    string DevExpress.Data.IDisplayNameProvider.GetDataSourceDisplayName()
    {
        // Returns a fixed name, whereas the list for the filled sheet takes its name from a
        // resource text.
        return "MitarbeiterstammblattLeer";
    }

    string DevExpress.Data.IDisplayNameProvider.GetFieldDisplayName(string[] fieldAccessors)
    {
        // Names a field by the last entry of its accessor path, the same way as the list for the
        // filled sheet.
        return AORETool.GetReportFieldName(fieldAccessors[^1]);
    }
    #endregion
}

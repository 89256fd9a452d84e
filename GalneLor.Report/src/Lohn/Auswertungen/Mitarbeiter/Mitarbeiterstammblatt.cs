/*
 * Gathers the data source for an employee master-sheet report: one Mitarbeiterstammblatt holding
 * the calendar year, the company address, the control parameters and the processed employees.
 * GetDatenMitarbeiterstammblatt opens one payroll context. The year lookup, the employee query and
 * the final per-employee load share that context, while the address lookup is called without it.
 * Employees come either from an explicit list or from a status query, which is then narrowed by
 * department, group and QST flag. The employees are then sorted and handed to
 * Mitarbeiter.GetDatenMitarbeiter. ListeMitarbeiterstammblatt wraps the result and supplies
 * display names to DevExpress.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Linq;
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
/// Holds the data for one report run; the list built by GetDatenMitarbeiterstammblatt contains at
/// most one instance.
/// </summary>
public class Mitarbeiterstammblatt
{
    #region Konstruktor
    /// <summary>
    /// Starts every property with an empty object or list, so a fresh instance has no null
    /// properties before the query fills them.
    /// </summary>
    public Mitarbeiterstammblatt()
    {
        this.AktuellesKalenderjahr = new Kalenderjahr.Kalenderjahr();
        this.Unternehmensadresse = new Center.Unternehmen.Unternehmensadresse();
        this.ListeMitarbeiter = new List<Lohn.Mitarbeiter.Mitarbeiter>();
        this.Steuerungsparameter = new AALStrukRepVerarbeitungMitarbeiter();
    }
    #endregion

    #region Eigenschaften

    public Kalenderjahr.Kalenderjahr AktuellesKalenderjahr { get; set; }
    public Center.Unternehmen.Unternehmensadresse Unternehmensadresse { get; set; }

    /// <summary>
    /// Filled from Mitarbeiter.GetDatenMitarbeiter, already in the order chosen by Sortierung.
    /// </summary>
    public List<Lohn.Mitarbeiter.Mitarbeiter> ListeMitarbeiter { get; set; }

    /// <summary>
    /// Copied from the selection's Verarbeitung, which is also passed to GetDatenMitarbeiter.
    /// </summary>
    public AALStrukRepVerarbeitungMitarbeiter Steuerungsparameter { get; set; }

    #endregion


    #region Datenabfrage

    /// <summary>
    /// All steps run inside one try; the instance is added to the result only after every step
    /// succeeds, so a failure returns a list with no entry.
    /// </summary>
    public static List<Mitarbeiterstammblatt> GetDatenMitarbeiterstammblatt(AALStrukRepSelektionMitarbeiterstammblatt pStrukRepSelektionMitarbeiterstammblatt)
    {
        //Resultat - Liste
        var ListeMitarbeiterstammblatt = new ListeMitarbeiterstammblatt();
        var _Mitarbeiterstammblatt = new Mitarbeiterstammblatt();
        //Hilfs - Datenbank - Model
        List<ModelObject.AMAMOLOMitarbeiter> ListeModelMitarbeiter = null;
        List<ModelObject.AMAMOLOMitarbeiter> ListeModelMitarbeiterNachSortierung = null;
        //Abfrage der Daten
        try
        {
            // The context is disposed at the end of this block, so every call that receives it
            // must finish here.
            using (var _context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(_context);


                //Übergabe Parameter 
                _Mitarbeiterstammblatt.Steuerungsparameter = pStrukRepSelektionMitarbeiterstammblatt.Verarbeitung;
                //Ermittlung Kalenderjahr
                _Mitarbeiterstammblatt.AktuellesKalenderjahr =
                   Kalenderjahr.Kalenderjahr.GetDatenKalenderjahr(_context, new ModelObject.AMAMOLOKalenderjahr
                   {
                       AMAKJJahr = pStrukRepSelektionMitarbeiterstammblatt.Kalenderjahr,
                       AMAKJBezeichnung = string.Empty

                   });
                //Ermittlung Unternehmensadresse 
                _Mitarbeiterstammblatt.Unternehmensadresse =
                  Unternehmensadresse.GetDatenUnternehmensAdresse(new ModelObject.AAPMOMandant() { AAPMAMandantID = pStrukRepSelektionMitarbeiterstammblatt.MandantID }, true);

                //Ermittlunng der Mitarbeiter
                if (pStrukRepSelektionMitarbeiterstammblatt.SelektionMitarbeiter == 3) //Einzelmitarbeiter
                {
                    // Selection 3 takes the caller's list as given; the department, group and QST
                    // filters below are not applied to it.
                    ListeModelMitarbeiter = new List<ModelObject.AMAMOLOMitarbeiter>(pStrukRepSelektionMitarbeiterstammblatt.ListSelekterteMitarbeiter);
                }
                else
                {
                    // Maps the selection code to the status code passed to
                    // SelectAllMitAuswahlStatus: 0 to 2, 1 to 3, 2 to 1, 4 to 4; any other code
                    // stays 0.
                    int _Selektion = 0;
                    if (pStrukRepSelektionMitarbeiterstammblatt.SelektionMitarbeiter == 0)
                        _Selektion = 2;
                    else if (pStrukRepSelektionMitarbeiterstammblatt.SelektionMitarbeiter == 1)
                        _Selektion = 3;
                    else if (pStrukRepSelektionMitarbeiterstammblatt.SelektionMitarbeiter == 2)
                        _Selektion = 1;
                    else if (pStrukRepSelektionMitarbeiterstammblatt.SelektionMitarbeiter == 4)
                        _Selektion = 4;

                    ListeModelMitarbeiter = new List<ModelObject.AMAMOLOMitarbeiter>(
                                                AMADBLOMitarbeiter.SelectAllMitAuswahlStatus(_context,
                                                                                             _Selektion,
                                                                                             pStrukRepSelektionMitarbeiterstammblatt.Stichtag,
                                                                                             pStrukRepSelektionMitarbeiterstammblatt.VonDatum,
                                                                                             pStrukRepSelektionMitarbeiterstammblatt.BisDatum));
                    //Filtern nach Abteilung und Gruppen und QST
                    if (ListeModelMitarbeiter != null)
                    {
                        // Each filter with an ID above zero narrows the previous result, so the
                        // filters combine as AND; an ID of 0 or less skips that filter.
                        if (pStrukRepSelektionMitarbeiterstammblatt.AbteilungID > 0)
                        {
                            ListeModelMitarbeiter = new List<ModelObject.AMAMOLOMitarbeiter>(ListeModelMitarbeiter.Where(w => w.AMAMIAbteilungID == pStrukRepSelektionMitarbeiterstammblatt.AbteilungID));
                        }
                        if (pStrukRepSelektionMitarbeiterstammblatt.GruppeID > 0)
                        {
                            ListeModelMitarbeiter = new List<ModelObject.AMAMOLOMitarbeiter>(ListeModelMitarbeiter.Where(w => w.AMAMIGruppeID == pStrukRepSelektionMitarbeiterstammblatt.GruppeID));
                        }
                        if (pStrukRepSelektionMitarbeiterstammblatt.QSTID > 0)
                        {
                            bool _qstPflichtig = false;
                            // QSTID 1 keeps employees whose flag is true; any other positive
                            // value, e.g. 2, keeps those whose flag is false.
                            if (pStrukRepSelektionMitarbeiterstammblatt.QSTID == 1)
                            {
                                _qstPflichtig = true;
                            }
                            ListeModelMitarbeiter = new List<ModelObject.AMAMOLOMitarbeiter>(ListeModelMitarbeiter.Where(w => w.AMAMIQSTPlichtig == _qstPflichtig));
                        }
                    }
                }
                //Sortierung der Mitarbeiter
                if (pStrukRepSelektionMitarbeiterstammblatt.Sortierung == 0)//Name, Vorname
                {
                    // Sortierung 0 orders by name, then first name, then Personalnummer as
                    // tie-breaker; any other value sorts by Personalnummer only.
                    ListeModelMitarbeiterNachSortierung =
                       new List<ModelObject.AMAMOLOMitarbeiter>(ListeModelMitarbeiter.OrderBy(o => o.AMAMIName).ThenBy(o => o.AMAMIVorname).ThenBy(o => o.AMAMIPersonalnummer));
                }
                else//Personalnummer
                {
                    ListeModelMitarbeiterNachSortierung =
                                        new List<ModelObject.AMAMOLOMitarbeiter>(ListeModelMitarbeiter.OrderBy(o => o.AMAMIPersonalnummer));

                }
                // Loads the report data for each employee for the selected year, using the same
                // context and the control parameters.
                _Mitarbeiterstammblatt.ListeMitarbeiter = Lohn.Mitarbeiter.Mitarbeiter.GetDatenMitarbeiter(_context, pStrukRepSelektionMitarbeiterstammblatt.Kalenderjahr, ListeModelMitarbeiterNachSortierung, pStrukRepSelektionMitarbeiterstammblatt.Verarbeitung);

                //Resultat aufbereiten
                ListeMitarbeiterstammblatt.Add(_Mitarbeiterstammblatt);
            }
        }
        catch (Exception ex)
        {
            // Logs the innermost exception; the caller only sees an empty list.
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
        }
        return ListeMitarbeiterstammblatt;
    }

    #endregion //Datenabfrage
}

/// <summary>
/// Report data source; through IDisplayNameProvider it gives DevExpress the names shown for the
/// source and its fields.
/// </summary>
public class ListeMitarbeiterstammblatt : List<Mitarbeiterstammblatt>, DevExpress.Data.IDisplayNameProvider
{
    #region IDisplayNameProvider Members
    string DevExpress.Data.IDisplayNameProvider.GetDataSourceDisplayName()
    {
        return GalneLor.Resources.Resources.AOResource.TXT_Mitarbeiterstamm;
    }

    string DevExpress.Data.IDisplayNameProvider.GetFieldDisplayName(string[] fieldAccessors)
    {
        // Only the last accessor is translated, so a nested path such as ["ListeMitarbeiter",
        // "AMAMIName"] is named from "AMAMIName".
        return AORETool.GetReportFieldName(fieldAccessors[^1]);
    }
    #endregion
}

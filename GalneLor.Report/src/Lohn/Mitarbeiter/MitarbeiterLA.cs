/*
 * Lists an employee's wage types for a report, sorted by wage-type number. Each row carries the
 * wage type's label, unit, sign text, quantity, rate and display amount. The employee is either
 * re-read or used as passed, and its preloaded wage-type list is preferred over a database query
 * for the given calendar year.
 */
using System.Diagnostics;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Resources.Resources;

namespace GalneLor.Report.Lohn.Mitarbeiter;

public class MitarbeiterLA
{
    public MitarbeiterLA()
    {
        LohnartNr = null;
        Bezeichnung = string.Empty;
        Vorzeichen = string.Empty;
        Einheit = string.Empty;
        Menge = null;
        Ansatz = null;
        Betrag = null;
    }

    /// <summary>
    /// Nullable numbers let the report leave a cell blank instead of showing zero.
    /// </summary>
    public int? LohnartNr { get; set; }
    public string Bezeichnung { get; set; }
    public string Vorzeichen { get; set; }
    public string Einheit { get; set; }
    public decimal? Menge { get; set; }
    public decimal? Ansatz { get; set; }
    public decimal? Betrag { get; set; }


    // Datenbank
    /// <summary>
    /// Liste mitarbeiterLA wird gelesen und befüllt
    /// An Bericht übergeben
    /// </summary>
    public static List<MitarbeiterLA> GetDatenMitarbeiterLA(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, AMAMOLOMitarbeiter pMitarbeiter, bool pAufDBLesen = true)
    {
        // Always returned as a list, empty when pMitarbeiter is null, nothing is found, or an
        // error occurs before the first row.
        List<MitarbeiterLA> result = new List<MitarbeiterLA>();
        List<AMAMOLOMitarbeiterLA>? lstMitarbeiterLA = null;
        AMAMOLOMitarbeiter? lstMitarbeiter = null;

        try
        {
            if (pMitarbeiter != null)
            {
                // Same choice as for the children: true re-reads the employee, and false trusts
                // the passed object and its attached collections.
                if (pAufDBLesen)
                {
                    lstMitarbeiter = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, pMitarbeiter);
                }
                else
                {
                    lstMitarbeiter = pMitarbeiter;
                }

                if (lstMitarbeiter != null)
                {
                    // A loaded collection, even an empty one, is used without a query.
                    // pKalenderJahr only matters in the database branch, so a preloaded list is
                    // not filtered by year here.
                    if (lstMitarbeiter.AMAMOListMitarbeiterLA != null)
                    {
                        lstMitarbeiterLA = new List<AMAMOLOMitarbeiterLA>(lstMitarbeiter.AMAMOListMitarbeiterLA);
                    }
                    else
                    {
                        lstMitarbeiterLA = new List<AMAMOLOMitarbeiterLA>(AMADBLOMitarbeiterLA.SelectAllInclude(pContextMandantLohn, lstMitarbeiter.AMAMIMitarbeiterID, pKalenderJahr));
                    }

                    if (lstMitarbeiterLA != null)
                    {
                        // Ascending by wage-type number, and OrderBy keeps equal numbers in their
                        // original order. For example, entries 300, 100, 200 come out as 100, 200,
                        // 300.
                        var mitarbeiterLASortiert = new List<AMAMOLOMitarbeiterLA>(lstMitarbeiterLA.OrderBy(o => o.AMALALohnartNr));

                        foreach (AMAMOLOMitarbeiterLA mitarbeiterLArAO in mitarbeiterLASortiert)
                        {
                            MitarbeiterLA mitarbeiterLAKurz = new MitarbeiterLA();

                            mitarbeiterLAKurz.LohnartNr = mitarbeiterLArAO.AMALALohnartNr;

                            // Without a loaded wage type, Bezeichnung, Einheit and Vorzeichen keep
                            // their empty defaults, while the numbers below are still copied.
                            if (mitarbeiterLArAO.Lohnart != null)
                            {
                                mitarbeiterLAKurz.Bezeichnung = mitarbeiterLArAO.Lohnart.AMALABezeichnung;
                                mitarbeiterLAKurz.Einheit = mitarbeiterLArAO.Lohnart.AMALAMengeneinheit;

                                if (mitarbeiterLArAO.Lohnart.AMALAPlusMinus != null)
                                {
                                    // Only a non-null, positive sign code is turned into text.
                                    // Null, zero or negative codes leave Vorzeichen empty.
                                    if (mitarbeiterLArAO.Lohnart.AMALAPlusMinus > 0)
                                    {
                                        mitarbeiterLAKurz.Vorzeichen = Convert.ToString(new AOLOLohnartPlusMinusTypCodeToStringConverter().Convert(mitarbeiterLArAO.Lohnart.AMALAPlusMinus, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture))!;
                                    }
                                }

                            }

                            mitarbeiterLAKurz.Menge = mitarbeiterLArAO.AMAMLMengeBasis;
                            mitarbeiterLAKurz.Ansatz = mitarbeiterLArAO.AMAMLAnsatz;
                            // The amount comes from DisplayBetrag, not from a raw stored field.
                            mitarbeiterLAKurz.Betrag = mitarbeiterLArAO.DisplayBetrag;

                            result.Add(mitarbeiterLAKurz);
                        }
                    }
                }
            }
        }
        catch (Exception error)
        {
            // Rows added before the exception are kept, so the list may be partial.
            AALGlobalLog.Write(TraceLevel.Error, error.GetBaseException().ToString(), true, "");
        }
        return result;
    }







}

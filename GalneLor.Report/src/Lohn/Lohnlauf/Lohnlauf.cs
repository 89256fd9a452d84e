/*
 * Reads one payroll-run header and copies its description, payslip hint, year and period name into
 * a flat object for the report. The lookup goes through AMADBLOLohndatenKopf.SelectOne, and
 * failures are logged rather than thrown.
 */
using System.Diagnostics;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Report.Lohn.Lohnlauf;

public class Lohnlauf
{
    public Lohnlauf()
    {
        Beschreibung = string.Empty;
        HinweisLohnabrechnung = string.Empty;
        Jahr = 0;
        Monat = string.Empty;
    }

    public string Beschreibung { get; set; }
    public string HinweisLohnabrechnung { get; set; }
    public int Jahr { get; set; }
    public string Monat { get; set; }

    // Datenbank
    /// <summary>
    /// Lohnlauf wird gelesen und befüllt
    /// An Bericht übergeben!
    /// </summary>
    public static Lohnlauf GetDatenLohnlauf(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
    {
        // This blank default is what the caller gets when no header is found or an exception
        // occurs: empty strings and Jahr 0, never null.
        Lohnlauf result = new Lohnlauf();

        try
        {
            var lohnlaufAO = AMADBLOLohndatenKopf.SelectOne(pContextMandantLohn, pLohndatenKopf);

            if (lohnlaufAO != null)
            {
                // Fields are filled on a separate object, and it replaces the default only at the
                // end. A failure part-way through therefore returns the blank default, not a
                // half-filled run.
                Lohnlauf lohnlauf = new Lohnlauf();

                lohnlauf.Beschreibung = lohnlaufAO.AMALKBezeichnung;
                lohnlauf.HinweisLohnabrechnung = lohnlaufAO.AMALKHinweisLohnabrechnung;
                lohnlauf.Jahr = lohnlaufAO.AMAKJJahr;

                // Without a loaded period, Monat keeps its empty default.
                if (lohnlaufAO.Periode != null)
                {
                    lohnlauf.Monat = lohnlaufAO.Periode.Bezeichnung;
                }

                result = lohnlauf;
            }
        }
        catch (Exception error)
        {
            AALGlobalLog.Write(TraceLevel.Error, error.GetBaseException().ToString(), true, "");
        }
        return result;
    }
}

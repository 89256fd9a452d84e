/*
 * Builds the data for the Lohnkonto report, one MitarbeiterLohnkonti per selected employee. Each
 * entry combines MitarbeiterEinfach, MitarbeiterEinAustritte and the rows from
 * LohnkontoZeile.GetDatenListLohnkontoZeile. GetDatenMitarbeiterLohnkonti first picks the
 * employees from the selection, then fills one object for each in the chosen order.
 */
using System.Collections.Generic;
using System.Linq;

using GalneLor.Model;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Report.Lohn.Mitarbeiter;

namespace GalneLor.Report.Lohn.Lohnkonto;

public class MitarbeiterLohnkonti
{
    #region "Konstruktor"
    /// <summary>
    /// Each property starts non-null, so a fresh instance holds empty parts rather than null
    /// references.
    /// </summary>
    public MitarbeiterLohnkonti()
    {
        //neue Instanz der Klasse

        //Funktionen
        Mitarbeiter = new MitarbeiterEinfach();
        MitarbeiterEinAustritte = new MitarbeiterEinAustritte();
        ListeLohnkontoZeile = new List<LohnkontoZeile>();
    }
    #endregion


    #region "Properties"
    public MitarbeiterEinfach Mitarbeiter
    {
        get;
        set;
    }

    public MitarbeiterEinAustritte MitarbeiterEinAustritte
    {
        get;
        set;
    }

    public List<LohnkontoZeile> ListeLohnkontoZeile
    {
        get;
        set;
    }
    #endregion


    #region "Funktionen"

    /// <summary>
    /// Rückgabewert
    /// </summary>
    public static List<MitarbeiterLohnkonti> GetDatenMitarbeiterLohnkonti(AOMandantLohnContextCore pContextMandantLohn, AALStrukRepSelektionLohnkonto pStrukRepSelektionLohnkonto)
    {
        // Returns an empty list for a null selection or for a Lohnkonti value other than 0 or 1.
        // On an exception it logs the error and returns the entries built so far.
        List<MitarbeiterLohnkonti> foListDaten = new();
        List<AMAMOLOMitarbeiter> foListMitarbeiter = null;
        List<AMAMOLOMitarbeiter> foListMitarbeiterSortiert = null;

        try
        {
            if (pStrukRepSelektionLohnkonto != null)
            {
                if ((pStrukRepSelektionLohnkonto.Lohnkonti == 0) || (pStrukRepSelektionLohnkonto.Lohnkonti == 1))
                {
                    //bestimmten Mitarbeiter holen (entweder Abwandlung eines bestehenden Lohnkontos oder eine noch gar nicht gespeichert wurde
                    if (pStrukRepSelektionLohnkonto.Lohnkonti == 1)
                    {
                        // With Lohnkonti 1 and a null MitarbeiterID the employee list stays null.
                        // The loop below then throws, and the caught exception leaves an empty
                        // result.
                        if (pStrukRepSelektionLohnkonto.MitarbeiterID != null)
                        {
                            // Only the ID is set on this object passed to SelectOne, and whatever
                            // SelectOne returns becomes the single list entry.
                            AMAMOLOMitarbeiter foAOMitarbeiter = new()
                            {
                                AMAMIMitarbeiterID = pStrukRepSelektionLohnkonto.MitarbeiterID.GetValueOrDefault()
                            };

                            foListMitarbeiterSortiert = new();
                            foListMitarbeiterSortiert.Add(AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, foAOMitarbeiter));
                        }
                    }

                    //alle Mitarbeiterdaten holen
                    if (pStrukRepSelektionLohnkonto.Lohnkonti == 0)
                    {
                        // The employees are chosen by the selected calendar year over periods 1 to
                        // 12, while the rows for each employee use the year and period range from
                        // the selection.
                        foListMitarbeiter = new(AMADBLOMitarbeiter.SelectAllMitLohndaten(pContextMandantLohn, pStrukRepSelektionLohnkonto.Kalenderjahr, 1, 12));

                        // Sortierung 0 orders by AMAMIName, then AMAMIVorname, then
                        // AMAMIPersonalnummer. Any other value orders by AMAMIPersonalnummer
                        // alone.
                        if (pStrukRepSelektionLohnkonto.Sortierung == 0)
                        {
                            foListMitarbeiterSortiert = new(foListMitarbeiter.OrderBy(o => o.AMAMIName).ThenBy(o => o.AMAMIVorname).ThenBy(o => o.AMAMIPersonalnummer));
                        }
                        else
                        {
                            foListMitarbeiterSortiert = new(foListMitarbeiter.OrderBy(o => o.AMAMIPersonalnummer));
                        }
                    }


                    //Rückgaben
                    foreach (AMAMOLOMitarbeiter _item in foListMitarbeiterSortiert)
                    {
                        // Every employee gets an entry even when its row list comes back empty.
                        // The rows use the selection's Kalenderjahr, period range, ListLohnart and
                        // InklKumulierteWerte.
                        MitarbeiterLohnkonti foMitarbeiterLohnkonti = new()
                        {
                            Mitarbeiter = MitarbeiterEinfach.GetDatenMitarbeiterEinfach(pContextMandantLohn, _item, false),
                            MitarbeiterEinAustritte = MitarbeiterEinAustritte.GetDatenMitarbeiterEinAustritte(pContextMandantLohn, _item, false),
                            ListeLohnkontoZeile = LohnkontoZeile.GetDatenListLohnkontoZeile(pContextMandantLohn, pStrukRepSelektionLohnkonto.Kalenderjahr, _item, pStrukRepSelektionLohnkonto.ListLohnart, pStrukRepSelektionLohnkonto.PeriodeIDVon, pStrukRepSelektionLohnkonto.PeriodeIDBis, pStrukRepSelektionLohnkonto.InklKumulierteWerte)
                        };

                        foListDaten.Add(foMitarbeiterLohnkonti);
                    }
                }
            }
        }
        catch (System.Exception poException)
        {
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, poException.GetBaseException().ToString(), true, "");
        }

        return foListDaten;
    }
    #endregion
}

/*
 * Turns grouped pay amounts into the rows of a yearly Lohnkonto, with one column per month and a
 * yearly total. GetDatenListLohnkontoZeile calls AMADBLOLohndatenLA.SelectLohnkonto and
 * AMADBLOLohndatenBasen.SelectLohnkonto with the same selection. It appends the second result to
 * the first and hands the combined list to LohnkontoZeileNachbearbeiten. That method merges items
 * that share a Lohnart number and trimmed QSTCode into one row, sums the months and sorts the
 * rows. On request it also inserts a running-sum row after certain rows. LohnkontoZeileTmp carries
 * the Lohnart object that these steps read but the output row type does not declare.
 */
using System.Collections.Generic;
using System.Linq;

using GalneLor.Model;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Resources.Resources;

namespace GalneLor.Report.Lohn.Lohnkonto;

public class LohnkontoZeile
{
    /// <summary>
    /// Every month starts as null rather than 0. This keeps a month with no item apart from one
    /// whose amounts sum to zero. Total keeps its default null here.
    /// </summary>
    public LohnkontoZeile()
    {
        //Felder für List zurücksetzen
        LohnartNr = null;
        Bezeichnung = string.Empty;
        QSTCode = null;
        Januar = null;
        Februar = null;
        Maerz = null;
        April = null;
        Mai = null;
        Juni = null;
        Juli = null;
        August = null;
        September = null;
        Oktober = null;
        November = null;
        Dezember = null;
        IstEineTotalzeile = false;
    }

    /// <summary>
    /// Null on the running-sum rows that LohnkontoZeileNachbearbeiten inserts, since those rows
    /// belong to no single Lohnart.
    /// </summary>
    public int? LohnartNr { get; set; }
    public string Bezeichnung { get; set; }
    /// <summary>
    /// Stored trimmed by the post-processing. Together with LohnartNr it is the key that merges
    /// items into one row, and null and an empty string count as different keys.
    /// </summary>
    public string QSTCode { get; set; }
    /// <summary>
    /// Month columns from Januar to Dezember, filled from items with PeriodeID 1 to 12 in that
    /// order. Null means no item fell into that month.
    /// </summary>
    public decimal? Januar { get; set; }
    public decimal? Februar { get; set; }
    public decimal? Maerz { get; set; }
    public decimal? April { get; set; }
    public decimal? Mai { get; set; }
    public decimal? Juni { get; set; }
    public decimal? Juli { get; set; }
    public decimal? August { get; set; }
    public decimal? September { get; set; }
    public decimal? Oktober { get; set; }
    public decimal? November { get; set; }
    public decimal? Dezember { get; set; }
    /// <summary>
    /// The sum of the twelve months, with null taken as 0. It stays null on running-sum rows.
    /// </summary>
    public decimal? Total { get; set; }
    /// <summary>
    /// Set on rows whose Lohnart has AMALALohnartTyp 40 and AMALABerechnungsTyp 9. The inserted
    /// running-sum rows set it to false.
    /// </summary>
    public bool IstEineTotalzeile { get; set; }


    /// <summary>
    /// Builds the rows for one employee over pPeriodeIDVon to pPeriodeIDBis of pKalenderJahr,
    /// passing pListLohnart through to both select calls. When pMitarbeiter is null, the ID 0 goes
    /// to both selects instead. pInklKumulierteBasen only reaches the post-processing.
    /// </summary>
    public static List<LohnkontoZeile> GetDatenListLohnkontoZeile(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, AMAMOLOMitarbeiter pMitarbeiter, List<AMAMOLOLohnart> pListLohnart, int pPeriodeIDVon, int pPeriodeIDBis, bool pInklKumulierteBasen)
    {
        // This list is replaced only by the post-processing result. Any exception before that is
        // logged, and the caller gets this empty list instead of null.
        List<LohnkontoZeile> foListLohnkontoZeile = new();

        List<AALStrukLohndatenLA> foListLohndatenLAGruppiert = null;
        List<AALStrukLohndatenLA> foListLohndatenLAGruppiertBasen = null;

        try
        {
            // Only the year and period range are set as criteria: NurBestimmteLohnabrechnungen is
            // false and both Abrechungsdatum bounds are null. The same object goes to both
            // selects, so both sources are asked for the same range.
            AALStrukRepSelektionLohnartenRekap foStrukRepSelektionLohnartenRekap = new()
            {
                Kalenderjahr = pKalenderJahr,
                PeriodeIDVon = pPeriodeIDVon,
                PeriodeIDBis = pPeriodeIDBis,
                NurBestimmteLohnabrechnungen = false,
                AbrechungsdatumVon = null,
                AbrechungsdatumBis = null
            };

            //Lohndaten aus Datenbank holen
            if (pMitarbeiter != null)
            {
                foListLohndatenLAGruppiert = AMADBLOLohndatenLA.SelectLohnkonto(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pListLohnart, foStrukRepSelektionLohnartenRekap);
                foListLohndatenLAGruppiertBasen = AMADBLOLohndatenBasen.SelectLohnkonto(pContextMandantLohn, pMitarbeiter.AMAMIMitarbeiterID, pListLohnart, foStrukRepSelektionLohnartenRekap);
            }
            else
            {
                foListLohndatenLAGruppiert = AMADBLOLohndatenLA.SelectLohnkonto(pContextMandantLohn, 0, pListLohnart, foStrukRepSelektionLohnartenRekap);
                foListLohndatenLAGruppiertBasen = AMADBLOLohndatenBasen.SelectLohnkonto(pContextMandantLohn, 0, pListLohnart, foStrukRepSelektionLohnartenRekap);
            }


            // The Basen items follow the LA items through the same merge. An item from either
            // source with the same Lohnart number and QSTCode lands in the same row, and its
            // amounts add up there.
            foListLohndatenLAGruppiert.AddRange(foListLohndatenLAGruppiertBasen);


            //Nachbearbeitung
            if (foListLohndatenLAGruppiert != null)
            {
                foListLohnkontoZeile = LohnkontoZeileNachbearbeiten(foListLohndatenLAGruppiert, pInklKumulierteBasen);
            }
        }
        catch (System.Exception poException)
        {
            // The error is logged with the innermost exception's text, and execution continues to
            // return the list as it stands.
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, poException.GetBaseException().ToString(), true, "");
        }

        return foListLohnkontoZeile;
    }


    /// <summary>
    /// Builds the output in four passes: merge items by key, compute totals, sort, then copy to the
    /// output with optional running-sum rows. On an exception the error is logged and the rows
    /// copied so far are returned. That is an empty list if the failure came before the copy pass.
    /// </summary>
    private static List<LohnkontoZeile> LohnkontoZeileNachbearbeiten(List<AALStrukLohndatenLA> pListLohndatenLAGruppiert, bool pInklKumulierteBasen)
    {
        List<LohnkontoZeileTmp> foListLohnkontoZeileTmp = new();
        List<LohnkontoZeileTmp> foListLohnkontoZeileTmpSortiert = new();
        List<LohnkontoZeile> foListLohnkontoZeile = new();
        // foLohnkontoZeileTmp holds the row only when the current item starts a new one.
        // foNeueLohnArt tells the month branch whether to fill that new row or to add into the
        // existing row at index i.
        LohnkontoZeileTmp foLohnkontoZeileTmp = null;
        bool foNeueLohnArt = false;

        try
        {
            foListLohnkontoZeileTmp.Clear();

            //Daten umsortieren und zusammenfassen
            foreach (AALStrukLohndatenLA _item in pListLohndatenLAGruppiert)
            {
                // A linear search for a row with the same Lohnart number and trimmed QSTCode, run
                // once per item. Example: items with codes "A " and "A" under the same number meet
                // in one row, because the stored code is trimmed too.
                int i = foListLohnkontoZeileTmp.FindIndex(x => (x.LohnartNr == _item.Lohnart.AMALALohnartNr) && (x.QSTCode == _item.QSTCode?.Trim()));

                if (i < 0)
                {
                    // A new row is only built here. It is added to the list inside a month branch
                    // below, so an item whose PeriodeID is not 1 to 12 creates no row and adds no
                    // amount.
                    foLohnkontoZeileTmp = new LohnkontoZeileTmp();
                    foLohnkontoZeileTmp.LohnartNr = _item.Lohnart.AMALALohnartNr;

                    if (_item.Lohnart != null)
                    {
                        // The row keeps the DeepClone result because the copy pass reads its
                        // AMALALohnartTyp and AMALABerechnungsTyp.
                        foLohnkontoZeileTmp.Lohnart = _item.Lohnart.DeepClone<AMAMOLOLohnart>();

                        if ((_item.Lohnart.AMALALohnartTyp == 40) && (_item.Lohnart.AMALABerechnungsTyp == 9))
                        {
                            foLohnkontoZeileTmp.IstEineTotalzeile = true;
                        }
                    }

                    //Bezeichnung
                    if (string.IsNullOrEmpty(_item.QSTCode))
                    {
                        // Without a code the label is the Lohnart name alone. An empty code is
                        // still stored as an empty string, so it stays a separate key from null.
                        foLohnkontoZeileTmp.Bezeichnung = _item.Lohnart.AMALABezeichnung;

                        if (_item.QSTCode != null)
                        {
                            foLohnkontoZeileTmp.QSTCode = _item.QSTCode.Trim();
                        }
                    }
                    else
                    {
                        // The label appends the untrimmed code while the stored key is trimmed.
                        // Example: name "X" and code "A " give the label "X A " and the key "A".
                        foLohnkontoZeileTmp.Bezeichnung = _item.Lohnart.AMALABezeichnung + " " + _item.QSTCode;
                        foLohnkontoZeileTmp.QSTCode = _item.QSTCode.Trim();
                    }

                    foNeueLohnArt = true;
                }
                else
                {
                    foNeueLohnArt = false;
                }

                // Each month branch works the same way. A new row takes the item's amount as its
                // first value and is appended, and an existing row adds the amount to that month
                // with null counted as 0. Example: two January items of 100 and 50 for one key
                // give Januar 150, and months without items stay null.
                switch (_item.PeriodeID)
                {
                    case 1:
                        if (foNeueLohnArt)
                        {
                            foLohnkontoZeileTmp.Januar = _item.TotalBetrag;
                            foListLohnkontoZeileTmp.Add(foLohnkontoZeileTmp);
                        }
                        else
                        {
                            foListLohnkontoZeileTmp[i].Januar = foListLohnkontoZeileTmp[i].Januar.GetValueOrDefault() + _item.TotalBetrag;
                        }
                        break;

                    case 2:
                        if (foNeueLohnArt)
                        {
                            foLohnkontoZeileTmp.Februar = _item.TotalBetrag;
                            foListLohnkontoZeileTmp.Add(foLohnkontoZeileTmp);
                        }
                        else
                        {
                            foListLohnkontoZeileTmp[i].Februar = foListLohnkontoZeileTmp[i].Februar.GetValueOrDefault() + _item.TotalBetrag;
                        }
                        break;

                    case 3:
                        if (foNeueLohnArt)
                        {
                            foLohnkontoZeileTmp.Maerz = _item.TotalBetrag;
                            foListLohnkontoZeileTmp.Add(foLohnkontoZeileTmp);
                        }
                        else
                        {
                            foListLohnkontoZeileTmp[i].Maerz = foListLohnkontoZeileTmp[i].Maerz.GetValueOrDefault() + _item.TotalBetrag;
                        }
                        break;

                    case 4:
                        if (foNeueLohnArt)
                        {
                            foLohnkontoZeileTmp.April = _item.TotalBetrag;
                            foListLohnkontoZeileTmp.Add(foLohnkontoZeileTmp);
                        }
                        else
                        {
                            foListLohnkontoZeileTmp[i].April = foListLohnkontoZeileTmp[i].April.GetValueOrDefault() + _item.TotalBetrag;
                        }
                        break;

                    case 5:
                        if (foNeueLohnArt)
                        {
                            foLohnkontoZeileTmp.Mai = _item.TotalBetrag;
                            foListLohnkontoZeileTmp.Add(foLohnkontoZeileTmp);
                        }
                        else
                        {
                            foListLohnkontoZeileTmp[i].Mai = foListLohnkontoZeileTmp[i].Mai.GetValueOrDefault() + _item.TotalBetrag;
                        }
                        break;

                    case 6:
                        if (foNeueLohnArt)
                        {
                            foLohnkontoZeileTmp.Juni = _item.TotalBetrag;
                            foListLohnkontoZeileTmp.Add(foLohnkontoZeileTmp);
                        }
                        else
                        {
                            foListLohnkontoZeileTmp[i].Juni = foListLohnkontoZeileTmp[i].Juni.GetValueOrDefault() + _item.TotalBetrag;
                        }
                        break;

                    case 7:
                        if (foNeueLohnArt)
                        {
                            foLohnkontoZeileTmp.Juli = _item.TotalBetrag;
                            foListLohnkontoZeileTmp.Add(foLohnkontoZeileTmp);
                        }
                        else
                        {
                            foListLohnkontoZeileTmp[i].Juli = foListLohnkontoZeileTmp[i].Juli.GetValueOrDefault() + _item.TotalBetrag;
                        }
                        break;

                    case 8:
                        if (foNeueLohnArt)
                        {
                            foLohnkontoZeileTmp.August = _item.TotalBetrag;
                            foListLohnkontoZeileTmp.Add(foLohnkontoZeileTmp);
                        }
                        else
                        {
                            foListLohnkontoZeileTmp[i].August = foListLohnkontoZeileTmp[i].August.GetValueOrDefault() + _item.TotalBetrag;
                        }
                        break;

                    case 9:
                        if (foNeueLohnArt)
                        {
                            foLohnkontoZeileTmp.September = _item.TotalBetrag;
                            foListLohnkontoZeileTmp.Add(foLohnkontoZeileTmp);
                        }
                        else
                        {
                            foListLohnkontoZeileTmp[i].September = foListLohnkontoZeileTmp[i].September.GetValueOrDefault() + _item.TotalBetrag;
                        }
                        break;

                    case 10:
                        if (foNeueLohnArt)
                        {
                            foLohnkontoZeileTmp.Oktober = _item.TotalBetrag;
                            foListLohnkontoZeileTmp.Add(foLohnkontoZeileTmp);
                        }
                        else
                        {
                            foListLohnkontoZeileTmp[i].Oktober = foListLohnkontoZeileTmp[i].Oktober.GetValueOrDefault() + _item.TotalBetrag;
                        }
                        break;

                    case 11:
                        if (foNeueLohnArt)
                        {
                            foLohnkontoZeileTmp.November = _item.TotalBetrag;
                            foListLohnkontoZeileTmp.Add(foLohnkontoZeileTmp);
                        }
                        else
                        {
                            foListLohnkontoZeileTmp[i].November = foListLohnkontoZeileTmp[i].November.GetValueOrDefault() + _item.TotalBetrag;
                        }
                        break;

                    case 12:
                        if (foNeueLohnArt)
                        {
                            foLohnkontoZeileTmp.Dezember = _item.TotalBetrag;
                            foListLohnkontoZeileTmp.Add(foLohnkontoZeileTmp);
                        }
                        else
                        {
                            foListLohnkontoZeileTmp[i].Dezember = foListLohnkontoZeileTmp[i].Dezember.GetValueOrDefault() + _item.TotalBetrag;
                        }
                        break;
                }
            }


            //Total berechnen
            if ((foListLohnkontoZeileTmp != null) && (foListLohnkontoZeileTmp.Count > 0))
            {
                for (int i = 0; i < foListLohnkontoZeileTmp.Count; i++)
                {
                    // Null months count as 0. Example: Januar 100, Maerz 50 and all others null
                    // give a Total of 150.
                    foListLohnkontoZeileTmp[i].Total = foListLohnkontoZeileTmp[i].Januar.GetValueOrDefault() +
                                                                   foListLohnkontoZeileTmp[i].Februar.GetValueOrDefault() +
                                                                   foListLohnkontoZeileTmp[i].Maerz.GetValueOrDefault() +
                                                                   foListLohnkontoZeileTmp[i].April.GetValueOrDefault() +
                                                                   foListLohnkontoZeileTmp[i].Mai.GetValueOrDefault() +
                                                                   foListLohnkontoZeileTmp[i].Juni.GetValueOrDefault() +
                                                                   foListLohnkontoZeileTmp[i].Juli.GetValueOrDefault() +
                                                                   foListLohnkontoZeileTmp[i].August.GetValueOrDefault() +
                                                                   foListLohnkontoZeileTmp[i].September.GetValueOrDefault() +
                                                                   foListLohnkontoZeileTmp[i].Oktober.GetValueOrDefault() +
                                                                   foListLohnkontoZeileTmp[i].November.GetValueOrDefault() +
                                                                   foListLohnkontoZeileTmp[i].Dezember.GetValueOrDefault();
                }
            }


            //Sortieren
            foListLohnkontoZeileTmpSortiert = new List<LohnkontoZeileTmp>(foListLohnkontoZeileTmp.OrderBy(o => o.LohnartNr).ThenBy(o => o.QSTCode));

            //nach ViewModel übergeben
            if ((foListLohnkontoZeileTmpSortiert != null) && (foListLohnkontoZeileTmpSortiert.Count > 0))
            {
                //Infos kumulierter Basen in Liste einfügen
                for (int i = 0; i < foListLohnkontoZeileTmpSortiert.Count; i++)
                {
                    // Rows arrive ordered by LohnartNr and then QSTCode, with a null code sorting
                    // before any string. Each row enters the output as its base type but still
                    // references its Lohnart object.
                    foListLohnkontoZeile.Add(foListLohnkontoZeileTmpSortiert[i]);

                    //nur bei Grundlohn einfügen
                    if ((foListLohnkontoZeileTmpSortiert[i].Lohnart.AMALALohnartTyp == 40) && (foListLohnkontoZeileTmpSortiert[i].Lohnart.AMALABerechnungsTyp == 10))
                    {
                        // Only when pInklKumulierteBasen is set does a row with AMALALohnartTyp 40
                        // and AMALABerechnungsTyp 10 get an extra row right after it. That extra
                        // row holds running sums of its months.
                        if (pInklKumulierteBasen)
                        {
                            // The running-sum row has no LohnartNr or QSTCode. Its label is the
                            // source label followed by AOResource.TXT_Kum.
                            LohnkontoZeile foLohnkontoZeileKumulierteBasen = new()
                            {
                                LohnartNr = null,
                                Bezeichnung = foListLohnkontoZeileTmpSortiert[i].Bezeichnung + " " + AOResource.TXT_Kum
                            };
                            // Each month is the previous running value plus this month's amount,
                            // both with null as 0, and a result of exactly 0 is shown as null.
                            // Example: Januar 100, Februar null, Maerz 50 give 100, 100, 150 and
                            // then 150 through Dezember.
                            foLohnkontoZeileKumulierteBasen.Januar = foListLohnkontoZeileTmpSortiert[i].Januar.GetValueOrDefault();
                            if (foLohnkontoZeileKumulierteBasen.Januar == 0)
                            {
                                foLohnkontoZeileKumulierteBasen.Januar = null;
                            }
                            // A null that stands for a zero running value is read back as 0 here,
                            // so the chain continues. A running value that returns to exactly 0
                            // after offsetting amounts is also shown as null.
                            foLohnkontoZeileKumulierteBasen.Februar = foLohnkontoZeileKumulierteBasen.Januar.GetValueOrDefault() + foListLohnkontoZeileTmpSortiert[i].Februar.GetValueOrDefault();
                            if (foLohnkontoZeileKumulierteBasen.Februar == 0)
                            {
                                foLohnkontoZeileKumulierteBasen.Februar = null;
                            }
                            foLohnkontoZeileKumulierteBasen.Maerz = foLohnkontoZeileKumulierteBasen.Februar.GetValueOrDefault() + foListLohnkontoZeileTmpSortiert[i].Maerz.GetValueOrDefault();
                            if (foLohnkontoZeileKumulierteBasen.Maerz == 0) 
                            {
                                foLohnkontoZeileKumulierteBasen.Maerz = null;
                            }
                            foLohnkontoZeileKumulierteBasen.April = foLohnkontoZeileKumulierteBasen.Maerz.GetValueOrDefault() + foListLohnkontoZeileTmpSortiert[i].April.GetValueOrDefault();
                            if (foLohnkontoZeileKumulierteBasen.April == 0) 
                            {
                                foLohnkontoZeileKumulierteBasen.April = null;
                            }
                            foLohnkontoZeileKumulierteBasen.Mai = foLohnkontoZeileKumulierteBasen.April.GetValueOrDefault() + foListLohnkontoZeileTmpSortiert[i].Mai.GetValueOrDefault();
                            if (foLohnkontoZeileKumulierteBasen.Mai == 0) 
                            {
                                foLohnkontoZeileKumulierteBasen.Mai = null;
                            }
                            foLohnkontoZeileKumulierteBasen.Juni = foLohnkontoZeileKumulierteBasen.Mai.GetValueOrDefault() + foListLohnkontoZeileTmpSortiert[i].Juni.GetValueOrDefault();
                            if (foLohnkontoZeileKumulierteBasen.Juni == 0) 
                            {
                                foLohnkontoZeileKumulierteBasen.Juni = null;
                            }
                            foLohnkontoZeileKumulierteBasen.Juli = foLohnkontoZeileKumulierteBasen.Juni.GetValueOrDefault() + foListLohnkontoZeileTmpSortiert[i].Juli.GetValueOrDefault();
                            if (foLohnkontoZeileKumulierteBasen.Juli == 0) 
                            {
                                foLohnkontoZeileKumulierteBasen.Juli = null;
                            }
                            foLohnkontoZeileKumulierteBasen.August = foLohnkontoZeileKumulierteBasen.Juli.GetValueOrDefault() + foListLohnkontoZeileTmpSortiert[i].August.GetValueOrDefault();
                            if (foLohnkontoZeileKumulierteBasen.August == 0) 
                            {
                                foLohnkontoZeileKumulierteBasen.August = null;
                            }
                            foLohnkontoZeileKumulierteBasen.September = foLohnkontoZeileKumulierteBasen.August.GetValueOrDefault() + foListLohnkontoZeileTmpSortiert[i].September.GetValueOrDefault();
                            if (foLohnkontoZeileKumulierteBasen.September == 0) 
                            {
                                foLohnkontoZeileKumulierteBasen.September = null;
                            }
                            foLohnkontoZeileKumulierteBasen.Oktober = foLohnkontoZeileKumulierteBasen.September.GetValueOrDefault() + foListLohnkontoZeileTmpSortiert[i].Oktober.GetValueOrDefault();
                            if (foLohnkontoZeileKumulierteBasen.Oktober == 0) 
                            {
                                foLohnkontoZeileKumulierteBasen.Oktober = null;
                            }
                            foLohnkontoZeileKumulierteBasen.November = foLohnkontoZeileKumulierteBasen.Oktober.GetValueOrDefault() + foListLohnkontoZeileTmpSortiert[i].November.GetValueOrDefault();
                            if (foLohnkontoZeileKumulierteBasen.November == 0) 
                            {
                                foLohnkontoZeileKumulierteBasen.November = null;
                            }
                            foLohnkontoZeileKumulierteBasen.Dezember = foLohnkontoZeileKumulierteBasen.November.GetValueOrDefault() + foListLohnkontoZeileTmpSortiert[i].Dezember.GetValueOrDefault();
                            if (foLohnkontoZeileKumulierteBasen.Dezember == 0) 
                            {
                                foLohnkontoZeileKumulierteBasen.Dezember = null;
                            }
                            // Total stays null, since adding up running values would count earlier
                            // months repeatedly.
                            foLohnkontoZeileKumulierteBasen.Total = null;
                            foLohnkontoZeileKumulierteBasen.IstEineTotalzeile = false;
                            // The row is inserted right after its source row, after the sort, so
                            // it always sits beneath that row.
                            foListLohnkontoZeile.Add(foLohnkontoZeileKumulierteBasen);
                        }
                    }
                }
            }
        }
        catch (System.Exception poException)
        {
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, poException.GetBaseException().ToString(), true, "");
        }

        return foListLohnkontoZeile;
    }
}


/// <summary>
/// interne Klasse für Berechnungen
/// </summary>
public class LohnkontoZeileTmp : LohnkontoZeile
{
    /// <summary>
    /// Lohnart starts as a new AMAMOLOLohnart. The merge pass replaces it when the item has a
    /// Lohnart.
    /// </summary>
    public LohnkontoZeileTmp()
    {
        Lohnart = new AMAMOLOLohnart();
    }

    /// <summary>
    /// The copy pass reads its AMALALohnartTyp and AMALABerechnungsTyp to decide on running-sum
    /// rows.
    /// </summary>
    public AMAMOLOLohnart Lohnart { get; set; }
}

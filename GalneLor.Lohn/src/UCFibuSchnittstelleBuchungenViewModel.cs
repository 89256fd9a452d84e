/*
 * Builds the two booking lists shown on the last wizard page from the voucher's detail rows and
 * the options of two earlier pages. InitData takes the voucher and both page view models from
 * ParentViewModel and calls BuchungenErstellen. That method loads the details and employee names,
 * splits the rows by detail type and passes each part to Verdichten with a grouping key and a text
 * rule picked by the condensing options. Verdichten groups, sums and appends one booking per
 * group, while LohnartText, MitarbeiterLohnartText and AuszahlungText choose the booking text. The
 * lists are announced and the base class's reload flags are cleared even when building fails.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;

using CommunityToolkit.Mvvm.Input;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using static GalneLor.Lohn.AOLOStrukturen;
using Detail = GalneLor.Model.AMAMOLOBuchungsbelegDetail;

namespace GalneLor.Lohn;

/// <summary>
/// Last page of the Fibu posting wizard: the bookings the interface file will hold, built from
/// the voucher lines as condensed on the condensing page. Payroll lines (employee and employer
/// part) and payout lines (wage payouts, advances, repayments) are listed apart; a part not taken
/// over on the base data page stays empty. Lines are summed per date, debit and credit account,
/// currency and the condensing key; a condensed line gets the text chosen on the condensing page.
/// </summary>
public class UCFibuSchnittstelleBuchungenViewModel : WizardSeiteBaseBuchungsbelegErstellen
{
    /// <summary>
    /// Must be set before the page loads; while it is null, InitData does nothing and the lists
    /// stay as they were.
    /// </summary>
    public WIAOBuchungsbelegErstellenWizardViewModel ParentViewModel { get; set; }

    public ObservableCollection<AALStructGalneLorFibuSchnittstelleBuchungen> ListBuchungenLohndaten { get; private set; } = new();
    public ObservableCollection<AALStructGalneLorFibuSchnittstelleBuchungen> ListBuchungenAuszahlungen { get; private set; } = new();

    public UCFibuSchnittstelleBuchungenViewModel()
    {
        Header = AOResource.TXT_Buchungsbeleg_GalneLor_Fibu_verbuchen;
        // As the last page, it offers Finish and no Next.
        CanNext = ShowNext = false;
        CanFinish = ShowFinish = true;
        LoadedCommand = new RelayCommand(InitData);
    }

    public RelayCommand LoadedCommand { get; }

    /// <summary>
    /// The bookings are built anew each time the page is shown, after the earlier pages may have
    /// changed.
    /// </summary>
    public void InitData()
    {
        if (ParentViewModel != null)
            BuchungenErstellen(ParentViewModel.StartBuchungsbeleg, ParentViewModel.MFibuSchnittstelleGrunddatenViewModel, ParentViewModel.MFibuSchnittstelleVerdichtungViewModel);
    }

    public void BuchungenErstellen(AMAMOLOBuchungsbeleg pBuchungsbeleg, UCFibuSchnittstelleGrunddatenViewModel pGrund, UCFibuSchnittstelleVerdichtungViewModel pVerd)
    {
        // New lists are created before the try, so missing input or a failure leaves empty lists
        // instead of the ones from an earlier visit.
        ListBuchungenLohndaten = new();
        ListBuchungenAuszahlungen = new();
        try
        {
            if (pGrund != null && pVerd != null && pBuchungsbeleg != null)
            {
                using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                List<Detail> lDetails = AMADBLOBuchungsbelegDetail.SelectAllBuchungsbelegDetail(lContext, pBuchungsbeleg).ToList();
                // Names of all employees in the voucher are read in one query, by way of Contains
                // over their distinct IDs.
                List<int> lIDs = lDetails.Where(w => w.AMAMIMitarbeiterID != null).Select(s => s.AMAMIMitarbeiterID.Value).Distinct().ToList();
                Dictionary<int, string> lNamen = lContext.Set<AMAMOLOMitarbeiter>().Where(w => lIDs.Contains(w.AMAMIMitarbeiterID))
                    .ToDictionary(k => k.AMAMIMitarbeiterID, v => v.AMAMIName + " " + v.AMAMIVorname);
                // Returns an empty string for a row without an employee or with an employee that
                // was not found.
                string Name(Detail d) => d.AMAMIMitarbeiterID != null && lNamen.TryGetValue(d.AMAMIMitarbeiterID.Value, out string n) ? n : string.Empty;

                if (pGrund.LohndatenUebernehmen)
                {
                    IEnumerable<Detail> lLohn = lDetails.Where(w => w.AMABBDTyp == (int)Detail.AMAMOEnumBuchungsbelegDetailTyp.LohnabrechnungArbeitnehmer || w.AMABBDTyp == (int)Detail.AMAMOEnumBuchungsbelegDetailTyp.LohnabrechnungArbeitgeber);
                    // The options are tested in this order, and the first one that is checked
                    // wins. With the Fibu account option the extra key is empty, so rows group
                    // only by date, accounts and currency. The text is the configured one, or the
                    // first row's text when that is empty.
                    if (pVerd.IsCheckedVerdichtungFibuKonto)
                        Verdichten(ListBuchungenLohndaten, lLohn, d => "", g => string.IsNullOrEmpty(pVerd.BuchungstextFibuKonto) ? g.First().AMABBDBuchungstext : pVerd.BuchungstextFibuKonto);
                    else if (pVerd.IsCheckedVerdichtungLohnart)
                        Verdichten(ListBuchungenLohndaten, lLohn, d => d.AMALALohnartNr?.ToString(), g => LohnartText(pVerd, g.First().AMABBDBuchungstext));
                    else if (pVerd.IsCheckedVerdichtungMitarbeiterLohnart)
                        Verdichten(ListBuchungenLohndaten, lLohn, d => d.AMAMIMitarbeiterID + "|" + d.AMALALohnartNr, g => MitarbeiterLohnartText(pVerd, Name(g.First()), g.First().AMABBDBuchungstext));
                    else
                        Verdichten(ListBuchungenLohndaten, lLohn, d => d.AMABBDID.ToString(), g => g.First().AMABBDBuchungstext);
                }
                if (pGrund.AuszahlungenUebernehmen)
                {
                    IEnumerable<Detail> lAusz = lDetails.Where(w => w.AMABBDTyp == (int)Detail.AMAMOEnumBuchungsbelegDetailTyp.LohnabrechnungAuszahlung || w.AMABBDTyp == (int)Detail.AMAMOEnumBuchungsbelegDetailTyp.VorschussAuszahlung || w.AMABBDTyp == (int)Detail.AMAMOEnumBuchungsbelegDetailTyp.VorschussAusserordentlicheRueckzahlung);
                    // Keying by type keeps wage payouts, advances and repayments apart within each
                    // currency, so each type gets its own configured text.
                    if (pVerd.IsCheckedVerdichtungAuszahlungWrg)
                        Verdichten(ListBuchungenAuszahlungen, lAusz, d => d.AMABBDTyp.ToString(), g => AuszahlungText(g.First().AMABBDTyp, pVerd.BuchungstextAuszahlungFibuKontoLohn, pVerd.BuchungstextAuszahlungFibuKontoVorschuss, pVerd.BuchungstextAuszahlungFibuKontoRueckzahlung));
                    else if (pVerd.IsCheckedVerdichtungAuszahlungMitarbeiter)
                        Verdichten(ListBuchungenAuszahlungen, lAusz, d => d.AMABBDTyp + "|" + d.AMAMIMitarbeiterID, g =>
                        {
                            string lFrei = AuszahlungText(g.First().AMABBDTyp, pVerd.FreierTextAuszahlungMitarbeiterLohn, pVerd.FreierTextAuszahlungMitarbeiterVorschuss, pVerd.FreierTextAuszahlungMitarbeiterRueckzahlung);
                            // The free-text-first option puts the free text before the name, and
                            // any other choice puts the name first. Trim removes the joining space
                            // when either part is empty, so a free text of Lohn with no name gives
                            // just Lohn.
                            return (pVerd.BuchngstextAuszahlungMitarbeiterSelectedItem?.ID == (int)Detail.AMAMOEnumFibuBuchungstextTypAuszahlungMitarbeiter.FreierTextNameVorname
                                ? lFrei + " " + Name(g.First()) : Name(g.First()) + " " + lFrei).Trim();
                        });
                    else
                        Verdichten(ListBuchungenAuszahlungen, lAusz, d => d.AMABBDID.ToString(), g => g.First().AMABBDBuchungstext);
                }
            }
        }
        catch (Exception ex)
        {
            // The lists keep whatever bookings were added before the failure.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
        }
        // Both lists have setters that raise no notification, so the new lists are announced here.
        OnPropertyChanged(nameof(ListBuchungenLohndaten));
        OnPropertyChanged(nameof(ListBuchungenAuszahlungen));
        // The reload flags are cleared even after a failure, so the page is not marked as still
        // needing its first load.
        MDatenNeuLesen = false;
        MErstesMalLaden = false;
    }

    /// <summary>
    /// One booking per date, debit and credit account, currency and pSchluessel; amounts and
    /// foreign amounts are summed, the rate is the first line's.
    /// </summary>
    private static void Verdichten(ObservableCollection<AALStructGalneLorFibuSchnittstelleBuchungen> pListe, IEnumerable<Detail> pDetails, Func<Detail, string> pSchluessel, Func<IGrouping<string, Detail>, string> pText)
    {
        // Rows with the same date, debit and credit account, currency and extra key form one
        // booking. Example: two rows of 100 and 50 with the same date, accounts and currency and
        // an empty key give one booking of 150. GroupBy keeps the order in which each key first
        // appears.
        foreach (IGrouping<string, Detail> lGruppe in pDetails.GroupBy(d => d.AMABBDBelegdatum + "|" + d.AMALAFibuKontoSoll + "|" + d.AMALAFibuKontoHaben + "|" + d.AMABBDKWrgISOCode + "|" + pSchluessel(d)))
        {
            // The first row of the group supplies the date, accounts, currency, rate and sort
            // fields. A missing amount or foreign amount counts as zero in the sums.
            Detail lErste = lGruppe.First();
            pListe.Add(new AALStructGalneLorFibuSchnittstelleBuchungen
            {
                Datum = lErste.AMABBDBelegdatum,
                KontoSoll = lErste.AMALAFibuKontoSoll,
                KontoHaben = lErste.AMALAFibuKontoHaben,
                Buchungstext = pText(lGruppe),
                Waehrung = lErste.AMABBDKWrgISOCode,
                Betrag = lGruppe.Sum(s => s.AMABBDBetrag ?? 0),
                Kurs = lErste.AMABBDKurs,
                BetragFW = lGruppe.Sum(s => s.AMABBDBetragFW ?? 0),
                SortKonto = lErste.AMALAFibuKontoSoll,
                SortLohnartNr = lErste.AMALALohnartNr,
                SortMitarbeiterID = lErste.AMAMIMitarbeiterID
            });
        }
    }

    /// <summary>
    /// pLohnart is the first row's booking text. The two free text options append or prepend the
    /// free text, and Trim drops the space when the free text is empty. With no selection, or any
    /// other ID, the text is returned unchanged.
    /// </summary>
    private static string LohnartText(UCFibuSchnittstelleVerdichtungViewModel pVerd, string pLohnart)
    {
        switch (pVerd.BuchngstextLohndatenLohnartSelectedItem?.ID)
        {
            case (int)Detail.AMAMOEnumFibuBuchungstextTypLohndatenLohnart.LohnartFreierText: return (pLohnart + " " + pVerd.FreierTextLohndatenLohnart).Trim();
            case (int)Detail.AMAMOEnumFibuBuchungstextTypLohndatenLohnart.FreierTextLohnart: return (pVerd.FreierTextLohndatenLohnart + " " + pLohnart).Trim();
            default: return pLohnart;
        }
    }

    /// <summary>
    /// With no selection, or any ID not listed, the name comes first, then a dash, then the booking
    /// text.
    /// </summary>
    private static string MitarbeiterLohnartText(UCFibuSchnittstelleVerdichtungViewModel pVerd, string pName, string pLohnart)
    {
        switch (pVerd.BuchngstextLohndatenMitarbeiterLohnartSelectedItem?.ID)
        {
            case (int)Detail.AMAMOEnumFibuBuchungstextTypLohndatenMitarbeiterLohnart.LohnarNameVorname: return pLohnart + " - " + pName;
            case (int)Detail.AMAMOEnumFibuBuchungstextTypLohndatenMitarbeiterLohnart.Lohnart: return pLohnart;
            case (int)Detail.AMAMOEnumFibuBuchungstextTypLohndatenMitarbeiterLohnart.NameVorname: return pName;
            default: return pName + " - " + pLohnart;
        }
    }

    /// <summary>
    /// Every type other than the two advance types, in practice the wage payout, gets the wage
    /// text.
    /// </summary>
    private static string AuszahlungText(int pTyp, string pLohn, string pVorschuss, string pRueckzahlung)
    {
        if (pTyp == (int)Detail.AMAMOEnumBuchungsbelegDetailTyp.VorschussAuszahlung)
            return pVorschuss;
        if (pTyp == (int)Detail.AMAMOEnumBuchungsbelegDetailTyp.VorschussAusserordentlicheRueckzahlung)
            return pRueckzahlung;
        return pLohn;
    }
}

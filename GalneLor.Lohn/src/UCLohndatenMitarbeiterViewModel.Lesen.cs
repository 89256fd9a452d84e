using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// The reading, deleting and status members of the employee payroll screen that the other
    /// pieces call: the header and employee, the payslip and whether it may still be changed, the
    /// withholding-tax details, the foreign-currency rates and open advances, the deletion of the
    /// calculated data before a recalculation, and the payslip status changes (checked, multiple
    /// payment, payment release revoked).
    /// </summary>
    public partial class UCLohndatenMitarbeiterViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>
        /// Reads the run header and its period for the title fields.
        /// </summary>
        private void GetLohndatenKopf(AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            if (pLohndatenKopf == null)
                return;
            try
            {
                using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                LohndatenKopf = AMADBLOLohndatenKopf.SelectOne(lContext, pLohndatenKopf) ?? pLohndatenKopf;
                AbrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne(lContext, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = LohndatenKopf.AMAKJJahr, AMAAPPeriodeID = LohndatenKopf.AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
                AbrechungsPeriodeText = AbrechnungsPeriode?.Bezeichnung ?? string.Empty;
                LaufNr = LohndatenKopf.AMALKLaufNr.ToString();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Reads the employee with entries and exits; the entry/exit line is shown when the
        /// employment of this payslip starts or ends in the period.
        /// </summary>
        private void GetMitarbeiter(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            Mitarbeiter = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = pMitarbeiterID });
            MitarbeiterText = Mitarbeiter == null ? string.Empty
                : Mitarbeiter.AMAMIPersonalnummer.ToString() + " - " + Mitarbeiter.AMAMIName + " " + Mitarbeiter.AMAMIVorname;

            MitarbeiterEinAustrittText = string.Empty;
            VisibilityMitarbeiterEinAustrittText = Visibility.Collapsed;
            AMAMOLOAbrechnungsPeriode lPeriode = pLohndatenKopf == null ? null
                : AMADBLOAbrechnungsPeriode.SelectOne(pContextMandantLohn, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = pLohndatenKopf.AMAKJJahr, AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
            if (Mitarbeiter?.AMAMOListEinAustritt == null || lPeriode == null)
                return;
            foreach (AMAMOLOMitarbeiterEinAustritt lEinAustritt in Mitarbeiter.AMAMOListEinAustritt)
            {
                bool lEintrittInPeriode = lEinAustritt.AMAAEDatumEintritt >= lPeriode.AMAAPDatumVon && lEinAustritt.AMAAEDatumEintritt <= lPeriode.AMAAPDatumBis;
                bool lAustrittInPeriode = lEinAustritt.AMAAEDatumAustritt >= lPeriode.AMAAPDatumVon && lEinAustritt.AMAAEDatumAustritt <= lPeriode.AMAAPDatumBis;
                if (lEintrittInPeriode || lAustrittInPeriode)
                {
                    MitarbeiterEinAustrittText = AOResource.TXT_Eintritt + " " + lEinAustritt.AMAAEDatumEintritt?.ToString("d")
                        + (lEinAustritt.AMAAEDatumAustritt == null ? string.Empty : " / " + AOResource.TXT_LetzterAustritt + " " + lEinAustritt.AMAAEDatumAustritt?.ToString("d"));
                    VisibilityMitarbeiterEinAustrittText = Visibility.Visible;
                }
            }
        }

        private static ObservableCollection<AMAMOLOMitarbeiterKind> GetMitarbeiterKinder(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID)
        {
            return AMADBLOMitarbeiterKind.SelectAll(pContextMandantLohn, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = pMitarbeiterID }) ?? new ObservableCollection<AMAMOLOMitarbeiterKind>();
        }

        /// <summary>
        /// Reads the payslip of the current employee in the run.
        /// </summary>
        private void LohndatenMitarbeiterLesen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            LohndatenMitarbeiter = pLohndatenKopf == null ? null : AMADBLOLohndatenMitarbeiter.SelectOne(pContextMandantLohn, new AMAMOLOLohndatenMitarbeiter
            {
                AMAKJJahr = pLohndatenKopf.AMAKJJahr,
                AMAAPPeriodeID = pLohndatenKopf.AMAAPPeriodeID,
                AMALKLaufNr = pLohndatenKopf.AMALKLaufNr,
                AMAMIMitarbeiterID = AktuelleMitarbeiterID
            });
        }

        /// <summary>
        /// A payslip may be changed while it awaits control and its run is not booked (status 40).
        /// A checked payslip offers a multiple payment; one awaiting control offers "checked".
        /// </summary>
        private void LohndatenMutierbar(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            bool lLaufVerbucht = pLohndatenKopf?.AMALKVerarbeitungsStatus == (int)AMAMOLOLohndatenKopf.AMAMOEnumVerarbeitungsStatus.Verbucht;
            bool lNeu = pLohndatenMitarbeiter?.AMALMLohnabrechnungStatus == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.NeuVerarbeitet;
            bool lKontrolliert = pLohndatenMitarbeiter?.AMALMLohnabrechnungStatus == (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.Verarbeitet;

            bool lNichtMutierbar = pLohndatenMitarbeiter == null || lLaufVerbucht || !lNeu;
            NurAnzeigenOderNichtMutierbar = NurAnzeigen || lNichtMutierbar;
            IsVisibilityNichtMutierbarText = !NurAnzeigen && lNichtMutierbar;
            NichtMutierbarText = IsVisibilityNichtMutierbarText ? AOResource.TXT_Lohnabrechnung_Nicht_Mutierbar : string.Empty;
            IsVisibleLohnabrechnungKontrolliert = !NurAnzeigen && !lLaufVerbucht && lNeu;
            IsVisibleMehrfachzahlung = !NurAnzeigen && !lLaufVerbucht && lKontrolliert;
        }

        /// <summary>
        /// Reads the withholding-tax lines of the payslip and lists them with the tax bases for
        /// the QST detail tab.
        /// </summary>
        private void LohndatenQSTLesenDetail(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter,
            AMAMOLOMitarbeiter pMitarbeiter, ObservableCollection<AALStrukLohndatenZeile> pListMitarbeiterLA, ObservableCollection<AMAMOLOLohndatenBasen> pListMitarbeiterLohndatenBasen)
        {
            try
            {
                LohndatenQSTLesen(pContextMandantLohn, pLohndatenKopf);
                ListMitarbeiterLohndatenQSTDetail.Clear();
                if (pLohndatenMitarbeiter == null)
                    return;
                foreach (AALStrukLohndatenQST lQST in ListMitarbeiterLohndatenQST)
                {
                    ListMitarbeiterLohndatenQSTDetail.Add(new AALStrukLohndatenQSTDetail
                    {
                        Gruppe = lQST.LohndatenQST?.AMALAQSTKantonCD,
                        Bezeichnung = lQST.Bezeichnung,
                        Betrag = lQST.BetragTotal,
                        DisplayBetrag = lQST.BetragTotal?.ToString("#,##0.00"),
                        VisibilityImage = Visibility.Collapsed
                    });
                }
                foreach (AMAMOLOLohndatenBasen lBasis in QSTBasen(pListMitarbeiterLohndatenBasen))
                {
                    ListMitarbeiterLohndatenQSTDetail.Add(new AALStrukLohndatenQSTDetail
                    {
                        Gruppe = lBasis.AMALQSTKantonCD,
                        Bezeichnung = LohnartText(pContextMandantLohn, pLohndatenMitarbeiter.AMAKJJahr, lBasis.AMALALohnartNr) + " " + lBasis.AMALBQSTCode,
                        Betrag = lBasis.AMALBBetrag,
                        DisplayBetrag = lBasis.AMALBBetrag?.ToString("#,##0.00"),
                        VisibilityImage = Visibility.Collapsed
                    });
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Gives each withholding-tax deduction line (detail types 4 monthly and 5 annual model)
        /// the tax bases it is computed from, shown under the line.
        /// </summary>
        private void LohndatenLADetailQSTAbzugLesen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter,
            ObservableCollection<AALStrukLohndatenZeile> pListMitarbeiterLA, ObservableCollection<AMAMOLOLohndatenBasen> pListMitarbeiterLohndatenBasen)
        {
            if (pListMitarbeiterLA == null || pLohndatenMitarbeiter == null)
                return;
            try
            {
                foreach (AALStrukLohndatenZeile lZeile in pListMitarbeiterLA.Where(w => (w.DetailTyp == (int)AMAMOLohndatenLADetail.AMAMOEnumLohndatenLADetailTyp.QSTAbzugMonatsmodell || w.DetailTyp == (int)AMAMOLohndatenLADetail.AMAMOEnumLohndatenLADetailTyp.QSTAbzugJahresmodell) && w.LohndatenLA != null))
                {
                    lZeile.LohndatenLA.ListLADetailQSTAbzug = new ObservableCollection<AMAMOLohndatenLADetailQSTAbzug>(QSTBasen(pListMitarbeiterLohndatenBasen)
                        .Select(s => new AMAMOLohndatenLADetailQSTAbzug
                        {
                            DetailTyp = lZeile.DetailTyp,
                            Bezeichnung01 = LohnartText(pContextMandantLohn, pLohndatenMitarbeiter.AMAKJJahr, s.AMALALohnartNr),
                            Bezeichnung02 = s.AMALQSTKantonCD + " " + s.AMALBQSTCode,
                            Betrag = s.AMALBBetrag
                        }));
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        private static IEnumerable<AMAMOLOLohndatenBasen> QSTBasen(ObservableCollection<AMAMOLOLohndatenBasen> pListBasen)
        {
            return pListBasen == null ? Enumerable.Empty<AMAMOLOLohndatenBasen>()
                : pListBasen.Where(w => !string.IsNullOrEmpty(w.AMALQSTKantonCD)).OrderBy(o => o.AMALALohnartNr);
        }

        private static string LohnartText(AOMandantLohnContextCore pContextMandantLohn, int pJahr, int pLohnartNr)
        {
            AMAMOLOLohnart lLohnart = AMADBLOLohnart.SelectOne(pContextMandantLohn, new AMAMOLOLohnart { AMAKJJahr = pJahr, AMALALohnartNr = pLohnartNr });
            return lLohnart == null ? pLohnartNr.ToString() : pLohnartNr + " " + lLohnart.AMALABezeichnung;
        }

        /// <summary>
        /// The foreign currencies of the employee's payment routes, each with the rate its payouts
        /// of this payslip were converted at (or today's rate); the block is shown only when there
        /// is one.
        /// </summary>
        private void UmrechnungsKurseAusAuszahlungen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            ListFremdwaehrungsKurs = new ObservableCollection<AALStrukKursFW>();
            if (Mitarbeiter != null && pLohndatenMitarbeiter != null)
            {
                List<AMAMOLOLohndatenMitarbeiterAuszahlung> lAuszahlungen = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(
                    AMADBLOLohndatenMitarbeiterAuszahlung.SelectAll(pContextMandantLohn, pLohndatenMitarbeiter, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.NormaleAuszahlung));
                foreach (AALStrukKursFW lKurs in AMADBLOMitarbeiterAuszahlung.SelectAllWaehrung(pContextMandantLohn, new List<AMAMOLOMitarbeiter> { Mitarbeiter }).OrderBy(o => o.WrgISOCode))
                {
                    lKurs.Kurs = lAuszahlungen.Where(w => w.AMALMAWrgISOCode == lKurs.WrgISOCode && w.AMALMAKurs != null).Select(s => s.AMALMAKurs).FirstOrDefault()
                        ?? AOUTools.GetUmrechnungsKurs(pContextMandantLohn, lKurs.WrgISOCode);
                    ListFremdwaehrungsKurs.Add(lKurs);
                }
            }
            VisibilityFremdwaehrung = ListFremdwaehrungsKurs.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            SelectedFremdwaehrungsKurs = ListFremdwaehrungsKurs.FirstOrDefault();
            WaehrungISOCode = SelectedFremdwaehrungsKurs?.WrgISOCode ?? string.Empty;
        }

        /// <summary>
        /// Converts the payouts of this payslip in the selected currency again at the rate now
        /// entered. Only payouts still awaiting control are changed.
        /// </summary>
        private void AuszahlungenNeuBerechnenFW(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            if (pLohndatenMitarbeiter == null || SelectedFremdwaehrungsKurs == null)
                return;
            foreach (AMAMOLOLohndatenMitarbeiterAuszahlung lAuszahlung in AMADBLOLohndatenMitarbeiterAuszahlung.SelectAll(pContextMandantLohn, pLohndatenMitarbeiter, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsTyp.NormaleAuszahlung)
                .Where(w => w.AMALMAWrgISOCode == SelectedFremdwaehrungsKurs.WrgISOCode && w.AMALMAStatus == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.KontrolleAusstehend))
            {
                AALStrukBetragFW lBetrag = AOUTools.CalcFremdwaehrung(new AALStrukBetragFW { BerechnungsArt = 0, Betrag = lAuszahlung.AMALMAAuszahlungsBetrag, Kurs = SelectedFremdwaehrungsKurs.Kurs, BetragFW = 0 });
                lAuszahlung.AMALMAKurs = lBetrag.Kurs;
                lAuszahlung.AMALMAAuszahlungsBetragFW = lBetrag.BetragFW;
                AMADBLOLohndatenMitarbeiterAuszahlung.Update(pContextMandantLohn, lAuszahlung, false);
            }
        }

        /// <summary>
        /// The employee's open advances up to the payout date, as a total.
        /// </summary>
        private void OffenerVorschuss(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter)
        {
            decimal lSumme = 0;
            if (Mitarbeiter != null && pLohndatenMitarbeiter != null)
            {
                lSumme = AMADBLOMitarbeiterVorschuss.SelectAll(pContextMandantLohn, Mitarbeiter, pLohndatenMitarbeiter.AMALMAuszahlungsdatum ?? DateTime.MaxValue)
                    .Sum(s => s.AMAMVBetrag.GetValueOrDefault());
            }
            OffeneVorschuesse = lSumme == 0 ? string.Empty : AOResource.TXT_Offene_Vorschuesse + " " + AOResource.TXT_Fr + " " + lSumme.ToString("#,##0.00");
            VisibilityOffeneVorschuesse = lSumme == 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Deletes what the calculation writes for this payslip, so that a recalculation starts
        /// clean (AOLOLohndatenErstellen.LohndatenLoeschen).
        /// </summary>
        private void LohndatenLoeschen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf)
        {
            if (pLohndatenKopf != null)
                AOLOLohndatenErstellen.LohndatenLoeschen(pContextMandantLohn, LohndatenMitarbeiter);
        }

        /// <summary>
        /// Marks the payslip as checked (its payouts released), then reads it again.
        /// </summary>
        private void LohnabrechnungKontrolliert()
        {
            if (LohndatenMitarbeiter == null)
                return;
            AOLOTools.SetStatusLohnabrechungNEU(StartLohndatenKopf, new List<AMAMOLOLohndatenMitarbeiter> { LohndatenMitarbeiter },
                AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.KontrolleAusgabstet);
            NeuLesen();
        }

        /// <summary>
        /// Turns a checked payslip into a multiple payment: it is open for changes again and a
        /// further payout can be calculated in the same run.
        /// </summary>
        private void MehrfachzahlungErstellen()
        {
            if (LohndatenMitarbeiter == null)
                return;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
                LohndatenMitarbeiter.AMALMLohnabrechnungTyp = (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungTyp.Mehrfachzahlung;
                LohndatenMitarbeiter.AMALMLohnabrechnungStatus = (int)AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.NeuVerarbeitet;
                AMADBLOLohndatenMitarbeiter.Update(lContext, LohndatenMitarbeiter, false);
                lContext.SaveChanges();
            }
            NeuLesen();
        }

        /// <summary>
        /// Revokes the payment release of the payslip (the payout node's button): the payslip
        /// goes back to awaiting control, as "revoke the last payment release" does for a whole run.
        /// </summary>
        private void AuszahlungLoeschenExecute(AuszahlungLevel1 pRowData)
        {
            if (LohndatenMitarbeiter == null)
                return;
            try
            {
                AALGlobal.SetMouseCursorToWait();
                AOLOTools.SetStatusLohnabrechungNEU(StartLohndatenKopf, new List<AMAMOLOLohndatenMitarbeiter> { LohndatenMitarbeiter },
                    AMAMOLOLohndatenMitarbeiter.AMAMOEnumLohnabrechnungStatus.NeuVerarbeitet);
                NeuLesen();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }

        private void NeuLesen()
        {
            using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
            AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);
            LohndatenLesen(lContext, StartLohndatenKopf);
            LohndatenKopieren();
        }

        /// <summary>
        /// A line picked in the wage type selection is added to the lines (once) and selected.
        /// </summary>
        private void SetLohnadtenInInListe(AALStrukLohndatenZeile pZeile)
        {
            if (pZeile == null)
                return;
            if (!ListMitarbeiterLA.Contains(pZeile))
                ListMitarbeiterLA.Add(pZeile);
            SelectedMitarbeiterLA = pZeile;
        }

        private void SetCloseWindowFromWindowControl(bool pCloseWindowFromWindowControl)
        {
            MCloseWindowFromWindowControl = pCloseWindowFromWindowControl;
        }

        /// <summary>
        /// Shows the remark of the selected withholding-tax detail next to the clicked element.
        /// </summary>
        private void HelpClickQSTDetailExecute(RoutedEventArgs pParameter)
        {
            HelpIsOpen = false;
            if (pParameter?.OriginalSource == null || SelectedMitarbeiterLohndatenQSTDetail == null)
                return;
            HelpPlacementTarget = pParameter.OriginalSource as UIElement;
            HelpContent = new AALStrukHelp
            {
                Titel = SelectedMitarbeiterLohndatenQSTDetail.Bezeichnung,
                Text = SelectedMitarbeiterLohndatenQSTDetail.Bemerkung,
                TitelBild = AOUImgResources.ImgHilfe,
                VisibilityTitelBild = Visibility.Visible,
                VisibilityLink = Visibility.Collapsed
            };
            HelpIsOpen = true;
        }
    }
}

/*
 * Loads and prepares the payout lists behind a tabbed view, and reverts payouts that were already
 * booked. ZahlungsDatenNeuLesen opens one mandant-lohn database context and reloads only the
 * selected tab, and only when that tab's reload flag is set. For the tab of payouts without a
 * payment method, GetAuszahlungenOhneZahlweg may first hide the tab and switch the selection, then
 * reads the raw records. GetAuszahlungenNachbearbeiten turns those records into AALStrukAuszahlung
 * display rows. ErledigtAuszahlungenKnopfAktiv decides whether a row may be reverted, and
 * ErledigteAuszahlungenZurueckholen resets its status, writes a storno record for any linked
 * payment order and saves it. Errors are written to the log, not rethrown.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GalneLor.Lohn
{
    public partial class UCLohnAuszahlungViewModel : ObservableRecipient, IAOCleanup
    {
        #region alle Auszahlungen neu lesen

        /// <summary>
        /// Reloads the data of one tab (0 to 4) when that tab's reload flag is set, then clears the
        /// flag. A null index loads nothing, although the finally block still resets the cursor. An
        /// index outside 0 to 4 opens and checks the context but loads nothing.
        /// GetAuszahlungenOhneZahlweg logs its own exceptions and returns normally, so tab 0's flag
        /// is cleared even when its load failed.
        /// </summary>
        public void ZahlungsDatenNeuLesen(int? pSelectedTabIndex)
        {
            try
            {
                if (pSelectedTabIndex is not null)
                {
                    // The wait cursor is set only when there is a tab to load; the finally block
                    // below resets it on every path, including exceptions.
                    AALGlobal.SetMouseCursorToWait();

                    // A single context is shared by every load in this call and is disposed when
                    // the using block ends, so the Get methods must not keep it.
                    using (AOMandantLohnContextCore _contextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_contextMandantLohn);

                        if (pSelectedTabIndex == 0)
                        {
                            if (MAuszahlungenOhneZahlwegDatenNeuLesen)
                            {
                                // Passing true lets GetAuszahlungenOhneZahlweg hide this tab when
                                // it is empty. In that case it may move SelectedIndex to 1 without
                                // filling the list.
                                GetAuszahlungenOhneZahlweg(_contextMandantLohn, true);
                                MAuszahlungenOhneZahlwegDatenNeuLesen = false;
                            }
                        }
                        else if (pSelectedTabIndex == 1)
                        {
                            if (MAuszahlungenPendentDatenNeuLesen)
                            {
                                GetAuszahlungenPendent(_contextMandantLohn);
                                MAuszahlungenPendentDatenNeuLesen = false;
                            }
                        }
                        else if (pSelectedTabIndex == 2)
                        {
                            if (MAuszahlungenZahlungsauftragDatenNeuLesen)
                            {
                                GetAuszahlungenZahlungsauftrag(_contextMandantLohn);
                                MAuszahlungenZahlungsauftragDatenNeuLesen = false;
                            }
                        }
                        else if (pSelectedTabIndex == 3)
                        {
                            if (MAuszahlungenPendentBarDatenNeuLesen)
                            {
                                GetAuszahlungenPendentBar(_contextMandantLohn);
                                MAuszahlungenPendentBarDatenNeuLesen = false;
                            }
                        }
                        else if (pSelectedTabIndex == 4)
                        {
                            if (MErledigteDatenNeuLesen)
                            {
                                // All four lists of tab 4 share one flag, so they are always
                                // reloaded together and in this order.
                                GetErledigteZahlungsauftraege(_contextMandantLohn);
                                GetErledigteAuszahlungenOhneZahlungsauftrag(_contextMandantLohn, true);
                                GetErledigteAuszahlungenOhneZahlweg(_contextMandantLohn, true);
                                GetErledigteAuszahlungenBar(_contextMandantLohn, true);
                                MErledigteDatenNeuLesen = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //log the exception in the logfile
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                // Runs on every path, including a null index and a logged exception.
                AALGlobal.SetMouseCursorToNull();
            }
        }


        /// <summary>
        /// Change handler that takes nothing from the change itself and reloads through
        /// AlleZahlungsDatenNeuLesen.
        /// </summary>
        private void OnChangedLOAuszahlungNeuLesen()
        {
            AlleZahlungsDatenNeuLesen();
        }


        /// <summary>
        /// Change handler that only calls ShowReiterPendenteBarzahlungen, which decides how the
        /// pending cash payments tab is shown.
        /// </summary>
        private void OnChangedLOFinanzinstitutKonto()
        {
            ShowReiterPendenteBarzahlungen();
        }
        #endregion alle Auszahlungen neu lesen


        /// <summary>
        /// Returns true in two cases only. The first is a Lohnabrechnung row whose linked payroll
        /// payout has status Verbucht. The second is a Vorschuss row whose advance is not
        /// Endverbucht and whose payout status is Verbucht. A null row, a missing linked record,
        /// any other origin or any other status gives false. ErledigteAuszahlungenZurueckholen does
        /// not check these conditions itself.
        /// </summary>
        public bool ErledigtAuszahlungenKnopfAktiv(AALStrukAuszahlung pAktuelleAuszahlung)
        {
            if (pAktuelleAuszahlung is not null)
            {
                //nur Lohndaten Auszahlungen
                if (pAktuelleAuszahlung.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Lohnabrechnung)
                {
                    // Rows built by GetAuszahlungenNachbearbeiten always set this link, so false
                    // here only arises for rows built elsewhere.
                    if (pAktuelleAuszahlung.LohndatenMitarbeiterAuszahlung is not null)
                    {
                        //Status endverbucht?
                        if (pAktuelleAuszahlung.LohndatenMitarbeiterAuszahlung.AMALMAStatus == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Verbucht)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (pAktuelleAuszahlung.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Vorschuss)
                {
                    // An advance that is Endverbucht as a whole is rejected even when its payout
                    // status is Verbucht.
                    if (pAktuelleAuszahlung.MitarbeiterVorschuss is not null)
                    {
                        //wenn Status Vorschuss = Endverbucht dann ignorieren
                        if (pAktuelleAuszahlung.MitarbeiterVorschuss.AMAMVVorschussStatus != (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Endverbucht)
                        {
                            //Status endverbucht?
                            if (pAktuelleAuszahlung.MitarbeiterVorschuss.AMAMVAuszahlungsStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.Verbucht)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Reverts a booked payout. The status goes from Verbucht back to Ausbezahlt. If a payment
        /// order is linked, a storno record copying the order ID, the IDs, the date, the amounts,
        /// the rate and the currency is inserted, and the link is then cleared. The record is then
        /// saved with Update. A null context or row does nothing and logs nothing. Exceptions are
        /// logged, so a failure after the storno insert can leave that insert in place without the
        /// update.
        /// </summary>
        private void ErledigteAuszahlungenZurueckholen(AOMandantLohnContextCore pContextMandantLohn, AALStrukAuszahlung pAktuelleAuszahlung)
        {
            try
            {
                if (pContextMandantLohn is not null && pAktuelleAuszahlung is not null)
                {
                    if (pAktuelleAuszahlung.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Lohnabrechnung)
                    {
                        if (pAktuelleAuszahlung.LohndatenMitarbeiterAuszahlung is not null)
                        {
                            if (pAktuelleAuszahlung.LohndatenMitarbeiterAuszahlung.AMALMAStatus == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Verbucht)
                            {
                                // Only Verbucht is moved back. Any other status is kept, but the
                                // storno and Update steps below still run.
                                pAktuelleAuszahlung.LohndatenMitarbeiterAuszahlung.AMALMAStatus = (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausbezahlt;
                            }

                            // The storno record must be built before the ID is cleared at the end
                            // of this block, because it copies that ID.
                            if (pAktuelleAuszahlung.LohndatenMitarbeiterAuszahlung.AMAZAZahlungsAuftragID is not null)
                            {
                                AMAMOLOZahlungsAuftragStorno _AMAMOLOZahlungsAuftragStorno = new AMAMOLOZahlungsAuftragStorno();
                                _AMAMOLOZahlungsAuftragStorno.AMAZAZahlungsAuftragID = pAktuelleAuszahlung.LohndatenMitarbeiterAuszahlung.AMAZAZahlungsAuftragID;
                                // The employee ID is taken from the linked LohndatenMitarbeiter
                                // object, not from the payout record.
                                _AMAMOLOZahlungsAuftragStorno.AMAMIMitarbeiterID = pAktuelleAuszahlung.LohndatenMitarbeiter.AMAMIMitarbeiterID;
                                _AMAMOLOZahlungsAuftragStorno.AMAMAAuszahlungsID = pAktuelleAuszahlung.LohndatenMitarbeiterAuszahlung.AMAMAAuszahlungsID;
                                _AMAMOLOZahlungsAuftragStorno.AMAFIKID = pAktuelleAuszahlung.LohndatenMitarbeiterAuszahlung.AMAFIKID;
                                _AMAMOLOZahlungsAuftragStorno.AMASAAuszahlungsDatum = pAktuelleAuszahlung.LohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum;
                                _AMAMOLOZahlungsAuftragStorno.AMASABetrag = pAktuelleAuszahlung.LohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetrag;
                                _AMAMOLOZahlungsAuftragStorno.AMASAAKurs = pAktuelleAuszahlung.LohndatenMitarbeiterAuszahlung.AMALMAKurs;
                                _AMAMOLOZahlungsAuftragStorno.AMASABetragFW = pAktuelleAuszahlung.LohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetragFW;
                                _AMAMOLOZahlungsAuftragStorno.AMASAWrgISOCode = pAktuelleAuszahlung.LohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode;
                                // The storno row is written through the same context as the update
                                // that follows.
                                AMADBLOAuszahlungStorno.Insert(pContextMandantLohn, _AMAMOLOZahlungsAuftragStorno);

                                // The link is cleared only in memory here. The Update call below
                                // writes it to the database.
                                pAktuelleAuszahlung.LohndatenMitarbeiterAuszahlung.AMAZAZahlungsAuftragID = null;
                            }

                            // Runs whether or not the status or the order link changed.
                            AMADBLOLohndatenMitarbeiterAuszahlung.Update(pContextMandantLohn, pAktuelleAuszahlung.LohndatenMitarbeiterAuszahlung, false);
                        }
                    }
                    else if (pAktuelleAuszahlung.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Vorschuss)
                    {
                        if (pAktuelleAuszahlung.MitarbeiterVorschuss is not null)
                        {
                            if (pAktuelleAuszahlung.MitarbeiterVorschuss.AMAMVAuszahlungsStatus == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.Verbucht)
                            {
                                // Same rule as for payroll payouts: only Verbucht returns to
                                // Ausbezahlt.
                                pAktuelleAuszahlung.MitarbeiterVorschuss.AMAMVAuszahlungsStatus = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussAuszahlungsStatus.Ausbezahlt;
                            }

                            //auf pendent setzen
                            if (pAktuelleAuszahlung.MitarbeiterVorschuss.AMAMVVorschussStatus != (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Endverbucht)
                            {
                                // Any advance that is not Endverbucht becomes Offen again,
                                // whatever its previous status. An Endverbucht advance keeps its
                                // status.
                                pAktuelleAuszahlung.MitarbeiterVorschuss.AMAMVVorschussStatus = (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussStatus.Offen;
                            }

                            if (pAktuelleAuszahlung.MitarbeiterVorschuss.AMAZAZahlungsAuftragID is not null)
                            {
                                AMAMOLOZahlungsAuftragStorno _AMAMOLOZahlungsAuftragStorno = new AMAMOLOZahlungsAuftragStorno();
                                _AMAMOLOZahlungsAuftragStorno.AMAZAZahlungsAuftragID = pAktuelleAuszahlung.MitarbeiterVorschuss.AMAZAZahlungsAuftragID;
                                _AMAMOLOZahlungsAuftragStorno.AMAMIMitarbeiterID = pAktuelleAuszahlung.MitarbeiterVorschuss.AMAMIMitarbeiterID;
                                _AMAMOLOZahlungsAuftragStorno.AMAMAAuszahlungsID = pAktuelleAuszahlung.MitarbeiterVorschuss.AMAMAAuszahlungsID;
                                _AMAMOLOZahlungsAuftragStorno.AMAFIKID = pAktuelleAuszahlung.MitarbeiterVorschuss.AMAFIKID;
                                // For advances, the storno date comes from
                                // AMAMVAusRueckZahlungdatum and the currency from
                                // AMAMVKWrgISOCode.
                                _AMAMOLOZahlungsAuftragStorno.AMASAAuszahlungsDatum = pAktuelleAuszahlung.MitarbeiterVorschuss.AMAMVAusRueckZahlungdatum;
                                _AMAMOLOZahlungsAuftragStorno.AMASABetrag = pAktuelleAuszahlung.MitarbeiterVorschuss.AMAMVBetrag;
                                _AMAMOLOZahlungsAuftragStorno.AMASAAKurs = pAktuelleAuszahlung.MitarbeiterVorschuss.AMAMVKurs;
                                _AMAMOLOZahlungsAuftragStorno.AMASABetragFW = pAktuelleAuszahlung.MitarbeiterVorschuss.AMAMVBetragFW;
                                _AMAMOLOZahlungsAuftragStorno.AMASAWrgISOCode = pAktuelleAuszahlung.MitarbeiterVorschuss.AMAMVKWrgISOCode;
                                AMADBLOAuszahlungStorno.Insert(pContextMandantLohn, _AMAMOLOZahlungsAuftragStorno);

                                // Cleared after the insert for the same reason as on the payroll
                                // path.
                                pAktuelleAuszahlung.MitarbeiterVorschuss.AMAZAZahlungsAuftragID = null;
                            }

                            // Saves the advance with both status changes and the cleared order
                            // link in one update.
                            AMADBLOMitarbeiterVorschuss.Update(pContextMandantLohn, pAktuelleAuszahlung.MitarbeiterVorschuss, false);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                //log the exception in the logfile
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }


        #region Auszahlungen mit unbestimmten Zahlweg neu lesen

        
        /// <summary>
        /// Fills ListAuszahlungOhneZahlweg. With pInklTestReiterAnzeigen true it first counts
        /// matching records. A count above 0 shows the tab. A count of 0 collapses the tab, leaves
        /// the list as it was and, if tab 0 is selected, switches to tab 1. With false the count is
        /// skipped and the list is always rebuilt.
        /// </summary>
        private void GetAuszahlungenOhneZahlweg(AOMandantLohnContextCore pContextMandantLohn, bool pInklTestReiterAnzeigen)
        {
            bool _showWindow = true;

            try
            {
                if (pInklTestReiterAnzeigen)
                {
                    if (AMADBLOLohndatenMitarbeiterAuszahlung.CountAllAuszahlungenOhneZahlweg(pContextMandantLohn) > 0)
                    {
                        // The top margin of 30 goes to whichever tab is first visible: this tab
                        // when it is shown, the pending tab otherwise.
                        VisibilityUnbestimmteZahlwege = Visibility.Visible;
                        ReiterMarginAuszahlungenOhneZahlweg = new Thickness(0, 30, 0, 0);
                        ReiterMarginAuszahlungenPendent = new Thickness(0, 0, 0, 0);
                    }
                    else
                    {
                        VisibilityUnbestimmteZahlwege = Visibility.Collapsed;
                        ReiterMarginAuszahlungenOhneZahlweg = new Thickness(0, 0, 0, 0);
                        ReiterMarginAuszahlungenPendent = new Thickness(0, 30, 0, 0);
                        // With no matching records the list is not rebuilt, so it keeps its
                        // earlier rows even when another tab is selected.
                        _showWindow = false;

                        if (SelectedIndex == 0)
                        {
                            // Returning here skips the rebuild. Any reload of tab 1 after the
                            // switch has to come from the SelectedIndex change.
                            SelectedIndex = 1;
                            return;
                        }
                    }
                }

                if (_showWindow)
                {
                    // The current row and the multi-selection are cleared before the list is
                    // replaced, so neither keeps pointing at rows of the old list.
                    AktuelleAuszahlungOhneZahlweg = null;
                    ListAuszahlungOhneZahlwegMultiSelected.Clear();

                    //Neue Liste erstellen
                    ListAuszahlungOhneZahlweg = new ObservableCollection<AALStrukAuszahlung>();

                    // Reads records in status Ausbezahlt that have no payment method. The result
                    // is copied into a new List before it is used.
                    List<AMAMOLOLohndatenMitarbeiterAuszahlung> _ListLohndatenMitarbeiterAuszahlung
                        = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenOhneZahlweg(pContextMandantLohn, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausbezahlt));

                    if (_ListLohndatenMitarbeiterAuszahlung is not null && _ListLohndatenMitarbeiterAuszahlung.Count > 0)
                    {
                        // AuszahlungsArt Keine builds grid rows without the detail block, and
                        // keeps foreign-currency fields only for currencies other than CHF.
                        List<AALStrukAuszahlung> _ListXMLAuszahlungen = GetAuszahlungenNachbearbeiten(pContextMandantLohn, _ListLohndatenMitarbeiterAuszahlung, AALStrukAuszahlung.AALEnumAuszahlungsArt.Keine);

                        if (_ListXMLAuszahlungen is not null && _ListXMLAuszahlungen.Count > 0)
                        {
                            //nach AuszahlungsDatum,  Name sortieren
                            _ListXMLAuszahlungen = new List<AALStrukAuszahlung>(_ListXMLAuszahlungen.OrderBy(o => o.AuszahlungsDatum).ThenBy(o => o.MitarbeiterName));

                            // The default order is by date, then by name. A mandant setting of
                            // PersonalNr re-sorts by date, then by personnel number. Null, 0 or
                            // any other value keeps the default. For example, two rows on the same
                            // date for personnel numbers 20 and 7 come out 7, 20 under PersonalNr.
                            if (AALGlobal.GLMandantLohn is not null)
                            {
                                if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung is not null)
                                {
                                    if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == 0)
                                    {
                                        //nach AuszahlungsDatum, Name sortieren, machen wir bereits (dflt)
                                    }
                                    else if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
                                    {
                                        //nach AuszahlungsDatum, Personalnummer sortieren
                                        _ListXMLAuszahlungen = new List<AALStrukAuszahlung>(_ListXMLAuszahlungen.OrderBy(o => o.AuszahlungsDatum).ThenBy(o => o.Personalnummer));
                                    }
                                }
                            }
                        }

                        // Rows are added one by one to the collection created above; this method
                        // never sets the collection property a second time.
                        if (_ListXMLAuszahlungen is not null && _ListXMLAuszahlungen.Count > 0)
                        {
                            foreach (var item in _ListXMLAuszahlungen)
                            {
                                ListAuszahlungOhneZahlweg.Add(item);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //log the exception in the logfile
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }


        /// <summary>
        /// Turns payroll payout records into display rows, one per record and in input order. A
        /// null context or a null or empty list gives an empty list. If an exception occurs, it is
        /// logged and the rows built up to that point are returned. With any art other than Keine,
        /// the AuszahlungsDetail fields are filled as well.
        /// </summary>
        private List<AALStrukAuszahlung> GetAuszahlungenNachbearbeiten(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOLohndatenMitarbeiterAuszahlung> pListLohndatenMitarbeiterAuszahlung, AALStrukAuszahlung.AALEnumAuszahlungsArt pAuszahlungsArt)
        {
            List<AALStrukAuszahlung> _ListXMLAuszahlung = new List<AALStrukAuszahlung>();

            try
            {
                if (pContextMandantLohn is not null && pListLohndatenMitarbeiterAuszahlung is not null && pListLohndatenMitarbeiterAuszahlung.Count > 0)
                {
                    //alle Mitarbeiter holen
                    List<AMAMOLOMitarbeiter> _ListMitarbeiter = new List<AMAMOLOMitarbeiter>(AMADBLOMitarbeiter.SelectAllForXML(pContextMandantLohn));

                    // All employees are read once before the loop, so most lookups run in memory
                    // instead of querying once per record.
                    foreach (AMAMOLOLohndatenMitarbeiterAuszahlung _itemLohndatenMitarbeiterAuszahlung in pListLohndatenMitarbeiterAuszahlung)
                    {
                        string _text = string.Empty;

                        AALStrukAuszahlung _Auszahlung = new();

                        // Each new row starts unselected.
                        _Auszahlung.Selektion = false;

                        _Auszahlung.Herkunft = (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Lohnabrechnung;

                        //Alles ohne ZA ist bei der Periode im Lohnlauf
                        _text = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(_itemLohndatenMitarbeiterAuszahlung.AMAAPPeriodeID);
                        // For example, a period label "P" and run number 3 give "P - " +
                        // TXT_Lohnlauf_Nr + " 3".
                        _Auszahlung.Quelle = _text + " - " + AOResource.TXT_Lohnlauf_Nr + " " + _itemLohndatenMitarbeiterAuszahlung.AMALKLaufNr.ToString();

                        AMAMOLOMitarbeiter _MitarbeiterForKontrolle = null;
                        if (_ListMitarbeiter is not null)
                        {
                            // Search the employees read before the loop.
                            _MitarbeiterForKontrolle = _ListMitarbeiter.Find(f => f.AMAMIMitarbeiterID == _itemLohndatenMitarbeiterAuszahlung.AMAMIMitarbeiterID);
                        }

                        if (_MitarbeiterForKontrolle is null)
                        {
                            // Fallback query for an employee that is not in the preloaded list.
                            _MitarbeiterForKontrolle = AMADBLOMitarbeiter.SelectOneEinfach(pContextMandantLohn, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = _itemLohndatenMitarbeiterAuszahlung.AMAMIMitarbeiterID });
                        }

                        if (_MitarbeiterForKontrolle is not null)
                        {
                            _Auszahlung.Personalnummer = _MitarbeiterForKontrolle.AMAMIPersonalnummer;
                            // The name is built as surname, a space, then first name. If no
                            // employee is found, Personalnummer and MitarbeiterName stay unset and
                            // the row is still added.
                            _Auszahlung.MitarbeiterName = _MitarbeiterForKontrolle.AMAMIName + " " + _MitarbeiterForKontrolle.AMAMIVorname;
                        }

                        _Auszahlung.Betrag = _itemLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetrag;

                        // With Keine, a null currency or CHF leaves WrgISOCode, Kurs and BetragFW
                        // unset. With any other art, all three are copied as they are, even for
                        // CHF.
                        if (pAuszahlungsArt == AALStrukAuszahlung.AALEnumAuszahlungsArt.Keine)
                        {
                            if (_itemLohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode is not null)
                            {
                                if (_itemLohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode != "CHF")
                                {
                                    _Auszahlung.WrgISOCode = _itemLohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode;
                                    _Auszahlung.Kurs = _itemLohndatenMitarbeiterAuszahlung.AMALMAKurs;
                                    _Auszahlung.BetragFW = _itemLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetragFW;
                                }
                            }
                        }
                        else
                        {
                            _Auszahlung.WrgISOCode = _itemLohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode;
                            _Auszahlung.Kurs = _itemLohndatenMitarbeiterAuszahlung.AMALMAKurs;
                            _Auszahlung.BetragFW = _itemLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetragFW;
                        }

                        // Set on every row, including CHF rows whose WrgISOCode is left empty
                        // above.
                        _Auszahlung.WrgISOCodeSort = _itemLohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode;
                        _Auszahlung.AuszahlungsDatum = _itemLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsDatum;

                        if (_itemLohndatenMitarbeiterAuszahlung.ZahlungsAuftrag is not null)
                        {
                            _Auszahlung.ZahlungsAuftrag = _itemLohndatenMitarbeiterAuszahlung.ZahlungsAuftrag.AMAZABezeichnung;
                        }

                        // Statuses other than the three checked below leave Status as an empty
                        // string.
                        _Auszahlung.Status = string.Empty;
                        if (_itemLohndatenMitarbeiterAuszahlung.AMALMAStatus == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.InZahlungsAuftrag)
                        {
                            _Auszahlung.Status = AOResource.TXT_Auszahlung_Status_InZahlauftrag;
                        }
                        else if (_itemLohndatenMitarbeiterAuszahlung.AMALMAStatus == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausbezahlt)
                        {
                            // A paid payout with neither a payout ID nor a FIKID is shown as
                            // ignored rather than paid out.
                            if (_itemLohndatenMitarbeiterAuszahlung.AMAMAAuszahlungsID == null && _itemLohndatenMitarbeiterAuszahlung.AMAFIKID is null)
                            {
                                _Auszahlung.Status = AOResource.TXT_Auszahlung_Status_Ignoriert_01;
                            }
                            else
                            {
                                _Auszahlung.Status = AOResource.TXT_Auszahlung_Status_Ausbezahlt;
                            }
                        }
                        else if (_itemLohndatenMitarbeiterAuszahlung.AMALMAStatus == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Endverbucht)
                        {
                            // The enum value Endverbucht is shown with the text
                            // TXT_Auszahlung_Status_Verbucht.
                            _Auszahlung.Status = AOResource.TXT_Auszahlung_Status_Verbucht;
                        }


                        // These links let ErledigtAuszahlungenKnopfAktiv and
                        // ErledigteAuszahlungenZurueckholen reach the source records. A null
                        // MitarbeiterVorschuss matches the Lohnabrechnung origin set above.
                        _Auszahlung.LohndatenMitarbeiter = _itemLohndatenMitarbeiterAuszahlung.LohndatenMitarbeiter;
                        _Auszahlung.MitarbeiterVorschuss = null;
                        _Auszahlung.LohndatenMitarbeiterAuszahlung = _itemLohndatenMitarbeiterAuszahlung;

                        // The detail block is filled only for a concrete payment art.
                        if (pAuszahlungsArt != AALStrukAuszahlung.AALEnumAuszahlungsArt.Keine)
                        {
                            //Auszahlungsdetails
                            if (_MitarbeiterForKontrolle is not null)
                            {
                                // MitarbeiterAdresse must be set before the beneficiary block
                                // further down, which can copy it. With no employee found, it
                                // keeps its prior value.
                                _Auszahlung.AuszahlungsDetail.MitarbeiterAdresse = AOLOTools.GetKompletteAdresseMitarbeiter(_MitarbeiterForKontrolle);
                            }

                            if (_itemLohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode is not null && _itemLohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode != "CHF")
                            {
                                // For example, EUR with a foreign amount of 1000 and a rate of
                                // 0.95 gives "EUR 1000" and "(=CHF " + TXT_zum_Kurs + " 0.95)".
                                // Numbers are formatted with the current culture.
                                _Auszahlung.AuszahlungsDetail.Waehrung_BetragFW = _itemLohndatenMitarbeiterAuszahlung.AMALMAWrgISOCode + " " + _itemLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetragFW.ToString();
                                _Auszahlung.AuszahlungsDetail.Betrag_Kurs = "(=CHF " + AOResource.TXT_zum_Kurs + " " + _itemLohndatenMitarbeiterAuszahlung.AMALMAKurs.ToString() + ")";
                            }
                            else
                            {
                                // CHF and a null currency both show the CHF amount and an empty
                                // rate line.
                                _Auszahlung.AuszahlungsDetail.Waehrung_BetragFW = "CHF " + _itemLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetrag.ToString();
                                _Auszahlung.AuszahlungsDetail.Betrag_Kurs = string.Empty;
                            }

                            // These defaults depend on the art. For McMond and Bar, the
                            // beneficiary values set here are replaced below whenever a
                            // MitarbeiterAuszahlung is linked.
                            if (pAuszahlungsArt == AALStrukAuszahlung.AALEnumAuszahlungsArt.ISO20022)
                            {
                                _Auszahlung.AuszahlungsDetail.AuszahlungsArt = AOResource.TXT_Auszahlungsart_ISO20022;
                            }
                            else if (pAuszahlungsArt == AALStrukAuszahlung.AALEnumAuszahlungsArt.Anderweitig)
                            {
                                _Auszahlung.AuszahlungsDetail.AuszahlungsArt = AOResource.TXT_Auszahlungsart_anderweitig;
                                _Auszahlung.AuszahlungsDetail.BelastungsKonto = AOResource.TXT_Unbekannt;
                            }
                            else if (pAuszahlungsArt == AALStrukAuszahlung.AALEnumAuszahlungsArt.McMond)
                            {
                                _Auszahlung.AuszahlungsDetail.AuszahlungsArt = AOResource.TXT_Unbekannt;
                                _Auszahlung.AuszahlungsDetail.BeguenstigterAdresse = AOResource.TXT_Unbekannt;
                                _Auszahlung.AuszahlungsDetail.BeguenstigterKonto = AOResource.TXT_Unbekannt;
                                _Auszahlung.AuszahlungsDetail.BelastungsKonto = AOResource.TXT_Unbekannt;
                            }
                            else if (pAuszahlungsArt == AALStrukAuszahlung.AALEnumAuszahlungsArt.Bar)
                            {
                                _Auszahlung.AuszahlungsDetail.AuszahlungsArt = AOResource.TXT_Barauszahlung;
                                _Auszahlung.AuszahlungsDetail.BeguenstigterAdresse = AOLOTools.GetKompletteAdresseMitarbeiter(_MitarbeiterForKontrolle);
                                _Auszahlung.AuszahlungsDetail.BeguenstigterKonto = AOResource.TXT_Barauszahlung;
                                _Auszahlung.AuszahlungsDetail.BelastungsKonto = AOResource.TXT_Unbekannt;
                            }

                            // Values from the linked payment setup replace the art defaults: the
                            // beneficiary address always, and the account only for the three
                            // payout types checked. Other types keep the account set above.
                            if (_itemLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung is not null)
                            {
                                string _beguenstigterKonto = string.Empty;

                                //Begünstigter Adresse
                                if (_itemLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung.AMAMAAdresseVonMitarbeiter)
                                {
                                    // Copies the employee address filled just above, so it depends
                                    // on that earlier step.
                                    _Auszahlung.AuszahlungsDetail.BeguenstigterAdresse = _Auszahlung.AuszahlungsDetail.MitarbeiterAdresse;
                                }
                                else
                                {
                                    _Auszahlung.AuszahlungsDetail.BeguenstigterAdresse = AOUTools.GetKompletteAdresseMitarbeiterAuszahlungBeguenstigter(_itemLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung);
                                }

                                //Begünstigter  Konto
                                if (_itemLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBAN_In_CH || _itemLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.IBAN_In_fremde_Waehrung)
                                {
                                    if (_itemLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung.AMAMABankName is not null)
                                    {
                                        _beguenstigterKonto = _itemLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung.AMAMABankName;
                                    }

                                    // For example, bank "B" and IBAN "X" give "B", a line break,
                                    // then TXT_IBAN + ": X". With no bank name the text starts
                                    // with the line break.
                                    _beguenstigterKonto = _beguenstigterKonto + System.Environment.NewLine + AOResource.TXT_IBAN + ": " + _itemLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung.AMAMAIBAN;
                                    _Auszahlung.AuszahlungsDetail.BeguenstigterKonto = _beguenstigterKonto;
                                }
                                else if (_itemLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.Konto_mit_SWIFT_IBAN_USA)
                                {
                                    // Gives account number, bank name and bank place joined by ",
                                    // ", followed by " (BIC: " + SWIFT address + ")".
                                    _Auszahlung.AuszahlungsDetail.BeguenstigterKonto = _itemLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung.AMAMAKontoNr + ", " + _itemLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung.AMAMABankName + ", " + _itemLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung.AMAMABankLandPlzOrt + " (BIC: " + _itemLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung.AMAMASWIFTAdresse + ")";
                                }
                                else if (_itemLohndatenMitarbeiterAuszahlung.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.Bar)
                                {
                                    // A payout type of Bar shows the cash text as the beneficiary
                                    // account.
                                    _Auszahlung.AuszahlungsDetail.BeguenstigterKonto = AOResource.TXT_Barauszahlung;
                                }
                            }

                            //Buchungsbeleg mit Datum   
                            string _BBNummer = "---";
                            // "---" is kept when there is no voucher ID or when the voucher is not
                            // found.
                            if (_itemLohndatenMitarbeiterAuszahlung.AMABBBelegID is not null)
                            {
                                AMAMOLOBuchungsbeleg _BuchungsbelegForKontrolle = AMADBLOBuchungsbeleg.SelectOne(pContextMandantLohn, new AMAMOLOBuchungsbeleg { AMABBBelegID = (int)_itemLohndatenMitarbeiterAuszahlung.AMABBBelegID });
                                if (_BuchungsbelegForKontrolle is not null)
                                {
                                    if (!string.IsNullOrEmpty(_BuchungsbelegForKontrolle.AMABBBelegNummer))
                                    {
                                        // Shows the quoted voucher number, TXT_vom, then the date
                                        // as dd.MM.yyyy. A null voucher date is formatted as the
                                        // DateTime default value.
                                        _BBNummer = "\"" + _BuchungsbelegForKontrolle.AMABBBelegNummer + "\"" + " " + AOResource.TXT_vom + " " + _BuchungsbelegForKontrolle.AMABBBelegdatum.GetValueOrDefault().ToString("dd.MM.yyyy");
                                    }
                                    else
                                    {
                                        // With no voucher number, only the formatted date is
                                        // shown.
                                        _BBNummer = _BuchungsbelegForKontrolle.AMABBBelegdatum.GetValueOrDefault().ToString("dd.MM.yyyy");
                                    }
                                }
                            }
                            _Auszahlung.AuszahlungsDetail.Buchungsbeleg = _BBNummer;
                        }

                        // Every record gives exactly one row, even when no employee was found for
                        // it.
                        _ListXMLAuszahlung.Add(_Auszahlung);
                    }
                }
            }
            catch (Exception ex)
            {
                //log the exception in the logfile
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            // Returns a list that is never null; it can be empty or hold only the rows built
            // before an exception.
            return _ListXMLAuszahlung;
        }

        #endregion Auszahlungen mit unbestimmten Zahlweg neu lesen
    }
}

/*
 * Builds the display rows for payouts already marked as paid out in the payroll payment view. For
 * one payment order, it collects wage payouts and advances and turns them into AALStrukAuszahlung
 * rows through the shared post-processing helpers. It then sets the storno button and the debit
 * account on each row, sorts them, and appends the storno bookings of that order. Two further
 * methods fill the bound collections for paid-out entries without a payment order and without a
 * payment method, and they show or hide their tabs. Every method logs an exception and swallows
 * it, and the sort order depends on the client-wide AALGlobal.GLMandantLohn setting.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;

namespace GalneLor.Lohn;

public partial class UCLohnAuszahlungViewModel : ObservableRecipient, IAOCleanup
{
    #region ***********  BINDING  ***********

    //**********   Erledigte Zahlungen / Ohne Zahlungsauftrag   **********
    #region "Erledigte Zahlungen / Ohne Zahlungsauftrag"

    #endregion

    //**********   Erledigte Zahlungen / Ohne Zahlweg   **********
    #region "Erledigte Zahlungen / Ohne Zahlweg"

    #endregion

    #endregion


    #region  ***********  METHODEN  ***********

    /// <summary>
    /// FUNKTION:   Erledigte Zahlungsaufträge Selektieren
    /// 
    ///       Quelle:       Herkunft Zahlungsauftrag
    /// </summary>
    /// <param name="pContextMandantLohn"></param>
    /// <param name="pZahlungsAuftrag"></param>
    /// <returns>Liste mit Auszahlungsstrukturen</returns>
    private List<AALStrukAuszahlung> GetErledigteZahlungsauftraegeAuszahlungen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOZahlungsAuftrag pZahlungsAuftrag, bool pDatenNeuLesen)
    {
        // Stays null unless a payment order is passed, so callers get null, not an empty list,
        // when pZahlungsAuftrag is null.
        List<AALStrukAuszahlung> mLStruk = null;
        List<AMAMOLOLohndatenMitarbeiterAuszahlung> mLSel = null;
        List<AMAMOLOMitarbeiterVorschuss> mLVSel = null;
        string mAMAFIKONR = string.Empty;


        try
        {
            // Without a payment order nothing is read at all, including the storno bookings below,
            // and the method returns null.
            if (pZahlungsAuftrag != null)
            {
                // Created before any database access, so an exception further down still returns
                // the rows collected up to that point, not null.
                mLStruk = new List<AALStrukAuszahlung>();

                #region "Belastungskonto bestimmen"

                // The debit account text is built once from the order's financial institution
                // account, using ID 0 when AMAFIKID is null. The same string is then written into
                // the detail of every payout and advance row of this order.
                mAMAFIKONR = AOUTools.ConcatFinanzInstitutKonto(pContextMandantLohn, new AMAMOLOFinanzInstitutKonto { AMAFIKID = pZahlungsAuftrag.AMAFIKID ?? 0 });

                #endregion


                #region "Auszahlungen"

                // Data already loaded on the payment order object is reused unless pDatenNeuLesen
                // forces a new database read. Either way it is wrapped in a new list, so later
                // steps never change the order's own list, although the elements are shared.
                if (pZahlungsAuftrag.ListLohndatenMitarbeiterAuszahlung == null || pDatenNeuLesen == true)
                    mLSel = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenEinesZahlauftrag(pContextMandantLohn, pZahlungsAuftrag.AMAZAZahlungsAuftragID));
                else
                    mLSel = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(pZahlungsAuftrag.ListLohndatenMitarbeiterAuszahlung);

                if (mLSel != null)
                {
                    // Converts the raw payout records into display rows, tagged as coming from a
                    // payment order. Rows from this helper are added to the result only when it
                    // returns a non-empty list.
                    List<AALStrukAuszahlung> mLStruktur = GetAuszahlungenNachbearbeiten(pContextMandantLohn, mLSel, AALStrukAuszahlung.AALEnumAuszahlungsArt.Zahlungsauftrag);
                    if (mLStruktur != null && mLStruktur.Count > 0)
                    {
                        foreach (AALStrukAuszahlung mStruk in mLStruktur)
                        {
                            // In display-only mode the storno button is always hidden. Otherwise
                            // it is made visible only for payouts whose status is Ausbezahlt, and
                            // every other status keeps the row's existing visibility.
                            if (NurAnzeigen == true)
                                mStruk.VisibilityKnopfStorno = Visibility.Hidden;
                            else
                            {
                                // LohndatenMitarbeiterAuszahlung is read without a null check, so
                                // this relies on the helper filling it for every wage payout row.
                                if (mStruk.LohndatenMitarbeiterAuszahlung.AMALMAStatus == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausbezahlt)
                                    mStruk.VisibilityKnopfStorno = Visibility.Visible;
                            }

                            #region "Belastungskonto"
                            // --- BELASTUNGSKONTO ZAHLUNGSAUFTRAG ------------------------

                            if (mStruk.AuszahlungsDetail != null)
                                mStruk.AuszahlungsDetail.BelastungsKonto = mAMAFIKONR;

                            #endregion

                            // Wage payout rows are added before advance rows, but that order does
                            // not last, because the whole list is sorted below.
                            mLStruk.Add(mStruk);
                        }
                    }
                }

                #endregion


                #region "Vorschüsse"

                // Same caching rule as for the payouts: the advances on the order are reused
                // unless they are missing or a reload is requested.
                if (pZahlungsAuftrag.ListMitarbeiterVorschuss == null || pDatenNeuLesen == true)
                    mLVSel = new List<AMAMOLOMitarbeiterVorschuss>(AMADBLOMitarbeiterVorschuss.SelectAllVorschussEinesZahlauftrag(pContextMandantLohn, pZahlungsAuftrag.AMAZAZahlungsAuftragID));
                else
                    mLVSel = new List<AMAMOLOMitarbeiterVorschuss>(pZahlungsAuftrag.ListMitarbeiterVorschuss);

                // Unlike the payout branch, an empty advance list is skipped here, so the helper
                // is never called with zero advances.
                if (mLVSel != null && mLVSel.Count > 0)
                {
                    // Advances go through their own post-processing helper, but they get the same
                    // payment-order tag as the payouts.
                    List<AALStrukAuszahlung> mLStruktur = GetAuszahlungenVorschussNachbearbeiten(pContextMandantLohn, mLVSel, AALStrukAuszahlung.AALEnumAuszahlungsArt.Zahlungsauftrag);
                    if (mLStruktur != null && mLStruktur.Count > 0)
                    {
                        foreach (AALStrukAuszahlung mStruk in mLStruktur)
                        {
                            if (NurAnzeigen == true)
                                mStruk.VisibilityKnopfStorno = Visibility.Hidden;
                            else
                            {
                                // For advances the status comes from AMAMVAuszahlungsStatus on the
                                // advance, and it is compared against the wage payout enum value
                                // Ausbezahlt.
                                if(mStruk.MitarbeiterVorschuss.AMAMVAuszahlungsStatus == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausbezahlt)
                                    mStruk.VisibilityKnopfStorno = Visibility.Visible;

                            }

                            #region "Belastungskonto"
                            // --- BELASTUNGSKONTO ZAHLUNGSAUFTRAG ------------------------

                            if (mStruk.AuszahlungsDetail != null)
                                mStruk.AuszahlungsDetail.BelastungsKonto = mAMAFIKONR;

                            #endregion

                            mLStruk.Add(mStruk);
                        }
                    }
                }

                #endregion


                // --- SORTIEREN ---
                if (mLStruk != null && mLStruk.Count > 0)
                {
                    // The default order is currency sort key, then payout date, then employee
                    // name, then personnel number. For example, two CHF rows with the same date,
                    // "Meier Anna" #200 and "Huber Urs" #100, come out as Huber, then Meier.
                    mLStruk = new List<AALStrukAuszahlung>(mLStruk.OrderBy(o => o.WrgISOCodeSort)
                                                                           .ThenBy(o => o.AuszahlungsDatum)
                                                                           .ThenBy(o => o.MitarbeiterName)
                                                                           .ThenBy(o => o.Personalnummer));

                    // This check only matters when the client has a standard sort other than
                    // NichtDefiniert. Any value other than PersonalNr keeps the default order from
                    // above.
                    if (AALGlobal.GLMandantLohn != null && AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null && AALGlobal.GLMandantLohn.AMAMLStandardSortierung != (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.NichtDefiniert)
                    {
                        // With PersonalNr sorting, name and personnel number trade places as
                        // tie-breakers. The rows in the example above would then come out as #100,
                        // then #200, within the same currency and date.
                        if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
                        {
                            mLStruk = new List<AALStrukAuszahlung>(mLStruk.OrderBy(o => o.WrgISOCodeSort)
                                                                                   .ThenBy(o => o.AuszahlungsDatum)
                                                                                   .ThenBy(o => o.Personalnummer)
                                                                                   .ThenBy(o => o.MitarbeiterName));
                        }
                    }
                }


                // --- STORNOBUCHUNGEN ---
                List<AALStrukAuszahlung> mLStornoBuchungenStruk;

                // Storno bookings are read after sorting and appended at the end, so they always
                // come after the sorted rows, in the order the query returns them.
                mLStornoBuchungenStruk = GetAuszahlungStorno(pContextMandantLohn, pZahlungsAuftrag.AMAZAZahlungsAuftragID);
                // A null result means there are no storno bookings for this order, or their
                // reading failed.
                if (mLStornoBuchungenStruk != null)
                {
                    foreach (AALStrukAuszahlung mStruk in mLStornoBuchungenStruk)
                        mLStruk.Add(mStruk);

                }
            }
        }
        catch (Exception mException)
        {
            // Logs the base exception. The method then returns whatever rows were collected before
            // the failure.
            AALGlobalLog.Write(TraceLevel.Error, $"{mException.GetBaseException()}", true);
        }

        // The return value is null without a payment order and otherwise a list, which may be
        // empty or partial.
        return mLStruk;
    }

    /// <summary>
    /// FUNKTION:   Ermittlet die Auszahlung - Storno
    /// </summary>
    /// <returns>Liste AALStrukAuszahlung</returns>
    private List<AALStrukAuszahlung> GetAuszahlungStorno(AOMandantLohnContextCore pContextMandantLohn, int pZahlungsauftragID)
    {
        // Holds the raw storno records of one payment order, which are converted one by one into
        // display rows.
        List<AMAMOLOZahlungsAuftragStorno> mSELAuszahlungStorno;
        // Stays null when the order has no storno records, so a null return does not mean an
        // error.
        List<AALStrukAuszahlung> mLStruk = null;

        try
        {
            // All storno payouts are selected by payment order ID alone, so every storno of that
            // order is included, whichever employee it belongs to.
            mSELAuszahlungStorno = new List<AMAMOLOZahlungsAuftragStorno>(AMADBLOAuszahlungStorno.SelectAllStornoAuszalungenEinesZahlauftrag(pContextMandantLohn, pZahlungsauftragID));

            // The result list is only created when at least one storno record exists.
            if (mSELAuszahlungStorno != null && mSELAuszahlungStorno.Count > 0)
            {

                mLStruk = new List<AALStrukAuszahlung>();

                foreach (AMAMOLOZahlungsAuftragStorno mAuszahlungStorno in mSELAuszahlungStorno)
                {
                    // Each record becomes exactly one row. If the conversion fails, the helper
                    // returns null, and that value is added to the list as returned.
                    AALStrukAuszahlung mStruk = GetAuszahlungStorneNachbearbeiten(pContextMandantLohn, mAuszahlungStorno);
                    mLStruk.Add(mStruk);
                }
            }


        }
        catch (Exception mException)
        {
            // On an exception the rows built so far, or null, are returned to the caller.
            AALGlobalLog.Write(TraceLevel.Error, $"{mException.GetBaseException()}", true);
        }

        return mLStruk;
    }
    
    /// <summary>
    /// FUNKTION:   Daten für Bindung in Datenstruktur übertragen
    /// </summary>
    /// <param name="pAuszahlungStorno">Auszahlungsdaten</param>
    /// <returns>AALStrukAuszahlung</returns>
    private AALStrukAuszahlung GetAuszahlungStorneNachbearbeiten(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOZahlungsAuftragStorno pAuszahlungStorno)
    {
        // Returned as null when the storno record is null or when the conversion throws.
        AALStrukAuszahlung mAuszahlungStornoStruk = null;

        try
        {
            // A null storno record produces a null row, with no exception.
            if (pAuszahlungStorno != null)
            {
                // Datenbank -> Lokal
                mAuszahlungStornoStruk = new AALStrukAuszahlung();
                // Storno rows are built as not selected and are marked with the Storno origin and
                // the storno booking label.
                mAuszahlungStornoStruk.Selektion = false;
                mAuszahlungStornoStruk.Herkunft = (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Storno;
                mAuszahlungStornoStruk.Quelle = AOResource.TXT_Stornobuchung;

                // The employee is looked up with ID 0 when the storno has no employee ID. A failed
                // lookup leaves the personnel number, the name and the address empty.
                AMAMOLOMitarbeiter mMitarbeiter = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = pAuszahlungStorno.AMAMIMitarbeiterID ?? 0 });
                if (mMitarbeiter != null)
                {
                    mAuszahlungStornoStruk.Personalnummer = mMitarbeiter.AMAMIPersonalnummer;
                    // The name is written as "Name Vorname", separated by a single space.
                    mAuszahlungStornoStruk.MitarbeiterName = mMitarbeiter.AMAMIName + " " + mMitarbeiter.AMAMIVorname;
                }

                mAuszahlungStornoStruk.Betrag = pAuszahlungStorno.AMASABetrag;
                mAuszahlungStornoStruk.WrgISOCode = pAuszahlungStorno.AMASAWrgISOCode;
                // The sort key is simply the ISO currency code, so storno rows group by currency
                // in the same way as the sorted rows of the order.
                mAuszahlungStornoStruk.WrgISOCodeSort = pAuszahlungStorno.AMASAWrgISOCode;
                mAuszahlungStornoStruk.Kurs = pAuszahlungStorno.AMASAAKurs;
                mAuszahlungStornoStruk.BetragFW = pAuszahlungStorno.AMASABetragFW;
                mAuszahlungStornoStruk.AuszahlungsDatum = pAuszahlungStorno.AMASAAuszahlungsDatum;
                // A storno row is linked to no payment order text and to no wage, advance or
                // payout record, so code that reads those links on storno rows finds null.
                mAuszahlungStornoStruk.ZahlungsAuftrag = string.Empty;
                mAuszahlungStornoStruk.Status = AOResource.TXT_Storniert;

                mAuszahlungStornoStruk.LohndatenMitarbeiter = null;
                mAuszahlungStornoStruk.MitarbeiterVorschuss = null;
                mAuszahlungStornoStruk.LohndatenMitarbeiterAuszahlung = null;


                // AUSZAHLUNGSDETAIL
                // auf Mitarbeiteradresse
                if (mMitarbeiter != null)
                    mAuszahlungStornoStruk.AuszahlungsDetail.MitarbeiterAdresse = AOLOTools.GetKompletteAdresseMitarbeiter(mMitarbeiter);

                // Betrag/Fremdwährung
                if (pAuszahlungStorno.AMASAWrgISOCode != null && pAuszahlungStorno.AMASAWrgISOCode != "CHF")
                {
                    mAuszahlungStornoStruk.AuszahlungsDetail.Waehrung_BetragFW = $"{pAuszahlungStorno.AMASAWrgISOCode} {pAuszahlungStorno.AMASABetragFW}";
                    mAuszahlungStornoStruk.AuszahlungsDetail.Betrag_Kurs = $"(=CHF zum Kurs {pAuszahlungStorno.AMASAAKurs})";
                }
                else
                {
                    // In the CHF case the amount comes from AMASABetrag, not from the
                    // foreign-currency field, and the rate text stays empty.
                    mAuszahlungStornoStruk.AuszahlungsDetail.Waehrung_BetragFW = $"CHF {pAuszahlungStorno.AMASABetrag}";
                    mAuszahlungStornoStruk.AuszahlungsDetail.Betrag_Kurs = string.Empty;
                }

                // The payout type of a storno row is always set to the ISO 20022 label.
                mAuszahlungStornoStruk.AuszahlungsDetail.AuszahlungsArt = AOResource.TXT_Auszahlungsart_ISO20022;

                // Logische Baustellen
                mAuszahlungStornoStruk.AuszahlungsDetail.BeguenstigterAdresse = "---";
                // Beneficiary, debit account and voucher have no source for storno rows, so they
                // are filled with "---" placeholders.
                mAuszahlungStornoStruk.AuszahlungsDetail.BeguenstigterKonto = "---";
                mAuszahlungStornoStruk.AuszahlungsDetail.BelastungsKonto = "---";
                mAuszahlungStornoStruk.AuszahlungsDetail.Buchungsbeleg = "---";

            }
        }
        catch (Exception mException)
        {
            // Resetting to null makes sure a half-filled row is never returned after a failure.
            mAuszahlungStornoStruk = null;
            AALGlobalLog.Write(TraceLevel.Error, $"{mException.GetBaseException()}", true);
        }

        return mAuszahlungStornoStruk;
    }


    /// <summary>
    /// FUNKTION: ErledigteAuszahlungenOhneZahlungsauftrag aus Datenbank lesen
    /// 
    /// Erledigte Auszahlungen die a) kein Zahlungsauftrag und b) kein Vorschuss sind
    /// </summary>
    /// <param name="pContextMandantLohn">Database Context</param>
    /// <param name="pInklTestReiterAnzeigen">true = Reiter ausblenden, wenn keine Daten</param>
    private void GetErledigteAuszahlungenOhneZahlungsauftrag(AOMandantLohnContextCore pContextMandantLohn, bool pInklTestReiterAnzeigen)
    {
        // Raw list of every wage payout with status Ausbezahlt, before filtering.
        List<AMAMOLOLohndatenMitarbeiterAuszahlung> mListAuszahlung;
        // The filtered payouts that have no payment order and are not advances.
        List<AMAMOLOLohndatenMitarbeiterAuszahlung> mLAOSel;
        List<AMAMOLOMitarbeiterVorschuss> mLVSel;
        // The filtered advances that have neither a payment order nor a financial institution
        // account.
        List<AMAMOLOMitarbeiterVorschuss> mLVZA;
        List<AALStrukAuszahlung> mLAOStruk;
        List<AALStrukAuszahlung> mLVOStruk;

        try
        {
            // The selection and the bound list are cleared before reading, so the view shows an
            // empty list rather than stale rows if the read fails.
            AktuellerEAOhneZahlungsauftrag = null;
            ListEAOhneZahlungsauftrag = new ObservableCollection<AALStrukAuszahlung>();

            // Collects the wage payout rows and the advance rows together, so that both kinds are
            // sorted as one list.
            List<AALStrukAuszahlung> mLStarter = new List<AALStrukAuszahlung>();

            // Reads every wage payout whose status is Ausbezahlt. The filter loop below then keeps
            // only those without a payment order.
            mListAuszahlung = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenPendent(pContextMandantLohn, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausbezahlt));
            if (mListAuszahlung != null && mListAuszahlung.Count > 0)
            {
                mLAOSel = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>();

                #region "Ohne Zahlungsauftrag / Kein Vorschuss"

                // Alle Auszahlungen, welche keinen ZA darunter haben und kein Vorschuss sind
                foreach (AMAMOLOLohndatenMitarbeiterAuszahlung mAuszahlung in mListAuszahlung)
                {
                    bool mWeiter = false;
                    // A payout that is linked to a payment order is always excluded here, because
                    // it belongs in the per-order list instead.
                    if (mAuszahlung.AMAZAZahlungsAuftragID != null)
                        mWeiter = true;
                    else
                    {
                        // A payout without a payout ID is kept, because there is no payout type to
                        // check against.
                        if (mAuszahlung.AMAMAAuszahlungsID != null)
                        {
                            AMAMOLOMitarbeiterAuszahlung mAuszahlungsDatenDb = null;

                            // The payout record already loaded with the entry is used when
                            // present. Otherwise it is looked up by employee and payout ID, with 0
                            // when the payout ID is null.
                            if (mAuszahlung.MitarbeiterAuszahlung == null) // 20230216
                                mAuszahlungsDatenDb = AMADBLOMitarbeiterAuszahlung.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterAuszahlung() { AMAMIMitarbeiterID = mAuszahlung.AMAMIMitarbeiterID, AMAMAAuszahlungsID = mAuszahlung.AMAMAAuszahlungsID ?? 0 }); // 20230216
                            else // 20230216
                                mAuszahlungsDatenDb = mAuszahlung.MitarbeiterAuszahlung; // 20230216

                            if (mAuszahlungsDatenDb != null)
                            {
                                // Payouts of type Vorschuss are excluded, because advances are
                                // read separately from their own table further down.
                                if (mAuszahlungsDatenDb.AMAMAAuszahlungsTyp == (int)AMAMOLOMitarbeiterAuszahlung.AMAMOEnumAuszahlungsTyp.Vorschuss)
                                    mWeiter = true;
                            }

                            // Kann ein Fehlerhafte Auszahlung sein - Der Zahlungsauftrag
                            else
                                mWeiter = true;

                        }
                    }

                    if (mWeiter == false)
                        mLAOSel.Add(mAuszahlung);
                }

                // The kept payouts are converted with the tag for paid-out entries without a
                // payment order.
                mLAOStruk = GetAuszahlungenNachbearbeiten(pContextMandantLohn, mLAOSel, AALStrukAuszahlung.AALEnumAuszahlungsArt.ErledigtOhneZahlungsauftrag);
                if (mLAOStruk != null && mLAOStruk.Count > 0)
                {
                    // The Zurück button is shown only on rows whose payout status is Ausbezahlt.
                    // All other rows keep their existing visibility.
                    foreach (AALStrukAuszahlung mStruk in mLAOStruk)
                    {
                        // Bild/ Button zurück nur wenn
                        // Status "Ausbezahlt" ist
                        #region "Knopf Zurück"
                        // --- KNOPF ZURÜCK ------------------------
                        if (mStruk.LohndatenMitarbeiterAuszahlung.AMALMAStatus == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausbezahlt)
                            mStruk.VisibilityKnopfZurueck = Visibility.Visible;
                        #endregion

                        // These rows wait in mLStarter and are only sorted once the advances have
                        // been added.
                        mLStarter.Add(mStruk);
                    }
                }
                #endregion
            }


            #region "Vorschüsse ohne Zahlungsauftrag"

            // Alle Vorschüsse, welche keinen ZA und kein Finanzinstitutkonto haben
            mLVSel = new List<AMAMOLOMitarbeiterVorschuss>(AMADBLOMitarbeiterVorschuss.SelectAllVorschussAuszahlungenPendent(pContextMandantLohn, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausbezahlt));
            // The advance branch, which includes the sorting and the assignment of the bound list,
            // runs only when this list is not null.
            if (mLVSel != null)
            {
                mLVZA = new List<AMAMOLOMitarbeiterVorschuss>();
                foreach (AMAMOLOMitarbeiterVorschuss mVorschuss in mLVSel)
                {
                    bool mWeiter = false;

                    // An advance is kept only when it has neither a payment order ID nor a
                    // financial institution account ID. Either one is enough to exclude it.
                    if (mVorschuss.AMAZAZahlungsAuftragID != null)
                        mWeiter = true;
                    else if (mVorschuss.AMAFIKID != null)
                        mWeiter = true;

                    if (mWeiter == false)
                        mLVZA.Add(mVorschuss);
                }

                // The kept advances are converted with the same tag as the wage payout rows, so
                // both kinds look alike in the list.
                mLVOStruk = GetAuszahlungenVorschussNachbearbeiten(pContextMandantLohn, mLVZA, AALStrukAuszahlung.AALEnumAuszahlungsArt.ErledigtOhneZahlungsauftrag);
                if (mLVOStruk != null && mLVOStruk.Count > 0)
                {
                    foreach (AALStrukAuszahlung mStruk in mLVOStruk)
                    {
                        // Bild/ Button zurück nur wenn
                        // Status "Ausbezahlt" ist
                        if (mStruk.MitarbeiterVorschuss.AMAMVAuszahlungsStatus == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausbezahlt)
                            mStruk.VisibilityKnopfZurueck = Visibility.Visible;

                        // Advance rows are added after the payout rows, and the shared sort below
                        // then mixes the two kinds.
                        mLStarter.Add(mStruk);
                    }
                }

                #region "Sortieren"
                // --- SORTIEREN ---
                if (mLStarter != null && mLStarter.Count > 0)
                {
                    // The newest payout date comes first, then the employee name. For example, a
                    // row from March 5 comes before one from March 1, whatever the names are.
                    mLStarter = new List<AALStrukAuszahlung>(mLStarter.OrderByDescending(o => o.AuszahlungsDatum)
                                                                       .ThenBy(o => o.MitarbeiterName));
                    if (AALGlobal.GLMandantLohn != null && AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null && AALGlobal.GLMandantLohn.AMAMLStandardSortierung != (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.NichtDefiniert)
                    {
                        // With PersonalNr sorting, the personnel number replaces the name as the
                        // tie-breaker, while the newest date still comes first.
                        if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
                        {
                            mLStarter = new List<AALStrukAuszahlung>(mLStarter.OrderByDescending(o => o.AuszahlungsDatum)
                                                                               .ThenBy(o => o.Personalnummer));

                        }
                    }
                }
                #endregion

                // The bound collection is replaced as a whole, not filled item by item.
                ListEAOhneZahlungsauftrag = new ObservableCollection<AALStrukAuszahlung>(mLStarter);
            }

            #endregion

            // The tab is made visible by default, and it is hidden only under the test flag below.
            VisibilityErledigteAuszahlungenOhneZahlungsAuftrag = Visibility.Visible;

            if (pInklTestReiterAnzeigen == true)
            {
                // The tab is hidden only when the caller asks for the test and the list ends up
                // empty.
                if (ListEAOhneZahlungsauftrag == null || ListEAOhneZahlungsauftrag.Count == 0)
                    VisibilityErledigteAuszahlungenOhneZahlungsAuftrag = Visibility.Hidden;
            }
        }
        catch (Exception mException)
        {
            // After an exception the bound list stays empty or keeps what was assigned before the
            // failure.
            AALGlobalLog.Write(TraceLevel.Error, $"{mException.GetBaseException()}", true);
        }
    }

    /// <summary>
    /// FUNKTION: ErledigteAuszahlungenOhneZahlweg aus Datenbank lesen
    /// </summary>
    /// <param name="pContextMandantLohn">Database Context</param>
    /// <param name="pInklTestReiterAnzeigen">true = Reiter ausblenden, wenn keine Daten</param>
    private void GetErledigteAuszahlungenOhneZahlweg(AOMandantLohnContextCore pContextMandantLohn, bool pInklTestReiterAnzeigen)
    {
        string mAMAFIKONR = string.Empty;

        try
        {
            // The selection and the list are reset first, just as for the entries without a
            // payment order.
            AktuellerEAOhneZahlweg = null;
            ListEAOhneZahlweg = new ObservableCollection<AALStrukAuszahlung>();

            List<AALStrukAuszahlung> mLStarter = new List<AALStrukAuszahlung>();


            // The data layer selects the wage payouts without a payment method that have status
            // Ausbezahlt. Unlike the payment order list, no further filter is applied here.
            List<AMAMOLOLohndatenMitarbeiterAuszahlung> mLOZAW = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenOhneZahlweg(pContextMandantLohn, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausbezahlt));
            if (mLOZAW != null && mLOZAW.Count > 0)
            {
                // The rows are tagged as paid out without a payment method. Advances are not part
                // of this list.
                List<AALStrukAuszahlung> mLAOStruk = GetAuszahlungenNachbearbeiten(pContextMandantLohn, mLOZAW, AALStrukAuszahlung.AALEnumAuszahlungsArt.ErledigtOhneZahlweg);
                if (mLAOStruk != null && mLAOStruk.Count > 0)
                {
                    foreach (AALStrukAuszahlung mStruk in mLAOStruk)
                    {
                        // Bild/ Button zurück nur wenn
                        // Status "Ausbezahlt" ist
                        if (mStruk.LohndatenMitarbeiterAuszahlung.AMALMAStatus == (int)AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Ausbezahlt)
                            mStruk.VisibilityKnopfZurueck = Visibility.Visible;

                        mLStarter.Add(mStruk);
                    }
                }

                #region "Sortieren"
                // --- SORTIEREN ---
                if (mLStarter != null && mLStarter.Count > 0)
                {
                    // Here the oldest date comes first, unlike the newest-first order used for
                    // entries without a payment order, with the name as the tie-breaker.
                    mLStarter = new List<AALStrukAuszahlung>(mLStarter.OrderBy(o => o.AuszahlungsDatum)
                                                                           .ThenBy(o => o.MitarbeiterName));
                    if (AALGlobal.GLMandantLohn != null && AALGlobal.GLMandantLohn.AMAMLStandardSortierung != null && AALGlobal.GLMandantLohn.AMAMLStandardSortierung != (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.NichtDefiniert)
                    {
                        if (AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
                        {
                            // With PersonalNr sorting, the personnel number replaces the name as
                            // the tie-breaker, while the date stays ascending.
                            mLStarter = new List<AALStrukAuszahlung>(mLStarter.OrderBy(o => o.AuszahlungsDatum)
                                                                               .ThenBy(o => o.Personalnummer));

                        }
                    }
                }
                #endregion
            }

            // The collection is assigned even when nothing was found, in which case the view binds
            // to an empty list.
            ListEAOhneZahlweg = new ObservableCollection<AALStrukAuszahlung>(mLStarter);
            VisibilityErledigteAuszahlungenOhneZahlweg = Visibility.Visible;

            // Only when the caller requests the test is an empty result allowed to hide the tab.
            if (pInklTestReiterAnzeigen == true)
            {
                if (ListEAOhneZahlweg == null || ListEAOhneZahlweg.Count == 0)
                    VisibilityErledigteAuszahlungenOhneZahlweg = Visibility.Hidden;
            }
        }
        catch (Exception mException)
        {
            AALGlobalLog.Write(TraceLevel.Error, $"{mException.GetBaseException()}", true);
        }

    }
    #endregion
}

/*
 * Builds the payout lines of one payment order for a report: one entry per wage payout, then one
 * per advance, each with the employee's address, date, amounts in both currencies and a text block
 * for the target account. The account text depends on the payout's type field: types 1 and 2 give
 * bank name plus IBAN, type 3 gives account number, bank, location and BIC, and any other type
 * leaves it empty. Wage payouts also get the personnel number, looked up through a system database
 * context opened for that loop only.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report.Lohn.Mitarbeiter;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GalneLor.Report.Lohn.Auszahlung
{
    public class Auszahlung
    {
        #region Constructor
        /// <summary>
        /// Text fields start as empty strings and the rest as null, so a field that no branch below
        /// fills reads as "" or null.
        /// </summary>
        public Auszahlung()
        {
            Personalnummer = null;
            MitarbeiterAdresse = null;
            Auszahlungsdatum = null;
            Betrag = null;
            Kurs = null;
            BetragFW = null;
            Waehrung = string.Empty;
            Kontonummer = string.Empty;
            Beguenstigter = string.Empty;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Filled only for wage payouts, from the Personalien lookup; advance entries keep null
        /// here.
        /// </summary>
        public int? Personalnummer { get; set; }
        public MitarbeiterAdresse? MitarbeiterAdresse { get; set; }
        public DateTime? Auszahlungsdatum { get; set; }
        public decimal? Betrag { get; set; }
        public decimal? Kurs { get; set; }
        /// <summary>
        /// Amount in the payout currency, next to Betrag and the rate Kurs, all copied as stored
        /// without any conversion here.
        /// </summary>
        public decimal? BetragFW { get; set; }        
        public string? Waehrung { get; set; }
        /// <summary>
        /// Multi-line text built from the payout's bank data and separated by Environment.NewLine;
        /// it stays empty when the payout has no MitarbeiterAuszahlung or its type is not 1, 2 or
        /// 3.
        /// </summary>
        public string? Kontonummer { get; set; }
        /// <summary>
        /// Set only when the payout does not use the employee's own address; otherwise it keeps the
        /// empty string from the constructor.
        /// </summary>
        public string? Beguenstigter { get; set; }
        #endregion
        #region Public Methods
        /// <summary>
        /// Wage payouts come first, then advances, each in the order the database returns them. Any
        /// exception is logged and passed on to the caller, so a failure part-way never yields a
        /// short list.
        /// </summary>
        public static List<Auszahlung> GetDatenAuszahlungen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOZahlungsAuftrag pZahlungsAuftrag)
        {
            List<Auszahlung> lAuszahlungen = new List<Auszahlung>();        
            List<AMAMOLOLohndatenMitarbeiterAuszahlung>? lAuszahlungenList = null;
            List<AMAMOLOMitarbeiterVorschuss>? lVorschussListe = null;

            try
            {
                // A null order returns the empty list before any database query runs.
                if (pZahlungsAuftrag == null) return lAuszahlungen;

                // Wage payouts are selected by the order's ID only, so any other field of the
                // passed order does not matter.
                lAuszahlungenList = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenEinesZahlauftrag(pContextMandantLohn, pZahlungsAuftrag.AMAZAZahlungsAuftragID));

                if (lAuszahlungenList != null)
                {
                    using AOSystemContextCore oContextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);

                    // The system context is shared by every Personalien lookup in this loop and is
                    // disposed when this block ends, before the advances are read.
                    AOSystemContextCore.CheckDbConnectionOpen(oContextSystem);                  

                    foreach (AMAMOLOLohndatenMitarbeiterAuszahlung oItem in lAuszahlungenList)
                    {
                        Auszahlung oAuszahlung = new Auszahlung();

                        // A fresh employee object carrying only the ID is enough for the lookup;
                        // if it finds nothing, Personalnummer stays null.
                        Personalien? oPersonalien = Personalien.GetDatenMitarbeiterPersonalien(pContextMandantLohn, oContextSystem, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = oItem.AMAMIMitarbeiterID}, true);

                        if (oPersonalien != null)
                        {
                            oAuszahlung.Personalnummer = oPersonalien.Personalnummer;
                        }

                        oAuszahlung.MitarbeiterAdresse = MitarbeiterAdresse.GetDatenMitarbeiterAdresse(pContextMandantLohn, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = oItem.AMAMIMitarbeiterID },true);
                        oAuszahlung.Auszahlungsdatum = oItem.AMALMAAuszahlungsDatum;
                        oAuszahlung.Betrag = oItem.AMALMAAuszahlungsBetrag;
                        oAuszahlung.Kurs = oItem.AMALMAKurs;
                        oAuszahlung.BetragFW = oItem.AMALMAAuszahlungsBetragFW;
                        oAuszahlung.Waehrung = oItem.AMALMAWrgISOCode;

                        // Without payout details the entry keeps empty Kontonummer and
                        // Beguenstigter but still gets added.
                        if (oItem.MitarbeiterAuszahlung != null)
                        {
                            string sKontoZeile = string.Empty;

                            // For types 1 and 2 the bank name, if any, becomes the first line;
                            // e.g. bank "B" and IBAN "X" give "B", a newline, then the IBAN label,
                            // ": X". With no bank name only the IBAN line remains.
                            if (oItem.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == 1 || oItem.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == 2)
                            {
                                if (!string.IsNullOrEmpty(oItem.MitarbeiterAuszahlung.AMAMABankName))
                                {
                                    sKontoZeile = oItem.MitarbeiterAuszahlung.AMAMABankName;
                                }

                                if (string.IsNullOrEmpty(sKontoZeile)) 
                                {
                                    sKontoZeile = Resources.Resources.AOResource.TXT_IBAN + ": " + oItem.MitarbeiterAuszahlung.AMAMAIBAN;
                                }
                                else
                                {
                                    sKontoZeile = sKontoZeile + Environment.NewLine + Resources.Resources.AOResource.TXT_IBAN + ": " + oItem.MitarbeiterAuszahlung.AMAMAIBAN;
                                }
                                
                                oAuszahlung.Kontonummer = sKontoZeile;
                            }
                            else if (oItem.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == 3)
                            {
                                oAuszahlung.Kontonummer = Resources.Resources.AOResource.TXT_KontoNr + ": " + oItem.MitarbeiterAuszahlung.AMAMAKontoNr + Environment.NewLine + oItem.MitarbeiterAuszahlung.AMAMABankName + ", " + oItem.MitarbeiterAuszahlung.AMAMABankLandPlzOrt + Environment.NewLine + "BIC: " + oItem.MitarbeiterAuszahlung.AMAMASWIFTAdresse;
                            }

                            // The beneficiary text is built only for payouts whose address is not
                            // taken from the employee.
                            if (!oItem.MitarbeiterAuszahlung.AMAMAAdresseVonMitarbeiter)
                            {
                                oAuszahlung.Beguenstigter = AOUTools.GetKompletteAdresseMitarbeiterAuszahlungBeguenstigter(oItem.MitarbeiterAuszahlung);
                            }                            
                        }
                       
                        lAuszahlungen.Add(oAuszahlung);
                    }                    
                }

                // Advances are read after all wage payouts, so they always follow them in the
                // list.
                lVorschussListe = new List<AMAMOLOMitarbeiterVorschuss>(AMADBLOMitarbeiterVorschuss.SelectAllVorschussEinesZahlauftrag(pContextMandantLohn, pZahlungsAuftrag.AMAZAZahlungsAuftragID));

                if (lVorschussListe != null)
                {
                    foreach (AMAMOLOMitarbeiterVorschuss oItem in lVorschussListe)
                    {
                        // Unlike the wage loop, no Personalien lookup is made here, so
                        // Personalnummer stays null for advances.
                        Auszahlung oAuszahlung = new Auszahlung();                    

                        oAuszahlung.MitarbeiterAdresse = MitarbeiterAdresse.GetDatenMitarbeiterAdresse(pContextMandantLohn, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = oItem.AMAMIMitarbeiterID }, true);
                        // The advance's payout or repayment date is used as the payout date.
                        oAuszahlung.Auszahlungsdatum = oItem.AMAMVAusRueckZahlungdatum;
                        oAuszahlung.Betrag = oItem.AMAMVBetrag;
                        oAuszahlung.Kurs = oItem.AMAMVKurs;
                        oAuszahlung.BetragFW = oItem.AMAMVBetragFW;
                        oAuszahlung.Waehrung = oItem.AMAMVKWrgISOCode;

                        if (oItem.MitarbeiterAuszahlung != null)
                        {
                            string sKontoZeile = string.Empty;

                            // Same account-text rules as for wage payouts: types 1 and 2 give bank
                            // name and IBAN, type 3 the three-line account block.
                            if (oItem.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == 1 || oItem.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == 2)
                            {
                                if (!string.IsNullOrEmpty(oItem.MitarbeiterAuszahlung.AMAMABankName))
                                {
                                    sKontoZeile = oItem.MitarbeiterAuszahlung.AMAMABankName;
                                }

                                if (string.IsNullOrEmpty(sKontoZeile))
                                {
                                    sKontoZeile = Resources.Resources.AOResource.TXT_IBAN + ": " + oItem.MitarbeiterAuszahlung.AMAMAIBAN;
                                }
                                else
                                {
                                    sKontoZeile = sKontoZeile + Environment.NewLine + Resources.Resources.AOResource.TXT_IBAN + ": " + oItem.MitarbeiterAuszahlung.AMAMAIBAN;
                                }

                                oAuszahlung.Kontonummer = sKontoZeile;
                            }
                            else if (oItem.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == 3)
                            {
                                oAuszahlung.Kontonummer = Resources.Resources.AOResource.TXT_KontoNr + ": " + oItem.MitarbeiterAuszahlung.AMAMAKontoNr + Environment.NewLine + oItem.MitarbeiterAuszahlung.AMAMABankName + ", " + oItem.MitarbeiterAuszahlung.AMAMABankLandPlzOrt + Environment.NewLine + "BIC: " + oItem.MitarbeiterAuszahlung.AMAMASWIFTAdresse;
                            }

                            if (!oItem.MitarbeiterAuszahlung.AMAMAAdresseVonMitarbeiter)
                            {
                                oAuszahlung.Beguenstigter = AOUTools.GetKompletteAdresseMitarbeiterAuszahlungBeguenstigter(oItem.MitarbeiterAuszahlung);
                            }
                        }

                        lAuszahlungen.Add(oAuszahlung);
                    }
                }               
            }
            catch (Exception oError)
            {
                // The innermost exception is logged before rethrowing, so the caller sees the
                // original exception.
                AALGlobalLog.Write(TraceLevel.Error, oError.GetBaseException().ToString());               
                throw;
            }

            return lAuszahlungen;
        }
        #endregion
    }
}

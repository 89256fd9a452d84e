/*
 * Builds the list of payment accounts shown in payroll reports from the client's active
 * financial-institution accounts. GetDatenUnternehmensZahlstelle walks each active account,
 * resolves its account type name, and copies currency, IBAN and bank data. It asks
 * KontoInhaberAdresse for the owner address and, depending on the globally held client record
 * AALGlobal.GLMandantLohn, reads the accounting account name from the chart of accounts.
 * KontoInhaberAdresse uses either the owner fields stored on the account or the client's company
 * address. Exceptions are logged and whatever was collected so far is returned.
 */
using System;
using System.Collections.Generic;
using GalneLor.Model;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Utilities;
using System.Diagnostics;

namespace GalneLor.Report.Lohn.Unternehmen
{
    /// <summary>
    /// Klasse repräsentiert eine Mandanten-Lohnstammdaten Zahlstelle
    /// </summary>
    public class Zahlstelle
    {
        /// <summary>
        /// Every string starts empty, KontenartTyp is 0, and KontoInhaberAdresse is a new empty
        /// instance, so an account with missing data still yields readable fields.
        /// </summary>
        public Zahlstelle()
        {
            this.Kontenart = string.Empty;
            this.KontenartTyp = 0;
            this.Bezeichnung = string.Empty;
            this.Waehrung = string.Empty;
            this.KontonummerIBAN = string.Empty;
            this.ClearingNr = string.Empty;
            this.Bankname = string.Empty;
            this.KontoInhaberAdresse = new KontoInhaberAdresse();
            this.FIBUKonto = string.Empty;
            this.FIBUKontoBezeichnung = string.Empty;
        }
        
        /// <summary>
        /// Kontenart als String
        /// </summary>
        public string Kontenart { get; set; }

        /// <summary>
        /// Kontenart als ID
        /// </summary>
        public int KontenartTyp { get; set; }

        /// <summary>
        /// Bezeichnung für das Konto
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Währung
        /// </summary>
        public string Waehrung { get; set; }

        /// <summary>
        /// Konto- bzw IBAN-Nummer
        /// </summary>
        public string KontonummerIBAN { get; set; }

        /// <summary>
        /// Clearing-Nr des Finanzinstitutes
        /// </summary>
        public string ClearingNr { get; set; }

        /// <summary>
        /// Name des Finanzinstitutes
        /// </summary>
        public string Bankname { get; set; }

        /// <summary>
        /// Kontoinhaberadresse
        /// </summary>
        public KontoInhaberAdresse KontoInhaberAdresse { get; set; }

        /// <summary>
        /// FIBU Konto-Nummer, wenn eine FIBU Verknüpfung existiert
        /// </summary>
        public string FIBUKonto { get; set; }

        /// <summary>
        /// FIBU Konto Kontobezeichnung, wenn eine FIBU Verknüpfung existiert
        /// </summary>
        public string FIBUKontoBezeichnung { get; set; }

        /// <summary>
        /// Methode liest das Finanzinstitut mit Konten von der Datenbank aus
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung zur Mandanten-Lohnstammdatenbank</param>
        /// <param name="pMandantLohn">Übergebene Mandantenlohndaten</param>
        /// <returns>Liste von verfügbaren Zahlstellen</returns>
        public static List<Zahlstelle> GetDatenUnternehmensZahlstelle(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOMandantLohn pMandantLohn)
        {
            // Created before the try, so the caller gets an empty list for a null pMandantLohn and
            // a partial list if an exception stops the loop.
            List<Zahlstelle> vZahlstellenListe = new List<Zahlstelle>();
            
            try
            {
                if (pMandantLohn != null)
                {
                    // The query receives only the context, not pMandantLohn, and its result is
                    // copied into a new list; pMandantLohn is only checked for null before this
                    // point.
                    List<AMAMOLOFinanzInstitutKonto> vFinanzInstituListe =
                        new List<AMAMOLOFinanzInstitutKonto>(
                            AMADBLOFinanzInstitutKonto.SelectAllAktiven(pContextMandantLohn));

                    foreach (AMAMOLOFinanzInstitutKonto bFinanzInstitutKonto in vFinanzInstituListe)
                    {
                        Zahlstelle vZahlstelle = new Zahlstelle();

                        // The numeric account type is kept as is, and its display name is looked
                        // up in the account-type list below.
                        vZahlstelle.KontenartTyp = bFinanzInstitutKonto.AMAFIKArtFinanzInstitutKonto;

                        // Find takes the first account-type entry with a matching ID. If the list
                        // is null, Kontenart stays empty; if no entry matches, the resulting
                        // exception ends the loop through the catch.
                        List<AOLOUnternemenFinanzInstitutKontoArt>? vKontenart =
                            AOLOUnternemenFinanzInstitutKontoArt.GetListFinanzInstitutKontoArt();
                        if (vKontenart != null)
                        {
                            vZahlstelle.Kontenart = vKontenart.Find(f =>
                                f.ID == bFinanzInstitutKonto.AMAFIKArtFinanzInstitutKonto)!.Bezeichnung;
                        }

                        vZahlstelle.Bezeichnung = bFinanzInstitutKonto.AMAFIKKontoBezeichnung;

                        vZahlstelle.Waehrung = bFinanzInstitutKonto.AMAFIKWrgISOCode;

                        vZahlstelle.KontonummerIBAN = bFinanzInstitutKonto.AMAFIKIBAN;

                        // Clearing number and bank name need both the head office and its clearing
                        // bank master entry; if either is missing, both stay empty.
                        if (bFinanzInstitutKonto.Hauptsitz != null &&
                            bFinanzInstitutKonto.Hauptsitz.ClearingBankenstamm != null)
                        {
                            vZahlstelle.ClearingNr =
                                bFinanzInstitutKonto.Hauptsitz.ClearingBankenstamm.ASYBCBBCNr.ToString();

                            vZahlstelle.Bankname = 
                                bFinanzInstitutKonto.Hauptsitz.ClearingBankenstamm.ASYBCBName;
                        }

                        // The account object is passed with false, so the owner address is built
                        // from the already loaded account without another read.
                        vZahlstelle.KontoInhaberAdresse = 
                            KontoInhaberAdresse.GetDatenUnternehmensAdresse(pContextMandantLohn,
                            pMandantLohn, bFinanzInstitutKonto, false);

                        // The accounting account number is copied for every account; its name is
                        // looked up only when the global client record exists.
                        vZahlstelle.FIBUKonto = bFinanzInstitutKonto.AMAFIKFibuKonto;
                        // This checks the global client record AALGlobal.GLMandantLohn, not
                        // pMandantLohn. If it is null, FIBUKontoBezeichnung keeps the empty
                        // default from the constructor.
                        if (AALGlobal.GLMandantLohn != null)
                        {
                            // Only link values 1 and 3 trigger the lookup; any other value sets
                            // the name to empty explicitly.
                            if (AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == 3 ||
                                AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == 1)
                            {
                                // The chart-of-accounts entry is searched by account number only;
                                // if nothing is found, the name stays empty.
                                AMAMOFIKontoplan? vKontoplan = AMADBFIKontoplan.SelectOne(pContextMandantLohn, 
                                    new AMAMOFIKontoplan() {AMAKPKontoNr = vZahlstelle.FIBUKonto });
                                if (vKontoplan != null)
                                {
                                    vZahlstelle.FIBUKontoBezeichnung = vKontoplan.AMAKPBezeichnung;
                                }
                            }
                            else{ vZahlstelle.FIBUKontoBezeichnung = string.Empty; }
                        }

                        // Accounts are added in the order returned by SelectAllAktiven.
                        vZahlstellenListe.Add(vZahlstelle);
                    }

                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return vZahlstellenListe;
        }
    }

    /// <summary>
    /// Adresse des Kontoinhabers
    /// </summary>
    public class KontoInhaberAdresse
    {
        /// <summary>
        /// All address parts start empty, which is also the result when neither an account nor a
        /// company address is found.
        /// </summary>
        public KontoInhaberAdresse()
        {
            this.Name = string.Empty;
            this.Zusatz = string.Empty;
            this.Strasse = string.Empty;
            this.Land = string.Empty;
            this.Plz = string.Empty;
            this.Ort = string.Empty;
        }

        public string Name { get; set; }
        public string Zusatz { get; set; }
        public string Strasse { get; set; }
        public string Land { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }

        /// <summary>
        /// Methode liest die Kontoinhaberadresse aus der DB, welches zu übergebenen Konto gehört.
        /// Wenn austönen muss, wird die Unternehmensadresse verwendet 
        /// </summary>
        /// <param name="pContextMandantLohn">Datenbankverbindung zur Mandanten-Lohnstammdatenbank</param>
        /// <param name="pMandantLohn">Übergebene Mandantenlohndaten</param>
        /// <param name="pFinanzInstitutKonto">Übergebene Finanzinstitut & Konto</param>
        /// <param name="pAufDBLesen">Gibt an, ob die Daten aus der Datenbank geladen werden sollen (true), oder ob die in 
        /// pFinanzInstitutKonto übergebenen Daten benutzt werden sollen (false)</param>
        /// <returns>Instanz der Klasse</returns>
        public static KontoInhaberAdresse
            GetDatenUnternehmensAdresse(AOMandantLohnContextCore pContextMandantLohn,
            AMAMOLOMandantLohn pMandantLohn, AMAMOLOFinanzInstitutKonto pFinanzInstitutKonto,
            bool pAufDBLesen = true)
        {
            // Returned unchanged when pFinanzInstitutKonto is null, the account is not found, or
            // an exception occurs.
            KontoInhaberAdresse vKontoInhaberAdresse = new KontoInhaberAdresse();
            AMAMOLOFinanzInstitutKonto? vFinanzInstitutKonto = null;

            try
            {
                if (pFinanzInstitutKonto != null)
                {
                    if (pAufDBLesen == true)
                    {
                        // With pAufDBLesen true the account is reloaded through
                        // SelectOneNurAktive; if that returns null, the empty address is returned.
                        vFinanzInstitutKonto = AMADBLOFinanzInstitutKonto.SelectOneNurAktive(pContextMandantLohn,
                            pFinanzInstitutKonto);
                    }
                    else
                    {
                        vFinanzInstitutKonto = pFinanzInstitutKonto;
                    }

                    if (vFinanzInstitutKonto != null)
                    {
                        // The address is built in a separate instance and assigned to the result
                        // only once an account record is available.
                        KontoInhaberAdresse vInhaberAdresse = new KontoInhaberAdresse();
                        // False means the owner fields stored on the account are used; true takes
                        // the client's company address instead.
                        if (vFinanzInstitutKonto.AMAFIKAdresseVonUnternehmen == false)
                        {
                            vInhaberAdresse.Name = vFinanzInstitutKonto.AMAFIKInhaberName;
                            vInhaberAdresse.Zusatz = vFinanzInstitutKonto.AMAFIKInhaberZusatz;
                            vInhaberAdresse.Strasse = vFinanzInstitutKonto.AMAFIKInhaberStrasse;
                            vInhaberAdresse.Plz = vFinanzInstitutKonto.AMAFIKInhaberPlz;
                            vInhaberAdresse.Ort = vFinanzInstitutKonto.AMAFIKInhaberOrt;
                            vInhaberAdresse.Land = vFinanzInstitutKonto.AMAFIKInhaberLandCD;
                        }
                        else
                        {
                            if (pMandantLohn != null)
                            {
                                // The company address is requested with a client key whose ID is
                                // the AMAMLMandantLohnID of pMandantLohn.
                                GalneLor.Report.Center.Unternehmen.Unternehmensadresse? vNUADresse =
                                    GalneLor.Report.Center.Unternehmen.Unternehmensadresse.
                                    GetDatenUnternehmensAdresse(new AAPMOMandant()
                                    {
                                        AAPMAMandantID = pMandantLohn.AMAMLMandantLohnID
                                    }, true);

                                if (vNUADresse != null)
                                {
                                    // The company name fills Name and the address addition fills
                                    // Zusatz; if pMandantLohn or the company address is null, all
                                    // parts stay empty.
                                    vInhaberAdresse.Name = vNUADresse.Firmanname;
                                    vInhaberAdresse.Zusatz = vNUADresse.Adresszusatz;
                                    vInhaberAdresse.Strasse = vNUADresse.Strasse;
                                    vInhaberAdresse.Plz = vNUADresse.Plz;
                                    vInhaberAdresse.Ort = vNUADresse.Ort;
                                    vInhaberAdresse.Land = vNUADresse.Land;
                                }
                            }
                        }

                        vKontoInhaberAdresse = vInhaberAdresse;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and the empty default address is returned.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return vKontoInhaberAdresse;
        }
    }
}

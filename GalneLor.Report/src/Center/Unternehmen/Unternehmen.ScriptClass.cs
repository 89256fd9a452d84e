/*
 * Loads a client record (AAPMOMandant) from the application database and maps it into flat report
 * objects that hold the company identity, contact fields and a formatted address.
 * GetDatenUnternehmen reads the row once and passes it to GetDatenUnternehmensAdresse with
 * pAufDBLesen false, so the address comes from the same row without a second query.
 * GetDatenUnternehmensAdresse can also be called on its own with an AAPMOMandant that only carries
 * the key, and then it reads the row itself. GetKompletteAdresse turns the row into a multi-line
 * address block and reads the global GLMandantLohn setting to choose the name order. Each method
 * catches exceptions, logs them through AALGlobalLog and returns its default or partly filled
 * result instead of rethrowing.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace GalneLor.Report.Center.Unternehmen
{
    /// <summary>
    /// Report data for the company header; the constructor sets every string to string.Empty and
    /// creates an empty Unternehmensadresse, so a client that is not found leaves blank defaults
    /// instead of nulls.
    /// </summary>
    public class Unternehmen
    {
        #region Constructors

        public Unternehmen()
        {
            this.Unternehmensadresse = new Unternehmensadresse();
            this.UnternehmensID = string.Empty;
            this.Sachbearbeiter = string.Empty;
            this.Telefon1 = string.Empty;
            this.Telefon2 = string.Empty;
            this.Fax = string.Empty;
            this.EMail = string.Empty;
            this.FreierText1 = string.Empty;
            this.FreierText2 = string.Empty;
        }

        #endregion Constructors

        #region Public properties


        public Unternehmensadresse Unternehmensadresse { get; set; }

        public string UnternehmensID { get; set; }

        public string Sachbearbeiter { get; set; }

        public string Telefon1 { get; set; }

        public string Telefon2 { get; set; }

        public string Fax { get; set; }

        public string EMail { get; set; }

        public string FreierText1 { get; set; }

        public string FreierText2 { get; set; }

        #endregion Public properties


        /// <summary>
        /// Opens a short-lived application context with the global connection string, checks that
        /// the connection is open and selects the stored row that matches pMandant. The context is
        /// disposed before mapping, so only the loaded object is used afterwards. A null pMandant
        /// or a missing row returns the constructor defaults.
        /// </summary>
        public static Unternehmen GetDatenUnternehmen(AAPMOMandant pMandant)
        {
            Unternehmen lUnternehmen = new Unternehmen();

            try
            {
                if (pMandant != null)
                {
                    AAPMOMandant lDBMandant = null;

                    using (var lContextApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                    {
                        AOApplikationContextCore.CheckDbConnectionOpen(lContextApplikation);

                        lDBMandant = AAPDBMandant.SelectOne(pContextApplikation:   lContextApplikation,
                                                            pMandant:       pMandant);
                    }

                    // The address is built from the row already loaded, with pAufDBLesen false,
                    // which avoids a second database round trip for the same client.
                    if (lDBMandant != null)
                    {
                        // Unternehmensadresse
                        lUnternehmen.Unternehmensadresse = Unternehmensadresse.GetDatenUnternehmensAdresse(lDBMandant, pAufDBLesen: false);


                        // The ID is formatted only when the prefix is present: the prefix and the
                        // text of AAPMAUIDBFS are joined before UIDBFSFormat, so prefix "P" and
                        // value 123 pass "P123". Without a prefix the ID stays empty even if a
                        // value is stored.
                        if (!string.IsNullOrEmpty(lDBMandant.AAPMAUIDBFSPraefix))
                        {
                            lUnternehmen.UnternehmensID = AOUTools.UIDBFSFormat(lDBMandant.AAPMAUIDBFSPraefix + lDBMandant.AAPMAUIDBFS.ToString());
                        }
                        else
                        {
                            lUnternehmen.UnternehmensID = string.Empty;
                        }


                        // Contact and free-text fields are copied exactly as stored and replace
                        // the empty defaults with whatever the row holds.
                        lUnternehmen.Sachbearbeiter = lDBMandant.AAPMASachbearbeiter;
                        lUnternehmen.Telefon1 = lDBMandant.AAPMATelefon1;
                        lUnternehmen.Telefon2 = lDBMandant.AAPMATelefon2;
                        lUnternehmen.Fax = lDBMandant.AAPMAFax;
                        lUnternehmen.EMail = lDBMandant.AAPMAEMail;
                        lUnternehmen.FreierText1 = lDBMandant.AAPMAText1;
                        lUnternehmen.FreierText2 = lDBMandant.AAPMAText2;
                    }
                }

            }
            catch (Exception ex)
            {
                // Only the innermost exception's text is logged, and the method then returns the
                // object as it was filled up to the failing step.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            return lUnternehmen;
        }
    }

    /// <summary>
    /// Address part of the company header; all strings default to string.Empty and Logo to null,
    /// and the loaders in this class leave Logo null.
    /// </summary>
    public class Unternehmensadresse
    {
        #region Constructors

        public Unternehmensadresse()
        {
            this.KompletteAdresse = string.Empty;
            this.Firmanname = string.Empty;
            this.Zusatzzeile = string.Empty;
            this.Name = string.Empty;
            this.Vorname = string.Empty;
            this.Adresszusatz = string.Empty;
            this.Strasse = string.Empty;
            this.Postfach = string.Empty;
            this.Plz = string.Empty;
            this.Ort = string.Empty;
            this.Land = string.Empty;
            this.Logo = null;
        }

        #endregion Constructors

        #region Public properties

        public string KompletteAdresse { get; set; }

        [Description("Beschreibung des Feldes Firmenname")]
        public string Firmanname { get; set; }

        public string Zusatzzeile { get; set; }

        public string Name { get; set; }

        public string Vorname { get; set; }

        public string Adresszusatz { get; set; }

        public string Strasse { get; set; }

        public string Postfach { get; set; }

        public string Plz { get; set; }

        public string Ort { get; set; }

        public string Land { get; set; }

        public byte[]? Logo { get; set; }

        #endregion Public properties

        /// <summary>
        /// With pAufDBLesen true, which is the default, pMandant only has to identify the row, as a
        /// new AAPMOMandant that carries just AAPMAMandantID does, and the full row is read through
        /// a short-lived application context. With false, the given object is used as it is. A null
        /// pMandant, a missing row or an exception returns an empty default address.
        /// </summary>
        public static Unternehmensadresse GetDatenUnternehmensAdresse(AAPMOMandant pMandant, bool pAufDBLesen = true)
        {
            Unternehmensadresse lUnternehmensadresse = new Unternehmensadresse();
            AAPMOMandant? lDBMandant = null;

            try
            {
                if (pMandant != null)
                {
                    if(pAufDBLesen)
                    {
                        using (var lContextApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                        {
                            AOApplikationContextCore.CheckDbConnectionOpen(lContextApplikation);

                            lDBMandant = AAPDBMandant.SelectOne(pContextApplikation: lContextApplikation,
                                                                pMandant: pMandant);

                        }
                    }
                    else
                    {
                        lDBMandant =  pMandant;
                    }
                    
                    
                    if (lDBMandant != null)
                    {
                        // The result is replaced only after the whole initializer has run,
                        // including GetKompletteAdresse and ConcatPostfach, so a throw partway
                        // through leaves the empty default to be returned. KompletteAdresse
                        // repeats the separate fields as one text block.
                        lUnternehmensadresse = new Unternehmensadresse()
                        {
                            KompletteAdresse = GetKompletteAdresse(lDBMandant),
                            Firmanname = lDBMandant.AAPMAFirmenname,
                            Zusatzzeile = lDBMandant.AAPMAFirmennameZusatz1,
                            Name = lDBMandant.AAPMAName,
                            Vorname = lDBMandant.AAPMAVorname,
                            Adresszusatz = lDBMandant.AAPMAZusatz,
                            Strasse = lDBMandant.AAPMAStrasse,
                            Postfach = AOUTools.ConcatPostfach(lDBMandant.AAPMAPostfach),
                            Plz = lDBMandant.AAPMAPlz,
                            Ort = lDBMandant.AAPMAOrt,
                            Land = lDBMandant.AAPMALandCD,
                            Logo = null,
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            return lUnternehmensadresse;
        }

        /// <summary>
        /// Builds an address block with one part per line, joined by Environment.NewLine, and skips
        /// empty or null parts so no blank lines appear. The order is company name, its Zusatz1,
        /// person name, AAPMAZusatz, street, Postfach, and finally Plz with Ort. Example:
        /// Firmenname "Alpha AG", Vorname "V", Name "N", Strasse "S 1", Plz "1000" and Ort "O" give
        /// four lines: "Alpha AG", "V N", "S 1" and "1000 O".
        /// </summary>
        private static string GetKompletteAdresse(AAPMOMandant pMandant)
        {
            string lKompletteAdresse = string.Empty;

            string lFirma = string.Empty;
            string lName = string.Empty;
            string lPlzOrt = string.Empty;

            try
            {
                if (pMandant != null)
                {
                    #region Unternehmen

                    if (!string.IsNullOrEmpty(pMandant.AAPMAFirmenname))
                    {
                        lFirma = pMandant.AAPMAFirmenname;
                    }

                    // Zusatz1 goes on its own line below the company name, or becomes the first
                    // line when the company name is empty.
                    if (!string.IsNullOrEmpty(pMandant.AAPMAFirmennameZusatz1))
                    {
                        if (!string.IsNullOrEmpty(lFirma))
                        {
                            lFirma += Environment.NewLine + pMandant.AAPMAFirmennameZusatz1;
                        }
                        else
                        {
                            lFirma = pMandant.AAPMAFirmennameZusatz1;
                        }
                    }

                    #endregion Unternehmen


                    #region Name

                    // The default order is Vorname, then Name, joined by one space; when only one
                    // of them is present, it stands alone.
                    if (!string.IsNullOrEmpty(pMandant.AAPMAVorname))
                    {
                        lName = pMandant.AAPMAVorname;
                    }

                    if (!string.IsNullOrEmpty(pMandant.AAPMAName))
                    {
                        if (!string.IsNullOrEmpty(lName))
                        {
                            lName += " " + pMandant.AAPMAName;
                        }
                        else
                        {
                            lName = pMandant.AAPMAName;
                        }
                    }

                    // The name order comes from the global GLMandantLohn setting. Value 2 rebuilds
                    // lName as Name, then Vorname, separated by a space, so "V N" becomes "N V".
                    // The value 0, any other value, a null setting or a null GLMandantLohn keep
                    // the default order.
                    if (AALGlobal.GLMandantLohn != null)
                    {
                        if (AALGlobal.GLMandantLohn.AMAMLDarstellungNameVorname != null)
                        {
                            if (AALGlobal.GLMandantLohn.AMAMLDarstellungNameVorname == 0) // Vorname Name
                            {
                            }
                            else if (AALGlobal.GLMandantLohn.AMAMLDarstellungNameVorname == 2) // Name, Vorname 
                            {
                                lName = string.Empty;

                                if (!string.IsNullOrEmpty(pMandant.AAPMAName))
                                {
                                    lName = pMandant.AAPMAName;
                                }

                                if (!string.IsNullOrEmpty(pMandant.AAPMAVorname))
                                {
                                    if (!string.IsNullOrEmpty(lName))
                                    {
                                        lName += " " + pMandant.AAPMAVorname;
                                    }
                                    else
                                    {
                                        lName = pMandant.AAPMAVorname;
                                    }
                                }
                            }
                        }
                    }

                    // The finished name line is appended to the block built so far; when there are
                    // no company lines, it becomes the first line.
                    if (!string.IsNullOrEmpty(lName))
                    {
                        if (!string.IsNullOrEmpty(lFirma))
                        {
                            lFirma += Environment.NewLine + lName;
                        }
                        else
                        {
                            lFirma = lName;
                        }
                    }

                    #endregion Name


                    if (!string.IsNullOrEmpty(pMandant.AAPMAZusatz))
                    {
                        if (!string.IsNullOrEmpty(lFirma))
                        {
                            lFirma += Environment.NewLine + pMandant.AAPMAZusatz;
                        }
                        else
                        {
                            lFirma = pMandant.AAPMAZusatz;
                        }
                    }


                    if (!string.IsNullOrEmpty(pMandant.AAPMAStrasse))
                    {
                        if (!string.IsNullOrEmpty(lFirma))
                        {
                            lFirma += Environment.NewLine + pMandant.AAPMAStrasse;
                        }
                        else
                        {
                            lFirma = pMandant.AAPMAStrasse;
                        }
                    }

                    // The emptiness check uses the stored Postfach value, but the line holds the
                    // result of ConcatPostfach.
                    if (!string.IsNullOrEmpty(pMandant.AAPMAPostfach))
                    {
                        if (!string.IsNullOrEmpty(lFirma))
                        {
                            lFirma += Environment.NewLine + AOUTools.ConcatPostfach(pMandant.AAPMAPostfach);
                        }
                        else
                        {
                            lFirma = AOUTools.ConcatPostfach(pMandant.AAPMAPostfach);
                        }
                    }

                    #region PLZ / Ort

                    // Plz and Ort share one line separated by a space, so "1000" and "O" give
                    // "1000 O"; either one alone forms the line.
                    if (!string.IsNullOrEmpty(pMandant.AAPMAPlz))
                    {
                        if (!string.IsNullOrEmpty(lPlzOrt))
                        {
                            lPlzOrt += "-" + pMandant.AAPMAPlz;
                        }
                        else
                        {
                            lPlzOrt = pMandant.AAPMAPlz;
                        }
                    }

                    if (!string.IsNullOrEmpty(pMandant.AAPMAOrt))
                    {
                        if (!string.IsNullOrEmpty(lPlzOrt))
                        {
                            lPlzOrt += " " + pMandant.AAPMAOrt;
                        }
                        else
                        {
                            lPlzOrt = pMandant.AAPMAOrt;
                        }
                    }

                    if (!string.IsNullOrEmpty(lPlzOrt))
                    {
                        if (!string.IsNullOrEmpty(lFirma))
                        {
                            lFirma += Environment.NewLine + lPlzOrt;
                        }
                        else
                        {
                            lFirma = lPlzOrt;
                        }
                    }

                    #endregion PLZ / Ort

                    // adresse zuweisen
                    lKompletteAdresse = lFirma;
                }
            }
            catch (Exception ex)
            {
                // On error the empty string is returned, because lKompletteAdresse is assigned
                // only after every part has been appended.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            return lKompletteAdresse;
        }
    }

}

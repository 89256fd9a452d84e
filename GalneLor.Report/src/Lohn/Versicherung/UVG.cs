/*
 * Produces report objects for the mandant's insurance contracts of a given year. One loader
 * handles records of type UVG and another type UVGZ, both fetched through
 * AMADBLOVersicherung.SelectAllReport. Each contract becomes a UVG or UVGZ object with a
 * VersicherungsAdresse built from the same record, plus a list holding one solution object per
 * detail row, mapped by the matching Versicherungsloesung class. VersicherungsAdresse joins name,
 * address lines and postal line into one multi-line string. All methods catch exceptions
 * themselves and log the base exception through AALGlobalLog, so callers get empty lists or
 * default objects instead of an exception.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GalneLor.Report.Lohn.Versicherung
{
    /// <summary>
    /// One UVG contract of the report. The Hoechstlohn fields start at 0 and become null only when
    /// the source record holds null.
    /// </summary>
    public class UVG
    {
        public UVG()
        {
            VersichererNr = string.Empty;
            Adresse = new VersicherungsAdresse();
            KundenNr = string.Empty;
            VertragsSubNr = string.Empty;
            HoechstlohnProJahrVon = new decimal();
            HoechstlohnProJahrBis = new decimal();
            ListeVersicherungsloesung = new List<UVGVersicherungsloesung>();
        }

        // Attribute
        public string VersichererNr { get; set; }
        public VersicherungsAdresse Adresse { get; set; }
        public string KundenNr { get; set; }
        public string VertragsSubNr { get; set; }
        public decimal? HoechstlohnProJahrVon { get; set; }
        public decimal? HoechstlohnProJahrBis { get; set; }
        public List<UVGVersicherungsloesung> ListeVersicherungsloesung { get; set; }

        /// <summary>
        /// A pJahr of 0 or below skips the database and returns an empty list. Otherwise each
        /// record SelectAllReport returns for that year and type UVG becomes one UVG entry, in the
        /// returned order. An exception ends the loop, leaving only the contracts added before it.
        /// </summary>
        public static List<UVG> GetDatenVersicherungUVG(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            List<UVG> returnValue = new List<UVG>();

            try
            {
                // Nur Objekte laden falls das Jahr gesetzt wurde
                if (pJahr > 0)
                {
                    List<AMAMOLOVersicherung> listVersicherung = new List<AMAMOLOVersicherung>();
                    listVersicherung = new List<AMAMOLOVersicherung>(AMADBLOVersicherung.SelectAllReport(pContextMandantLohn, pJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG));

                    // Datenobjekte hinzufügen
                    foreach (AMAMOLOVersicherung versicherung in listVersicherung)
                    {
                        UVG datenVersicherung = new UVG();
                        datenVersicherung.VersichererNr = versicherung.AMAVEVersichererNr;
                        // pAufDBLesen false reuses the loaded record for the address instead of
                        // reading it again for each contract.
                        datenVersicherung.Adresse = VersicherungsAdresse.GetDatenVersicherungsAdresse(pContextMandantLohn, versicherung, false);
                        datenVersicherung.KundenNr = versicherung.AMAVEKundenNr;
                        // VertragsSubNr is filled from AMAVEVertragsNr; the UVGZ loader puts the
                        // same source field into VertragsNr.
                        datenVersicherung.VertragsSubNr = versicherung.AMAVEVertragsNr;
                        datenVersicherung.HoechstlohnProJahrVon = versicherung.AMAVEUVGHoechstLohnVonProJahr;
                        datenVersicherung.HoechstlohnProJahrBis = versicherung.AMAVEUVGHoechstLohnBisProJahr;

                        // A null detail list leaves ListeVersicherungsloesung as the empty list
                        // created by the constructor, so the report always gets a list.
                        if (versicherung.AMAMOListVersicherungDetail != null)
                        {
                            // Alle Versicherungslösungen zuweisen
                            foreach (AMAMOLOVersicherungDetail versicherungDetail in versicherung.AMAMOListVersicherungDetail)
                            {
                                UVGVersicherungsloesung datenVersicherungloesung = new UVGVersicherungsloesung();
                                // The mapper never returns null. A null detail row still adds an
                                // entry holding the constructor defaults: empty strings and rates
                                // of 0.
                                datenVersicherungloesung = UVGVersicherungsloesung.GetDatenVersicherungloesungUVG(versicherungDetail);
                                datenVersicherung.ListeVersicherungsloesung.Add(datenVersicherungloesung);
                            }
                        }
                        returnValue.Add(datenVersicherung);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return returnValue;
        }
    }

    /// <summary>
    /// One detail row of a UVG contract. The three rates are nullable doubles that start at 0 and
    /// are null only when the detail row holds null.
    /// </summary>
    public class UVGVersicherungsloesung
    {
        public UVGVersicherungsloesung()
        {
            Betriebsteil = string.Empty;
            BUVAnsatzAG = 0;
            NBUVAnsatzAN = 0;
            NBUVAnsatzAG = 0;
            Bezeichnung = string.Empty;
        }

        //Attribute
        public string Betriebsteil { get; set; }
        public double? BUVAnsatzAG { get; set; }
        public double? NBUVAnsatzAN { get; set; }
        public double? NBUVAnsatzAG { get; set; }
        public string Bezeichnung { get; set; }

        public static UVGVersicherungsloesung GetDatenVersicherungloesungUVG(AMAMOLOVersicherungDetail pVersicherungDetail)
        {
            // Copies five fields of the detail row. With a null row or a caught exception, the
            // constructor defaults are returned.
            UVGVersicherungsloesung returnValue = new UVGVersicherungsloesung();

            try
            {
                if (pVersicherungDetail != null)
                {
                    // Datenobjekte hinzufügen
                    returnValue.Betriebsteil = pVersicherungDetail.AMAVEDUVGBetriebsteil;
                    returnValue.Bezeichnung = pVersicherungDetail.AMAVEDBeschreibung;
                    returnValue.BUVAnsatzAG = pVersicherungDetail.AMAVEDUVGBUVAnsatzAG;
                    returnValue.NBUVAnsatzAN = pVersicherungDetail.AMAVEDUVGNBUVAnsatzAN;
                    returnValue.NBUVAnsatzAG = pVersicherungDetail.AMAVEDUVGNBUVAnsatzAG;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return returnValue;
        }
    }

    /// <summary>
    /// One UVGZ contract. Unlike UVG it has no Hoechstlohn range on the contract; the wage bounds
    /// sit on each detail row as LohnAb and HoechstlohnBis.
    /// </summary>
    public class UVGZ
    {
        public UVGZ()
        {
            VersichererNr = string.Empty;
            Adresse = new VersicherungsAdresse();
            KundenNr = string.Empty;
            VertragsNr = string.Empty;
            ListeVersicherungsloesung = new List<UVGZVersicherungsloesung>();
        }

        // Attribute
        public string VersichererNr { get; set; }
        public VersicherungsAdresse Adresse { get; set; }
        public string KundenNr { get; set; }
        public string VertragsNr { get; set; }
        public List<UVGZVersicherungsloesung> ListeVersicherungsloesung { get; set; }

        /// <summary>
        /// Mirrors GetDatenVersicherungUVG but selects records of type UVGZ and maps their detail
        /// rows with UVGZVersicherungsloesung. A pJahr of 0 or below returns an empty list without
        /// a database read.
        /// </summary>
        public static List<UVGZ> GetDatenVersicherungUVGZ(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            List<UVGZ> returnValue = new List<UVGZ>();

            try
            {
                // Nur Objekte laden falls das Jahr gesetzt wurde
                if (pJahr > 0)
                {
                    List<AMAMOLOVersicherung> listVersicherung = new List<AMAMOLOVersicherung>();
                    listVersicherung = new List<AMAMOLOVersicherung>(AMADBLOVersicherung.SelectAllReport(pContextMandantLohn, pJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ));

                    // Datenobjekte hinzufügen
                    foreach (AMAMOLOVersicherung versicherung in listVersicherung)
                    {
                        UVGZ datenVersicherung = new UVGZ();
                        datenVersicherung.VersichererNr = versicherung.AMAVEVersichererNr;
                        datenVersicherung.Adresse = VersicherungsAdresse.GetDatenVersicherungsAdresse(pContextMandantLohn, versicherung, false);
                        datenVersicherung.KundenNr = versicherung.AMAVEKundenNr;
                        datenVersicherung.VertragsNr = versicherung.AMAVEVertragsNr;

                        // As in the UVG loader, a null detail list leaves the list empty, and
                        // every row, null or not, adds exactly one entry.
                        if (versicherung.AMAMOListVersicherungDetail != null)
                        {
                            // Alle Versicherungslösungen zuweisen
                            foreach (AMAMOLOVersicherungDetail versicherungDetail in versicherung.AMAMOListVersicherungDetail)
                            {
                                UVGZVersicherungsloesung datenVersicherungloesung = new UVGZVersicherungsloesung();
                                datenVersicherungloesung = UVGZVersicherungsloesung.GetDatenVersicherungloesungUVGZ(versicherungDetail);
                                datenVersicherung.ListeVersicherungsloesung.Add(datenVersicherungloesung);
                            }
                        }
                        returnValue.Add(datenVersicherung);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return returnValue;
        }
    }

    /// <summary>
    /// One UVGZ detail row: a code, the wage range LohnAb to HoechstlohnBis, and contributions
    /// split into BeitragMaenner and BeitragFrauen, taken from AMAVEDBeitragANMann and
    /// AMAVEDBeitragANFrau.
    /// </summary>
    public class UVGZVersicherungsloesung
    {
        public UVGZVersicherungsloesung()
        {
            UVGZCode = string.Empty;
            LohnAb = new decimal();
            HoechstlohnBis = new decimal();
            BeitragMaenner = 0;
            BeitragFrauen = 0;
            Bezeichnung = string.Empty;
        }

        //Attribute
        public string UVGZCode { get; set; }
        public decimal? LohnAb { get; set; }
        public decimal? HoechstlohnBis { get; set; }
        public double? BeitragMaenner { get; set; }
        public double? BeitragFrauen { get; set; }
        public string Bezeichnung { get; set; }

        public static UVGZVersicherungsloesung GetDatenVersicherungloesungUVGZ(AMAMOLOVersicherungDetail pVersicherungDetail)
        {
            // Same rule as GetDatenVersicherungloesungUVG: a null row or a caught exception
            // returns the constructor defaults.
            UVGZVersicherungsloesung returnValue = new UVGZVersicherungsloesung();

            try
            {
                if (pVersicherungDetail != null)
                {
                    // Datenobjekte hinzufügen
                    returnValue.UVGZCode = pVersicherungDetail.AMAVEDCode;
                    returnValue.Bezeichnung = pVersicherungDetail.AMAVEDBeschreibung;
                    returnValue.LohnAb = pVersicherungDetail.AMAVEDLohnAb;
                    returnValue.HoechstlohnBis = pVersicherungDetail.AMAVEDLohnBis;
                    returnValue.BeitragMaenner = pVersicherungDetail.AMAVEDBeitragANMann;
                    returnValue.BeitragFrauen = pVersicherungDetail.AMAVEDBeitragANFrau;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return returnValue;
        }
    }

    /// <summary>
    /// Address of an insurer. Unlike ArbeitsortAdresse it has a Name line and no Gemeinde fields,
    /// and Plz and Ort always come from the record's own text values.
    /// </summary>
    public class VersicherungsAdresse
    {
        public VersicherungsAdresse()
        {
            KompletteAdresse = string.Empty;
            Name = string.Empty;
            Adresszusatz = string.Empty;
            Strasse = string.Empty;
            Postfach = string.Empty;
            Land = string.Empty;
            Plz = string.Empty;
            Ort = string.Empty;
        }

        // Attribute
        public string KompletteAdresse { get; set; }
        public string Name { get; set; }
        public string Adresszusatz { get; set; }
        public string Strasse { get; set; }
        public string Postfach { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Land { get; set; }

        // Adresse ermitteln
        public static VersicherungsAdresse GetDatenVersicherungsAdresse(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOVersicherung pVersicherung, bool pAufDBLesen = true)
        {
            // Returns an all-empty VersicherungsAdresse for null input, a missing row or a caught
            // exception. With pAufDBLesen true, the passed object is only the key for SelectOne;
            // both loaders in this file pass false.
            VersicherungsAdresse returnValue = new VersicherungsAdresse();

            AMAMOLOVersicherung versicherung = null;

            try
            {
                if (pVersicherung != null)
                {
                    // Einzelnes Objekt aus der DB laden
                    if (pAufDBLesen)
                    {
                        versicherung = AMADBLOVersicherung.SelectOne(pContextMandantLohn, pVersicherung);
                    }
                    // oder das übergebene Objekt verwenden
                    else
                    {
                        versicherung = pVersicherung;
                    }

                    // The initializer assigns returnValue only after every value has been
                    // computed. GetKompletteAdresse catches its own errors, so a fault inside it
                    // yields an empty KompletteAdresse while the other fields are still set. An
                    // exception from ConcatPostfach leaves returnValue at the all-empty default.
                    if (versicherung != null)
                    {
                        // Daten zuweisen
                        returnValue = new VersicherungsAdresse()
                        {
                            KompletteAdresse = GetKompletteAdresse(versicherung),
                            Name = versicherung.AMAVEName,
                            Adresszusatz = versicherung.AMAVEZusatz,
                            Strasse = versicherung.AMAVEStrasse,
                            Postfach = Utilities.AOUTools.ConcatPostfach(versicherung.AMAVEPostfach),
                            Plz = versicherung.AMAVEPlz,
                            Ort = versicherung.AMAVEOrt,
                            Land = versicherung.AMAVELandCD
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return returnValue;
        }

        // Komplette Adresse wird hier zusammengesucht
        private static string GetKompletteAdresse(AMAMOLOVersicherung pVersicherung)
        {
            // Joins the non-empty parts with Environment.NewLine in this order: Name, Zusatz,
            // Strasse, Postfach, postal line. Empty parts are skipped, so no blank lines appear.
            // Returns an empty string for null input or after a caught exception.
            string returnValue = string.Empty;
            string adresse = string.Empty;
            string plzOrt = string.Empty;

            try
            {
                if (pVersicherung != null)
                {
                    // Name
                    if (!string.IsNullOrEmpty(pVersicherung.AMAVEName))
                    {
                        adresse = pVersicherung.AMAVEName;
                    }

                    // Adresszusatz
                    if (!string.IsNullOrEmpty(pVersicherung.AMAVEZusatz))
                    {
                        if (!string.IsNullOrEmpty(adresse))
                        {
                            adresse += Environment.NewLine + pVersicherung.AMAVEZusatz;
                        }
                        else
                        {
                            adresse = pVersicherung.AMAVEZusatz;
                        }
                    }

                    // Strasse
                    if (!string.IsNullOrEmpty(pVersicherung.AMAVEStrasse))
                    {
                        if (!string.IsNullOrEmpty(adresse))
                        {
                            adresse += Environment.NewLine + pVersicherung.AMAVEStrasse;
                        }
                        else
                        {
                            adresse = pVersicherung.AMAVEStrasse;
                        }
                    }

                    // Postfach
                    if (!string.IsNullOrEmpty(pVersicherung.AMAVEPostfach))
                    {
                        string strPostfach = Utilities.AOUTools.ConcatPostfach(pVersicherung.AMAVEPostfach);
                        if (!string.IsNullOrEmpty(adresse))
                        {
                            adresse += Environment.NewLine + strPostfach;
                        }
                        else
                        {
                            adresse = strPostfach;
                        }
                    }

                    // Plz
                    if (!string.IsNullOrEmpty(pVersicherung.AMAVELandCD) && !string.IsNullOrEmpty(pVersicherung.AMAVEPlz))
                    {
                        plzOrt = pVersicherung.AMAVELandCD;
                    }
                    // The hyphen is added only if a country code precedes the Plz; otherwise the
                    // postal line starts with the Plz itself.
                    if (!string.IsNullOrEmpty(pVersicherung.AMAVEPlz))
                    {
                        if (!string.IsNullOrEmpty(plzOrt))
                        {
                            plzOrt += "-" + pVersicherung.AMAVEPlz;
                        }
                        else
                        {
                            plzOrt = pVersicherung.AMAVEPlz;
                        }
                    }
                    if (!string.IsNullOrEmpty(pVersicherung.AMAVEOrt))
                    {
                        if (!string.IsNullOrEmpty(plzOrt))
                        {
                            plzOrt += " " + pVersicherung.AMAVEOrt;
                        }
                        else
                        {
                            plzOrt = pVersicherung.AMAVEOrt;
                        }
                    }

                    // PlzOrt zur Adresse zufügen
                    if (!string.IsNullOrEmpty(plzOrt))
                    {
                        // The postal line is always last. Example: Name "X", Strasse "Y" and the
                        // line above give three lines: "X", "Y", "CH-3000 Bern".
                        if (!string.IsNullOrEmpty(adresse))
                        {
                            adresse += Environment.NewLine + plzOrt;
                        }
                        else
                        {
                            adresse = plzOrt;
                        }
                    }
                    returnValue = adresse;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return returnValue;
        }
    }
}

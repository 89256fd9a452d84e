/*
 * Builds an employee's insurance data for a report. GetDatenMitarbeiterVersicherungen loads the
 * employee, or takes the one passed in, and takes its insurance memberships from the employee or
 * from the database. It then fills one section per insurance type in the order AHV, FAK, UVG,
 * UVGZ, KTG, BVG. For each membership it uses, it reads the insurer by the membership's own year
 * and insurer ID, and for UVG, UVGZ, KTG and BVG also the insurance detail. It copies insurer
 * numbers, names, codes and descriptions into the small holder classes below, which the report
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;

namespace GalneLor.Report.Lohn.Mitarbeiter
{
    /// <summary>
    /// An employee's insurance memberships for the report. AHV, FAK, UVG and BVG hold at most one
    /// insurer each (BVG also keeps a list), while UVGZ and KTG may hold several; all start empty
    /// so the report can bind without null checks.
    /// </summary>
    public class Versicherungen
    {
        /// <summary>
        /// BVG's own constructor also creates its detail list, so a fresh instance can take
        /// BVG.BVGVersicherungen.Add at once, as the method below relies on.
        /// </summary>
        public Versicherungen()
        {
            AHV = new VersicherungAHV();
            FAK = new VersicherungFAK();
            UVG = new VersicherungUVG();
            UVGZ = new List<VersicherungUVGZ>();
            KTG = new List<VersicherungKTG>();
            BVG = new VersicherungBVG();
        }

        /// <summary>
        /// Properties have public setters, so a caller can replace any of these; the method below
        /// works only on its own new instance.
        /// </summary>
        public VersicherungAHV AHV { get; set; }
        public VersicherungFAK FAK { get; set; }
        public VersicherungUVG UVG { get; set; }
        /// <summary>
        /// Entries come in the order the membership list yields them, one per membership whose
        /// insurer is found.
        /// </summary>
        public List<VersicherungUVGZ> UVGZ { get; set; }
        public List<VersicherungKTG> KTG { get; set; }
        public VersicherungBVG BVG { get; set; }

        /// <summary>
        /// Collects insurer data per insurance type. It never returns null: on a null employee, an
        /// employee not found or any exception, an empty Versicherungen is returned. An exception
        /// partway through throws away everything already gathered, because results go into a
        /// separate object that is only handed back at the end.
        /// </summary>
        public static Versicherungen GetDatenMitarbeiterVersicherungen(AOMandantLohnContextCore pContextMandantLohn, 
            int pKalenderJahr, AMAMOLOMitarbeiter pMitarbeiter, bool pAufDBLesen = true)
        {
            // This is the result if anything stops the work early; it is replaced only once every
            // section has been filled.
            Versicherungen aDatenVersicherungen = new Versicherungen();
            AMAMOLOMitarbeiter aMitarbeiter = null;
            List<AMAMOLOMitarbeiterVersicherung> aMitarbeiterVersicherungenListe = null;
            // One variable is shared by all sections and captured by each Where lambda. Every
            // query is enumerated, by FirstOrDefault, Any or foreach, before the next section
            // reassigns it, so each query filters by its own type. Storing a query and enumerating
            // it later would filter by whatever type was assigned last.
            int aVersicherungsArt = (int) AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.NichtDefiniert;
            AMAMOLOMitarbeiterVersicherung aMitarbeiterVersicherung = null;
            // This is reassigned by every insurer lookup below, and each section tests it for null
            // right after its own lookup, so one section never picks up another section's insurer.
            AMAMOLOVersicherung aVersicherung = new AMAMOLOVersicherung();

            try
            {
                // A null employee skips all work, and the empty object from the start is returned.
                if (pMitarbeiter != null)
                {
                    // With pAufDBLesen true, the passed employee only serves as the key for
                    // SelectOne, and the loaded record is used from here on.
                    if (pAufDBLesen == true)
                    {
                        // pAufDBLesen false skips the reload and uses the passed employee,
                        // including any insurance list it already carries.
                        aMitarbeiter = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, pMitarbeiter);
                    }
                    else
                    {
                        aMitarbeiter = pMitarbeiter;
                    }

                    // If SelectOne finds no employee, the result stays the empty object.
                    if (aMitarbeiter != null)
                    {
                        // Filled here and only assigned to the result at the very end, so a
                        // failure never returns a half-filled object.
                        Versicherungen aDatenVersicherungenTxt = new Versicherungen();
                        //Versicherungsdaten
                        if (aMitarbeiter.AMAMOListVersicherung != null)
                        {
                            // A non-null but empty list is used as it stands, with no database
                            // load. The result then has only the BVG flag taken from the employee,
                            // and every other section keeps its defaults.
                            aMitarbeiterVersicherungenListe = aMitarbeiter.AMAMOListVersicherung;
                        }
                        else
                        {
                            // Memberships are loaded by the employee ID and pKalenderJahr and
                            // copied into a new list, which is filtered once per insurance type
                            // below.
                            aMitarbeiterVersicherungenListe = new List<AMAMOLOMitarbeiterVersicherung>(AMADBLOMitarbeiterVersicherung.SelectAll(pContextMandantLohn, aMitarbeiter.AMAMIMitarbeiterID, pKalenderJahr));
                        }
                        //ahv
                        aVersicherungsArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHVALV;
                        // Only the first AHV membership is used; any further ones are ignored.
                        aMitarbeiterVersicherung = aMitarbeiterVersicherungenListe.Where(w => w.AMAMVVersicherungsArt == aVersicherungsArt).FirstOrDefault();
                        // With no AHV membership, AHV keeps its constructor defaults: empty
                        // strings and false flags. The wage year is then not read at all, so its
                        // flags are not copied even if one exists.
                        if (aMitarbeiterVersicherung != null)
                        {
                            // The insurer is looked up by the year and insurer ID taken from the
                            // membership, not by pKalenderJahr.
                            aVersicherung = AMADBLOVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOVersicherung() { AMAKJJahr = aMitarbeiterVersicherung.AMAKJJahr, AMAVEVersicherungID = aMitarbeiterVersicherung.AMAVEVersicherungID });
                            // If the insurer for the membership is not found, AHV also keeps its
                            // defaults, including the three flags.
                            if(aVersicherung != null)
                            {
                                if(aDatenVersicherungenTxt.AHV == null)
                                {
                                    aDatenVersicherungenTxt.AHV = new VersicherungAHV();
                                }
                                // The wage-year flags come from the requested calendar year
                                // pKalenderJahr. Without a wage
                                // year the three flags stay false.
                                AMAMOLOMitarbeiterLohnjahr aMitarbeiterLohnjahr = AMADBLOMitarbeiterLohnjahr.SelectEinLohnjahr(pContextMandantLohn, aMitarbeiter.AMAMIMitarbeiterID, 
                                    pKalenderJahr).FirstOrDefault();
                                if (aMitarbeiterLohnjahr != null)
                                {
                                    aDatenVersicherungenTxt.AHV.NichtAHV_pflichtig = aMitarbeiterLohnjahr.AMAMLJAHVSonderfall;
                                    aDatenVersicherungenTxt.AHV.NichtALV_pflichtig = aMitarbeiterLohnjahr.AMAMLJALVSonderfall;
                                    aDatenVersicherungenTxt.AHV.Verzicht_AHV_Freibetrag = aMitarbeiterLohnjahr.AMAMLJAHVFreibetragVerzicht;
                                }
                                // The insurer's number comes from AMAVEVersichererNr and its name
                                // from AMAVEName, as in every section below.
                                aDatenVersicherungenTxt.AHV.VersicherNummer = aVersicherung.AMAVEVersichererNr;
                                aDatenVersicherungenTxt.AHV.VersicherName = aVersicherung.AMAVEName;
                            }
                        }

                        //fak
                        aVersicherungsArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK;
                        // FAK takes only the first matching membership, like AHV, and reads no
                        // detail record.
                        aMitarbeiterVersicherung = aMitarbeiterVersicherungenListe.Where(w => w.AMAMVVersicherungsArt == aVersicherungsArt).FirstOrDefault();
                        // Without an FAK membership or insurer, FAK keeps its empty strings.
                        if (aMitarbeiterVersicherung != null)
                        {
                            aVersicherung = AMADBLOVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOVersicherung() { AMAKJJahr = aMitarbeiterVersicherung.AMAKJJahr, AMAVEVersicherungID = aMitarbeiterVersicherung.AMAVEVersicherungID });
                            if (aVersicherung != null)
                            {
                                if (aDatenVersicherungenTxt.FAK == null)
                                {
                                    aDatenVersicherungenTxt.FAK = new VersicherungFAK();
                                }
                                aDatenVersicherungenTxt.FAK.VersicherNummer = aVersicherung.AMAVEVersichererNr;
                                aDatenVersicherungenTxt.FAK.VersicherName = aVersicherung.AMAVEName;
                            }
                        }

                        //uvg
                        aVersicherungsArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG;
                        // UVG also takes only the first matching membership; any further UVG
                        // memberships are ignored.
                        aMitarbeiterVersicherung = aMitarbeiterVersicherungenListe.Where(w => w.AMAMVVersicherungsArt == aVersicherungsArt).FirstOrDefault();
                        if (aMitarbeiterVersicherung != null)
                        {
                            aVersicherung = AMADBLOVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOVersicherung() { AMAKJJahr = aMitarbeiterVersicherung.AMAKJJahr, AMAVEVersicherungID = aMitarbeiterVersicherung.AMAVEVersicherungID });
                            if (aVersicherung != null)
                            {
                                if (aDatenVersicherungenTxt.UVG == null)
                                {
                                    aDatenVersicherungenTxt.UVG = new VersicherungUVG();
                                }

                                // The coverage text is taken from the employee record and turned
                                // into printable text by the converter, using the current UI
                                // culture.
                                aDatenVersicherungenTxt.UVG.Versicherungsumfang = Convert.ToString(new AOLOUVGVersicherungsumfangDruckCodeToStringConverter().Convert(aMitarbeiter.AMAMIUVGVersicherungsumfang, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture));
                                // The number and name are set whether or not the detail lookup
                                // below finds anything.
                                aDatenVersicherungenTxt.UVG.VersicherNummer = aVersicherung.AMAVEVersichererNr;
                                aDatenVersicherungenTxt.UVG.VersicherName = aVersicherung.AMAVEName;

                                // The detail is found by year, insurer and detail ID; when it is
                                // missing, Betriebsteil stays empty but the insurer data is kept.
                                AMAMOLOVersicherungDetail aVersicherungDetail = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail() { 
                                    AMAKJJahr = aMitarbeiterVersicherung.AMAKJJahr, 
                                    AMAVEVersicherungID = aMitarbeiterVersicherung.AMAVEVersicherungID, 
                                    AMAVEDVersicherungDetailID = aMitarbeiterVersicherung.AMAVEDVersicherungDetailID 
                                });
                                 if(aVersicherungDetail != null)
                                {
                                    aDatenVersicherungenTxt.UVG.Betriebsteil = aVersicherungDetail.AMAVEDUVGBetriebsteil;
                                }
                            }
                        }

                        //uvgz
                        aVersicherungsArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ;
                        // Every UVGZ membership becomes its own entry; memberships whose insurer
                        // cannot be found are skipped, while a missing detail only leaves the code
                        // and description empty.
                        var aMitarbeiterVersicherunungenUVGZ = aMitarbeiterVersicherungenListe.Where(w => w.AMAMVVersicherungsArt == aVersicherungsArt);
                        // The query is enumerated twice, once by Any and once by foreach, and both
                        // happen before aVersicherungsArt is changed for KTG.
                        if (aMitarbeiterVersicherunungenUVGZ != null && aMitarbeiterVersicherunungenUVGZ.Any() == true)
                        {
                            // For example, with two UVGZ memberships whose second insurer is
                            // missing, the loop adds one entry, and the UVGZ list ends with a
                            // count of 1.
                            foreach (AMAMOLOMitarbeiterVersicherung aLoopMitarbeiterVersicherungUVGZ in aMitarbeiterVersicherunungenUVGZ)
                            {
                                aVersicherung = AMADBLOVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOVersicherung()
                                {
                                    AMAKJJahr = aLoopMitarbeiterVersicherungUVGZ.AMAKJJahr,
                                    AMAVEVersicherungID = aLoopMitarbeiterVersicherungUVGZ.AMAVEVersicherungID
                                });
                                if (aVersicherung != null)
                                {

                                    // A new object is made for each membership, so the entries in
                                    // the list are independent of each other.
                                    VersicherungUVGZ aDatenVersicherungUVGZ = new VersicherungUVGZ();

                                    aDatenVersicherungUVGZ.VersicherNummer = aVersicherung.AMAVEVersichererNr;
                                    aDatenVersicherungUVGZ.VersicherName = aVersicherung.AMAVEName;
                                    // The detail key joins the membership's year and insurer ID
                                    // with its detail ID, so two memberships of the same insurer
                                    // can yield different codes.
                                    AMAMOLOVersicherungDetail aVersicherungDetail = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail()
                                    {
                                        AMAKJJahr = aLoopMitarbeiterVersicherungUVGZ.AMAKJJahr,
                                        AMAVEVersicherungID = aLoopMitarbeiterVersicherungUVGZ.AMAVEVersicherungID,
                                        AMAVEDVersicherungDetailID = aLoopMitarbeiterVersicherungUVGZ.AMAVEDVersicherungDetailID
                                    });
                                    if (aVersicherungDetail != null)
                                    {
                                        // The code comes from AMAVEDCode and the description from
                                        // AMAVEDBeschreibung, in the same way for KTG and BVG.
                                        aDatenVersicherungUVGZ.UVGZ_Code = aVersicherungDetail.AMAVEDCode;
                                        aDatenVersicherungUVGZ.Versicherungsloesung = aVersicherungDetail.AMAVEDBeschreibung;
                                    }

                                    // The entry is added even when no detail was found; its code
                                    // and description then stay empty strings.
                                    aDatenVersicherungenTxt.UVGZ.Add(aDatenVersicherungUVGZ);


                                }
                            }
                        }

                        //ktg
                        aVersicherungsArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG;
                        // KTG works like UVGZ: one entry per membership whose insurer is found.
                        var aMitarbeiterVersicherunungenKTG = aMitarbeiterVersicherungenListe.Where(w => w.AMAMVVersicherungsArt == aVersicherungsArt);
                        // As with UVGZ, no KTG membership leaves the KTG list empty, not null.
                        if (aMitarbeiterVersicherunungenKTG != null && aMitarbeiterVersicherunungenKTG.Any() == true)
                        {
                            foreach (AMAMOLOMitarbeiterVersicherung aLoopMitarbeiterVersicherungKTG in aMitarbeiterVersicherunungenKTG)
                            {
                                aVersicherung = AMADBLOVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOVersicherung()
                                {
                                    AMAKJJahr = aLoopMitarbeiterVersicherungKTG.AMAKJJahr,
                                    AMAVEVersicherungID = aLoopMitarbeiterVersicherungKTG.AMAVEVersicherungID
                                });
                                // A KTG membership whose insurer is not found adds no entry, so
                                // the list can hold fewer entries than there are KTG memberships.
                                if (aVersicherung != null)
                                {
                                    VersicherungKTG aDatenVersicherungKTG = new VersicherungKTG();

                                    aDatenVersicherungKTG.VersicherNummer = aVersicherung.AMAVEVersichererNr;
                                    aDatenVersicherungKTG.VersicherName = aVersicherung.AMAVEName;
                                    AMAMOLOVersicherungDetail aVersicherungDetail = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail()
                                    {
                                        AMAKJJahr = aLoopMitarbeiterVersicherungKTG.AMAKJJahr,
                                        AMAVEVersicherungID = aLoopMitarbeiterVersicherungKTG.AMAVEVersicherungID,
                                        AMAVEDVersicherungDetailID = aLoopMitarbeiterVersicherungKTG.AMAVEDVersicherungDetailID
                                    });
                                    if (aVersicherungDetail != null)
                                    {
                                        aDatenVersicherungKTG.KTG_Code = aVersicherungDetail.AMAVEDCode;
                                        aDatenVersicherungKTG.Versicherungsloesung = aVersicherungDetail.AMAVEDBeschreibung;
                                    }

                                    // For example, three KTG memberships with all insurers found
                                    // but one detail missing give three entries, and one of them
                                    // has an empty KTG_Code and Versicherungsloesung.
                                    aDatenVersicherungenTxt.KTG.Add(aDatenVersicherungKTG);

                                }
                            }
                        }

                        //bvg
                        if (aDatenVersicherungenTxt.BVG == null)
                        {
                            // This creates a BVG block only if the property was set to null; the
                            // flag below and the Add calls later need a non-null BVG.
                            aDatenVersicherungenTxt.BVG = new VersicherungBVG();
                        }
                        // This flag is set from the employee even when there is no BVG membership,
                        // so the BVG block is always filled.
                        aDatenVersicherungenTxt.BVG.NichtBVG_unterstellt_versichert = aMitarbeiter.AMAMINichtBVGUnterstellt;

                        // From here BVG follows the UVGZ pattern, except that the entries go into
                        // the nested BVGVersicherungen list.
                        aVersicherungsArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG;
                        // Each BVG membership adds a detail entry to BVGVersicherungen, in the
                        // order the list holds them.
                        var aMitarbeiterVersicherunungenBVG = aMitarbeiterVersicherungenListe.Where(w => w.AMAMVVersicherungsArt == aVersicherungsArt);
                        // No BVG membership leaves BVGVersicherungen empty while the flag above is
                        // still set.
                        if (aMitarbeiterVersicherunungenBVG != null && aMitarbeiterVersicherunungenBVG.Any() == true)
                        {
                            foreach (AMAMOLOMitarbeiterVersicherung aLoopMitarbeiterVersicherungBVG in aMitarbeiterVersicherunungenBVG)
                            {
                                aVersicherung = AMADBLOVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOVersicherung()
                                {
                                    AMAKJJahr = aLoopMitarbeiterVersicherungBVG.AMAKJJahr,
                                    AMAVEVersicherungID = aLoopMitarbeiterVersicherungBVG.AMAVEVersicherungID
                                });
                                if (aVersicherung != null)
                                {
                                    // Each detail entry starts with empty strings, so a missing
                                    // detail record leaves BVG_Code and Versicherungsloesung
                                    // empty.
                                    VersicherungBVGDetail aDatenVersicherungBVG = new VersicherungBVGDetail();

                                    aDatenVersicherungBVG.VersicherNummer = aVersicherung.AMAVEVersichererNr;
                                    aDatenVersicherungBVG.VersicherName = aVersicherung.AMAVEName;
                                    AMAMOLOVersicherungDetail aVersicherungDetail = AMADBLOVersicherungDetail.SelectOne(pContextMandantLohn, new AMAMOLOVersicherungDetail()
                                    {
                                        AMAKJJahr = aLoopMitarbeiterVersicherungBVG.AMAKJJahr,
                                        AMAVEVersicherungID = aLoopMitarbeiterVersicherungBVG.AMAVEVersicherungID,
                                        AMAVEDVersicherungDetailID = aLoopMitarbeiterVersicherungBVG.AMAVEDVersicherungDetailID
                                    });
                                    if (aVersicherungDetail != null)
                                    {
                                        aDatenVersicherungBVG.BVG_Code = aVersicherungDetail.AMAVEDCode;
                                        aDatenVersicherungBVG.Versicherungsloesung = aVersicherungDetail.AMAVEDBeschreibung;
                                    }

                                    // For example, two BVG memberships with both insurers found
                                    // add two entries. If the lookup for the second throws, the
                                    // exception ends the method before this point and the whole
                                    // result is lost.
                                    aDatenVersicherungenTxt.BVG.BVGVersicherungen.Add(aDatenVersicherungBVG);
                                }
                            }
                        }

                        // This is the only place where the gathered data replaces the empty
                        // result.
                        aDatenVersicherungen = aDatenVersicherungenTxt;
                    }
                }
            }
            catch (Exception exc)
            {
                // The exception is logged, and the empty object created at the start is returned.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exc.GetBaseException().ToString());
            }

            // The caller gets either the fully filled object or the constructor-built empty one,
            // and never null.
            return aDatenVersicherungen;
        }
    }

    /// <summary>
    /// Its values are set only when an AHV membership and its insurer are found. The three flags
    /// also need a wage year for pKalenderJahr.
    /// </summary>
    public class VersicherungAHV
    {
        public VersicherungAHV()
        {
            VersicherNummer = string.Empty;
            VersicherName = string.Empty;
            NichtAHV_pflichtig = false;
            NichtALV_pflichtig = false;
            Verzicht_AHV_Freibetrag = false;
        }

        public string VersicherNummer { get; set; }
        public string VersicherName { get; set; }
        public bool NichtAHV_pflichtig { get; set; }
        public bool NichtALV_pflichtig { get; set; }
        public bool Verzicht_AHV_Freibetrag { get; set; }
    }

    /// <summary>
    /// This holds only the insurer's number and name, taken from the first FAK membership whose
    /// insurer is found.
    /// </summary>
    public class VersicherungFAK
    {
        public VersicherungFAK()
        {
            VersicherNummer = string.Empty;
            VersicherName = string.Empty;
        }

        public string VersicherNummer { get; set; }
        public string VersicherName { get; set; }
    }

    /// <summary>
    /// Number, name and Versicherungsumfang are filled whenever the UVG insurer is found, while
    /// Betriebsteil also needs the detail record.
    /// </summary>
    public class VersicherungUVG
    {
        public VersicherungUVG()
        {
            VersicherNummer = string.Empty;
            VersicherName = string.Empty;
            Betriebsteil = string.Empty;
            Versicherungsumfang = string.Empty;
        }

        public string VersicherNummer { get; set; }
        public string VersicherName { get; set; }
        public string Betriebsteil { get; set; }
        public string Versicherungsumfang { get; set; }
    }
    /// <summary>
    /// One instance exists per UVGZ membership whose insurer was found. UVGZ_Code and
    /// Versicherungsloesung come from the detail record's code and description and stay empty
    /// without one.
    /// </summary>
    public class VersicherungUVGZ
    {
        public VersicherungUVGZ()
        {
            VersicherNummer = string.Empty;
            VersicherName = string.Empty;
            UVGZ_Code = string.Empty;
            Versicherungsloesung = string.Empty;
        }

        public string VersicherNummer { get; set; }
        public string VersicherName { get; set; }
        public string UVGZ_Code { get; set; }
        public string Versicherungsloesung { get; set; }
    }
    /// <summary>
    /// One instance exists per KTG membership whose insurer was found. KTG_Code and
    /// Versicherungsloesung are filled from the detail record, as in VersicherungUVGZ.
    /// </summary>
    public class VersicherungKTG
    {

        public VersicherungKTG()
        {
            VersicherNummer = string.Empty;
            VersicherName = string.Empty;
            KTG_Code = string.Empty;
            Versicherungsloesung = string.Empty;
        }
        public string VersicherNummer { get; set; }
        public string VersicherName { get; set; }
        public string KTG_Code { get; set; }
        public string Versicherungsloesung { get; set; }
    }

    /// <summary>
    /// Holds the employee-level flag for not being subject to BVG, plus one detail entry for each
    /// BVG membership found.
    /// </summary>
    public class VersicherungBVG
    {
        /// <summary>
        /// Callers that add details need this list; setting BVGVersicherungen to null would make
        /// the Add call in GetDatenMitarbeiterVersicherungen throw, and that throw is caught there
        /// and yields an empty result.
        /// </summary>
        public VersicherungBVG()
        {
            NichtBVG_unterstellt_versichert = false;
            BVGVersicherungen = new List<VersicherungBVGDetail>();
        }

        public bool NichtBVG_unterstellt_versichert { get; set; }
        public List<VersicherungBVGDetail> BVGVersicherungen { get; set; }
    }

    /// <summary>
    /// One instance exists per BVG membership whose insurer was found, filled the same way as the
    /// UVGZ and KTG entries but kept inside VersicherungBVG.
    /// </summary>
    public class VersicherungBVGDetail
    {
        public VersicherungBVGDetail()
        {
            VersicherNummer = string.Empty;
            VersicherName = string.Empty;
            BVG_Code = string.Empty;
            Versicherungsloesung = string.Empty;
        }

        public string VersicherNummer { get; set; }
        public string VersicherName { get; set; }
        public string BVG_Code { get; set; }
        public string Versicherungsloesung { get; set; }
    }
}

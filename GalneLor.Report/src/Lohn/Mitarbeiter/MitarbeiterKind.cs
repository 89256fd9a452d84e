/*
 * Turns an employee's child records into display rows for payroll reports. GetDatenMitarbeiterKind
 * works out which employee object to use and which child list to read. It then passes each child
 * through MitarbeiterKindNachbearbeiten, which decodes coded fields and looks up canton and state
 * names in the system database. Any child that fails to map is skipped rather than aborting the
 * list.
 */
using System.Diagnostics;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;

namespace GalneLor.Report.Lohn.Mitarbeiter;

public class MitarbeiterKind
{
    /// <summary>
    /// Strings start empty and dates start null, so a child with missing source data still gives
    /// printable fields.
    /// </summary>
    public MitarbeiterKind()
    {
        Name = string.Empty;
        Vorname = string.Empty;
        Geburtsdatum = null;
        Geschlecht = string.Empty;
        WohnkantonKuerzel = string.Empty;
        Wohnkanton = string.Empty;
        Staatsangehoerigkeit = string.Empty;
        StaatsangehoerigkeitKuerzel = string.Empty;
        Sozialversicherungsnummer = string.Empty;
        Familienstatus = string.Empty;
        KinderzulageAb = null;
        KinderzulageBis = null;
        AusbildungszulageAb = null;
        AusbildungszulageBis = null;
    }

    public string Name { get; set; }
    public string Vorname { get; set; }
    public DateTime? Geburtsdatum { get; set; }
    public string Geschlecht { get; set; }
    public string WohnkantonKuerzel { get; set; }
    public string Wohnkanton { get; set; }
    public string StaatsangehoerigkeitKuerzel { get; set; }
    public string Staatsangehoerigkeit { get; set; }
    public string Sozialversicherungsnummer { get; set; }
    public string Familienstatus { get; set; }
    public DateTime? KinderzulageAb { get; set; }
    public DateTime? KinderzulageBis { get; set; }
    public DateTime? AusbildungszulageAb { get; set; }
    public DateTime? AusbildungszulageBis { get; set; }



    /// <summary>
    /// Mitarbeiter
    /// </summary>
    public static List<MitarbeiterKind> GetDatenMitarbeiterKind(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter, bool pAufDBLesen = true)
    {
        // The result is always a list, possibly empty, even when pMitarbeiter is null or an error
        // occurs.
        List<MitarbeiterKind> result = new List<MitarbeiterKind>();
        List<AMAMOLOMitarbeiterKind>? lstMitarbeiterKind = null;
        AMAMOLOMitarbeiter? lstMitarbeiter = null;

        try
        {
            if (pMitarbeiter != null)
            {
                // True re-reads the employee through AMADBLOMitarbeiter.SelectOne. False uses the
                // passed object as it is, including any children already attached to it.
                if (pAufDBLesen)
                {
                    lstMitarbeiter = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, pMitarbeiter);
                }
                else
                {
                    lstMitarbeiter = pMitarbeiter;
                }

                if (lstMitarbeiter != null)
                {
                    // An already loaded child collection is used as is, even when it is empty.
                    // Only a null collection triggers AMADBLOMitarbeiterKind.SelectAll. For
                    // example, an employee with an empty loaded list yields no rows and no
                    // database query.
                    if (lstMitarbeiter.AMAMOListKinder != null)
                    {
                        lstMitarbeiterKind = new List<AMAMOLOMitarbeiterKind>(lstMitarbeiter.AMAMOListKinder);
                    }
                    else
                    {
                        lstMitarbeiterKind = new List<AMAMOLOMitarbeiterKind>(AMADBLOMitarbeiterKind.SelectAll(pContextMandantLohn, lstMitarbeiter));
                    }


                    if (lstMitarbeiterKind != null)
                    {
                        foreach (var mitarbeiterKind in lstMitarbeiterKind)
                        {
                            // MitarbeiterKindNachbearbeiten returns null for a null entry or when
                            // its own mapping fails, so such children are left out.
                            var mitarbeiterKindBearbeitet = MitarbeiterKindNachbearbeiten(mitarbeiterKind);

                            if (mitarbeiterKindBearbeitet != null)
                            {
                                result.Add(mitarbeiterKindBearbeitet);
                            }
                        }
                    }
                }

            }
        }
        catch (Exception error)
        {
            // Children mapped before the exception stay in the returned list, so the result can be
            // partial.
            AALGlobalLog.Write(TraceLevel.Error, error.GetBaseException().ToString(), true, "");
        }

        return result;
    }

    /// <summary>
    /// MiterbeiterKind wird mit passenden Kantonnamen und Staatsangehörigkeit etc ausgefüllt
    /// </summary>
    public static MitarbeiterKind? MitarbeiterKindNachbearbeiten(AMAMOLOMitarbeiterKind pMitarbeiterKind)
    {
        // Stays null when the input is null or any step throws. The list builder relies on this to
        // skip the child.
        MitarbeiterKind? result = null;

        try
        {
            if (pMitarbeiterKind != null)
            {
                MitarbeiterKind mitarbeiterKind = new MitarbeiterKind();

                mitarbeiterKind.Name = pMitarbeiterKind.AMAMKName;
                mitarbeiterKind.Vorname = pMitarbeiterKind.AMAMKVorname;
                mitarbeiterKind.Geburtsdatum = pMitarbeiterKind.AMAMKGeburtsdatum;

                // Codes of zero or below leave Geschlecht empty. Positive codes are turned into
                // text by the converter, using the current culture.
                if (pMitarbeiterKind.AMAMKGeschlecht > 0)
                {
                    mitarbeiterKind.Geschlecht = Convert.ToString(new AOLOGeschlechtCodeToStringConverter().Convert(pMitarbeiterKind.AMAMKGeschlecht, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture))!;
                }


                // A system-database context is opened per child and disposed when the block ends.
                // Canton and state names are then read in the language from the user
                // configuration.
                using (AOSystemContextCore ctxSys = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString))
                {
                    AOSystemContextCore.CheckDbConnectionOpen(ctxSys);
                    // The short code is always copied. The full canton name is set only when the
                    // code is non-empty and the lookup finds an entry, so an unknown code gives a
                    // code with an empty name.
                    mitarbeiterKind.WohnkantonKuerzel = pMitarbeiterKind.AMAMKWohnkantonCD;

                    if (!string.IsNullOrEmpty(pMitarbeiterKind.AMAMKWohnkantonCD))
                    {
                        var kantonCD = new ASYMOKantone
                        {
                            ASYKAKantonCode = pMitarbeiterKind.AMAMKWohnkantonCD,
                        };

                        var kanton = ASYDBKantone.SelectOneFromListOrDB(ctxSys, kantonCD, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                        if (kanton != null)
                        {
                            mitarbeiterKind.Wohnkanton = kanton.ASYKABezeichnung;
                        }
                    }

                    // Same rule as the canton: the code is kept, and the name is filled only when
                    // the lookup succeeds.
                    mitarbeiterKind.StaatsangehoerigkeitKuerzel = pMitarbeiterKind.AMAMKStaatsangehoerigkeitCD;

                    if (!string.IsNullOrEmpty(pMitarbeiterKind.AMAMKStaatsangehoerigkeitCD))
                    {
                        var staatsangehoerigkeitCD = new ASYMOStaaten
                        {
                            ASYSTStaatCode = pMitarbeiterKind.AMAMKStaatsangehoerigkeitCD,
                        };

                        var staat = ASYDBStaaten.SelectOneFromListOrDB(ctxSys, staatsangehoerigkeitCD, AALGlobal.GLBenutzerKonfigurationen.Sprache);

                        if (staat != null)
                        {
                            mitarbeiterKind.Staatsangehoerigkeit = staat.ASYSTBezeichnung;
                        }
                    }

                    // When the number is flagged as unknown, the resource text replaces it and the
                    // stored number is ignored. Otherwise the stored number is formatted by
                    // AOUTools.SozialversicherungsNrFormat.
                    if (pMitarbeiterKind.AMAMKVersicherungsNrUnbekannt)
                    {
                        mitarbeiterKind.Sozialversicherungsnummer = Resources.Resources.AOResource.TXT_Nummer_Unbekannt;
                    }
                    else
                    {
                        mitarbeiterKind.Sozialversicherungsnummer = AOUTools.SozialversicherungsNrFormat(pMitarbeiterKind.AMAMKSozialversicherungsNr);
                    }

                    mitarbeiterKind.KinderzulageAb = pMitarbeiterKind.AMAMKKinderZulagenStart;
                    mitarbeiterKind.KinderzulageBis = pMitarbeiterKind.AMAMKKinderZulagenEnde;

                    mitarbeiterKind.AusbildungszulageAb = pMitarbeiterKind.AMAMKAusbildungsZulagenStart;
                    mitarbeiterKind.AusbildungszulageBis = pMitarbeiterKind.AMAMKAusbildungsZulagenEnde;

                    // Like Geschlecht, a status code of zero or below leaves Familienstatus empty.
                    if (pMitarbeiterKind.AMAMKFamilienstatus > 0)
                    {
                        mitarbeiterKind.Familienstatus = Convert.ToString(new AOLOFamilienstatusCodeToStringConverter().Convert(pMitarbeiterKind.AMAMKFamilienstatus, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture))!;
                    }


                    // Assigned only after every field is set, so an exception earlier in the block
                    // still returns null.
                    result = mitarbeiterKind;

                }
            }
        }
        catch (Exception error)
        {
            AALGlobalLog.Write(TraceLevel.Error, error.GetBaseException().ToString(), true, "");
        }
        return result;
    }

}

using GalneLor.Global;

namespace GalneLor.Lohn.Viewgen.Shared;

/// <summary>
/// The members of AOLOViewgenShared the ELM code calls besides those in AOLOViewgenShared.cs:
/// the GUID body, the cut of an institution reference, the employee number of the declaration
/// ("Personalnummer||MitarbeiterID", read back by AOLOViewgen.GetIDAusPersonalNrString) and the
/// Viewgen report language.
/// </summary>
public static partial class AOLOViewgenShared
{
    private const string IDRefPrefix = "AGO_K";
    private const string PersNrTrennzeichen = "||";

    private static string GeneratorGuid()
    {
        return Guid.NewGuid().ToString().ToUpperInvariant();
    }

    /// <summary>
    /// Takes the prefix of IDRefConcat off again ("AGO_K12" gives "12").
    /// </summary>
    public static string IDRefCut(string pIDRef)
    {
        if (!string.IsNullOrEmpty(pIDRef) && pIDRef.StartsWith(IDRefPrefix))
            return pIDRef.Substring(IDRefPrefix.Length);
        return pIDRef;
    }

    /// <summary>
    /// Employee number of the declaration: personnel number and employee ID, e.g. "17||122".
    /// </summary>
    public static string ConcatPersNrUndID(int pPersonalnummer, int pMitarbeiterID)
    {
        return pPersonalnummer.ToString() + PersNrTrennzeichen + pMitarbeiterID.ToString();
    }

    /// <summary>
    /// The personnel number in front of "||" of an employee number made by ConcatPersNrUndID;
    /// null when it is missing or not a number.
    /// </summary>
    public static int? GetPersNrAusPersonalNrString(string pPersonalNrUndID)
    {
        if (string.IsNullOrEmpty(pPersonalNrUndID))
            return null;

        string lNumString = pPersonalNrUndID.Split(new[] { PersNrTrennzeichen }, StringSplitOptions.None)[0];
        if (!string.IsNullOrEmpty(lNumString) && AALGlobal.IsNumeric(lNumString))
            return Convert.ToInt32(lNumString);
        return null;
    }

    /// <summary>
    /// Language of the Viewgen reports from the user's language (as the ELM request context:
    /// fr-CH, it-CH, en-US, else German).
    /// </summary>
    public static Brirelio.Elm.Viewgen.Shared.Language GetViewgenSprache()
    {
        switch (AALGlobal.GLBenutzerKonfigurationen.Sprache)
        {
            case "fr-CH":
                return Brirelio.Elm.Viewgen.Shared.Language.fr;
            case "it-CH":
                return Brirelio.Elm.Viewgen.Shared.Language.it;
            case "en-US":
                return Brirelio.Elm.Viewgen.Shared.Language.en;
            default:
                return Brirelio.Elm.Viewgen.Shared.Language.de;
        }
    }
}

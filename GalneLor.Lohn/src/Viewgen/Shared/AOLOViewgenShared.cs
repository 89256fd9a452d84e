/*
 * Builds identifier strings by wrapping a generated value in braces or adding fixed prefixes to
 * references.
 */
namespace GalneLor.Lohn.Viewgen.Shared;

public static partial class AOLOViewgenShared
{
    public static string SetGuid()
    {
        return "{" + GeneratorGuid() + "}";
    }

    public static string IDRefConcat(string pIDRef)
    {
        // A null pIDRef concatenates as empty, giving only the prefix.
        return "AGO_K" + pIDRef;
    }

    public static string IDRefQSTKantonConcat(string pIDRef)
    {
        return "AGO_QST_" + pIDRef;
    }

}

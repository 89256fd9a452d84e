// Written from the callers (the report dialogs' employee lists, e.g. WIAuswLohnkontoViewModel).
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Lohn;

public static partial class AOLOTools
{
    /// <summary>
    /// Grid sort positions of the employee columns from the client's standard sorting
    /// (AMAMLStandardSortierung): by personnel number it sorts personnel number, name, first name;
    /// otherwise name, first name, personnel number.
    /// </summary>
    public static AALStrukStandardSortierung SetSortIndexStandardSortierung()
    {
        AALStrukStandardSortierung result = new AALStrukStandardSortierung();
        if (AALGlobal.GLMandantLohn?.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
        {
            result.SortIndexPeronalNr = 0;
            result.SortIndexName = 1;
            result.SortIndexVorname = 2;
        }
        else
        {
            result.SortIndexName = 0;
            result.SortIndexVorname = 1;
            result.SortIndexPeronalNr = 2;
        }
        return result;
    }
}

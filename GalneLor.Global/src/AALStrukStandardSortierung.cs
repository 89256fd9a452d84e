/*
 * Holds three integer sort indexes, SortIndexPeronalNr, SortIndexName and SortIndexVorname, each
 * starting at -1.
 */
namespace GalneLor.Global
{
    public class AALStrukStandardSortierung
    {

        public AALStrukStandardSortierung()
        {
            SortIndexPeronalNr = -1;
            SortIndexName = -1;
            SortIndexVorname = -1;
        }

        public int SortIndexPeronalNr { get; set; }
        public int SortIndexName { get; set; }
        public int SortIndexVorname { get; set; }

    }
}

namespace GalneLor.Lohn;

public partial class UCLohndatenViewModel
{
    /// <summary>
    /// Why a payslip row of the overview can or cannot be deleted (hidden column "Loeschinfo").
    /// </summary>
    private enum InfoLoeschbarCode
    {
        OK = 0,
        LohnlaufFreigegeben = 10,
        MitarbeiterNichtMutierbar = 20,
        MitarbeiterLohnabrechnungNichtGeloscht = 30,
        Nicht_geloescht_da_Auszahlungs_Status_i_O = 40,
    }

    /// <summary>
    /// Column positions in the overview table: the 11 fixed columns (Status ... Loeschinfo) come
    /// first; the net-deduction totals take the next fixed places and the other wage types are
    /// sorted by number from KeineTotalSpalte on.
    /// </summary>
    private enum TotalSpaltenindexCode
    {
        KeineTotalSpalte = 11,
        Status = 11,
        BVG = 12,
        QST = 13,
    }
}

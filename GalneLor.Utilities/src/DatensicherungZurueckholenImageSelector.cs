/*
 * Icon choice for the restore tree, using the restore info types for the all-clients and client
 * rows and the backup-creation types for module and period rows, so both trees show the same icons
 * per level.
 */
using GalneLor.Resources;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using GalneLor.Global;
using GalneLor.Resources.Resources;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Die entsprechende Icons für den entsprechenden Zeilen anzeigen.
    /// </summary>
    public class DatensicherungZurueckholenImageSelector : TreeListNodeImageSelector
    {
        public override System.Windows.Media.ImageSource Select(TreeListRowData rowData)
        {
            System.Windows.Media.ImageSource rImage = null;

            if (rowData.Row is AALStrukDatensicherungZurueckHolenInfoMandantAlle)
                rImage = AOUImgResources.ImgOK;
            else if (rowData.Row is AALStrukDatensicherungZurueckHolenInfoMandant)
                rImage = AOUImgResources.ImgUnternehmen;
            else if (rowData.Row is AALStrukDatensicherungErstellenAuswahlModul)
            {
                AALStrukDatensicherungErstellenAuswahlModul asm = rowData.Row as AALStrukDatensicherungErstellenAuswahlModul;
                // Modules other than Kontenplan and Lohnverarbeitung, and rows of any unlisted
                // type, get no icon.
                if (asm.Modul == AALGlobal.AALModul.Kontenplan)
                    rImage = AOUImgResources.ImgKontenplan;
                else if (asm.Modul == AALGlobal.AALModul.Lohnverarbeitung)
                    rImage = AOUImgResources.ImgLohnverarbeitung;
            }
            else if (rowData.Row is AALStrukDatensicherungErstellenAuswahlFibuPeriode)
                rImage = AOUImgResources.ImgKalenderJahr;
            return rImage;
        }
    }

}

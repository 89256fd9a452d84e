/*
 * Picks the row icon in the backup-creation tree from the row object's type: the all-clients,
 * client, module and period levels each get their own image from AOUImgResources, and module rows
 * are further split by their AALModul value.
 */
using GalneLor.Global;
using GalneLor.Resources.Resources;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using System.Windows;
using System.Windows.Controls;

/// <summary>
/// Namespace -ASUtilities-
/// </summary>
namespace GalneLor.Utilities
{
    /// <summary>
    /// Die entsprechende Icons für den entsprechenden Zeilen anzeigen.
    /// </summary>
    public class DatensicherungErstellenImageSelector : TreeListNodeImageSelector
    {
        public override System.Windows.Media.ImageSource Select(TreeListRowData rowData)
        {
            System.Windows.Media.ImageSource rImage = null;

            if (rowData.Row is AALStrukDatensicherungErstellenAuswahlMandantAlle)
                rImage = AOUImgResources.ImgOK;
            else if (rowData.Row is AALStrukDatensicherungErstellenAuswahlMandant)
                rImage = AOUImgResources.ImgUnternehmen;
            else if (rowData.Row is AALStrukDatensicherungErstellenAuswahlModul)
            {
                AALStrukDatensicherungErstellenAuswahlModul asm = rowData.Row as AALStrukDatensicherungErstellenAuswahlModul;
                // Only Kontenplan and Lohnverarbeitung modules get an icon; other modules, like
                // unrecognised row types, return null and show no image.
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

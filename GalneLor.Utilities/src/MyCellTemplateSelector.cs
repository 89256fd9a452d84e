/*
 * Chooses a DevExpress grid cell template from the cell's value: one exact value gets
 * EingabeCellStyle, every other non-null value gets GesperrtCellStyle, and null values or non-grid
 * items use the default selection.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace GalneLor.Utilities
{

    /// <summary>
    /// Den dementsprechende CellStyle sezlektieren.
    /// </summary>
    public class MyCellTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var cell = item as GridCellData;
            var element = container as FrameworkElement;
            if (cell != null && element != null)
            {
                if (cell.Value == null)
                    return base.SelectTemplate(item, container);
                // The check compares text in the current culture, so a decimal 6000m gives "6000"
                // and gets the other template; FindResource throws if the key is missing.
                if (cell.Value.ToString() == "6000.00")
                {
                    return (DataTemplate)element.FindResource("EingabeCellStyle");
                }
                else
                {
                    return (DataTemplate)element.FindResource("GesperrtCellStyle");
                }
            }
            else
            {
                return base.SelectTemplate(item, container);
            }
        }
    }
}

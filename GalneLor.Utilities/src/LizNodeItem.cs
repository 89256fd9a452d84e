using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media.Imaging;
using GalneLor.Global;
using GalneLor.Global.Lizenzierung.V01;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Tree node for the license view: a license at the top level, entries under it in Items, each
    /// with up to three images that are hidden unless made visible.
    /// </summary>
    public class LizNodeItem
    {
        /// <summary>
        /// The numeric values leave gaps between levels, so any new level must keep its place in
        /// that order.
        /// </summary>
        public enum EnumLizNodeItemLevel
        {
            NichtDefiniert = 0,
            Lizenz = 10,
            UnterEinerLizenz = 20,
        };

        #region Propertys

        /// <summary>
        /// Optionale Sortierordnung
        /// </summary>
        public int? NodeSort { get; set; }

        /// <summary>
        /// Node Level
        /// </summary>
        public EnumLizNodeItemLevel NodeLevel { get; set; }

        /// <summary>
        /// Node Image
        /// </summary>
        public System.Windows.Media.ImageSource NodeImage { get; set; }

        /// <summary>
        /// Node Image Visibility
        /// </summary>
        public System.Windows.Visibility NodeImageVisibility { get; set; }

        /// <summary>
        /// Node Image Tooltip Text
        /// </summary>
        public string NodeImageTooltipText { get; set; }

        /// <summary>
        /// Node Text
        /// </summary>
        public string NodeText { get; set; }

        /// <summary>
        /// Node Text Tooltip Text
        /// </summary>
        public string NodeTextTooltipText { get; set; }

        /// <summary>
        /// Optionale Lizenz
        /// </summary>
        public AgroLizenzierungFingerPrintMaschineLizenz NodeLizenz { get; set; }

        /// <summary>
        /// Node Image Zusatz01
        /// </summary>
        public System.Windows.Media.ImageSource NodeImageZusatz01 { get; set; }

        /// <summary>
        /// Node Image Zusatz01 Visibility
        /// </summary>
        public System.Windows.Visibility NodeImageZusatz01Visibility { get; set; }

        /// <summary>
        /// Node Image Tooltip Zusatz01 Text
        /// </summary>
        public string NodeImageZusatz01TooltipText { get; set; }

        /// <summary>
        /// Node Image Zusatz02
        /// </summary>
        public System.Windows.Media.ImageSource NodeImageZusatz02 { get; set; }

        /// <summary>
        /// Node Image Zusatz02 Visibility
        /// </summary>
        public System.Windows.Visibility NodeImageZusatz02Visibility { get; set; }

        /// <summary>
        /// Node Image Tooltip Zusatz02 Text
        /// </summary>
        public string NodeImageZusatz02TooltipText { get; set; }

        /// <summary>
        /// Wird der Node erstmalig expandiert
        /// </summary>
        public bool IsExpanded { get; set; }

        /// <summary>
        /// Node Parameter
        /// </summary>
        public ObservableCollection<LizNodeItem> Items { get; set; }

        #endregion Propertys

        #region Constructor, Destructor, Dispose

        /// <summary>
        /// The defaults keep every image collapsed and every tooltip null, so a node shows only its
        /// text until a caller sets more.
        /// </summary>
        public LizNodeItem()
        {
            NodeSort = null;
            NodeLevel = EnumLizNodeItemLevel.NichtDefiniert;
            NodeImage = null;
            NodeImageVisibility = System.Windows.Visibility.Collapsed;
            NodeImageTooltipText = null;
            // NodeText starts empty rather than null, so bindings and sorting get a string even
            // before a caller sets one.
            NodeText = string.Empty;
            NodeTextTooltipText = null;
            NodeLizenz = null;
            NodeImageZusatz01 = null;
            NodeImageZusatz01Visibility = System.Windows.Visibility.Collapsed;
            NodeImageZusatz01TooltipText = null;
            NodeImageZusatz02 = null;
            NodeImageZusatz02Visibility = System.Windows.Visibility.Collapsed;
            NodeImageZusatz02TooltipText = null;
            // Items is never null after construction, so callers can add children without
            // checking.
            Items = new ObservableCollection<LizNodeItem>();
            IsExpanded = false;
        }

        #endregion Constructor, Destructor, Dispose
    }
}

using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GalneLor.Lohn
{
    /// <summary
    /// NodeItem
    /// 
    /// Struktur eines Eintrages im Kontext eines Trees
    /// </summary>
    public class NodeItem
    {
        /// <summary
        /// Ctor
        /// 
        /// Standardkonstruktor 
        /// </summary>
        public NodeItem()
        {
            // Null means no sort given; nodes without a value have to be handled by whatever sorts
            // the tree.
            NodeSort = null;
            NodeImage = null;
            // All images start collapsed; a caller must set both the image and its visibility to
            // show one, as the fault node does.
            NodeImageVisibility = Visibility.Collapsed;
            NodeImageTooltipText = null;
            NodeText = String.Empty;
            NodeTextTooltipText = null;
            NodeImageZusatz01 = null;
            NodeImageZusatz01Visibility = Visibility.Collapsed;
            NodeImageZusatz01TooltipText = null;
            NodeImageZusatz02 = null;
            NodeImageZusatz02Visibility = Visibility.Collapsed;
            NodeImageZusatz02TooltipText = null;
            // Never null on a new node, so callers can add children without checking; a setter
            // could still replace it with null.
            Items = new ObservableCollection<NodeItem>();
            // Nodes start closed; the view only shows children once this is set.
            IsExpanded = false;
        }

        /// <summary
        /// NodeSort
        /// 
        /// Sortierung im Tree 
        /// </summary>
        public int? NodeSort { get; set; }

        /// <summary
        /// NodeImage
        /// 
        /// Bild für unterste Eintrag des Trees 
        /// </summary>
        public ImageSource NodeImage { get; set; }

        /// <summary
        /// NodeImageVisibility
        /// 
        /// Sichtbarkeit Bild im Tree 
        /// </summary>
        public Visibility NodeImageVisibility { get; set; }

        /// <summary
        /// NodeImageTooltipText
        /// 
        /// Tooltiptext Bild im Tree 
        /// </summary>
        public string NodeImageTooltipText { get; set; }

        /// <summary
        /// NodeText
        /// 
        /// Textbeschreibung letzte Ebene im Tree 
        /// </summary>
        public string NodeText { get; set; }

        /// <summary
        /// NodeTextTooltipText
        /// 
        /// Tooltiptext Textbeschreibung letzte Ebene im Tree 
        /// </summary>
        public string NodeTextTooltipText { get; set; }

        /// <summary
        /// NodeImageZusatz01
        /// 
        /// Bild für Ausgabe 
        /// </summary>
        public ImageSource NodeImageZusatz01 { get; set; }

        /// <summary
        /// NodeImageZusatz01Visibility
        /// 
        /// Sichtbarkeit Bild im Tree 
        /// </summary>
        public Visibility NodeImageZusatz01Visibility { get; set; }

        /// <summary
        /// NodeImageZusatz01TooltipText
        /// 
        /// Tooltiptext Bild im Tree 
        /// </summary>
        public string NodeImageZusatz01TooltipText { get; set; }

        /// <summary
        /// NodeImageZusatz02
        /// 
        /// Bild für Ausgabe 
        /// </summary>
        public ImageSource NodeImageZusatz02 { get; set; }

        /// <summary
        /// NodeImageZusatz02Visibility
        /// 
        /// Sichtbarkeit Bild im Tree 
        /// </summary>
        public Visibility NodeImageZusatz02Visibility { get; set; }

        /// <summary
        /// NodeImageZusatz02TooltipText
        /// 
        /// Tooltiptext Bild im Tree 
        /// </summary>
        public string NodeImageZusatz02TooltipText { get; set; }

        /// <summary
        /// IsExpanded
        /// 
        /// Zeige die unteren Einträge
        /// </summary>
        public bool IsExpanded { get; set; }

        /// <summary
        /// Items
        /// 
        /// Nächste Ebene im Tree 
        /// </summary>
        public ObservableCollection<NodeItem> Items { get; set; }
    }
} 

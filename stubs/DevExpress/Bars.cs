// Stand-in for DevExpress.Xpf.Bars / .Ribbon / .RichEdit / .Office.UI and DevExpress.XtraRichEdit.API.Native of
// DevExpress WPF 23.1, written from the callers: bar items carry a content and a command, links name their item,
// the ribbon holds categories, pages and groups; the rich text editor is the WPF RichTextBox with RTF in and out.
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Bars
{
    public enum GlyphSize { Default, Small, Large, Custom }

    public class ItemClickEventArgs : RoutedEventArgs { }

    public abstract class BarItemLinkBase : FrameworkContentElement
    {
        public static readonly DependencyProperty BarItemNameProperty = DependencyProperty.Register(nameof(BarItemName), typeof(string), typeof(BarItemLinkBase));
        /// <summary>The name of the bar item this link shows.</summary>
        public string BarItemName { get => (string)GetValue(BarItemNameProperty); set => SetValue(BarItemNameProperty, value); }
    }

    public class BarItemLink : BarItemLinkBase { }
    public class BarButtonItemLink : BarItemLink { }
    public class BarCheckItemLink : BarButtonItemLink { }
    public class BarEditItemLink : BarItemLink { }
    public class BarListItemLink : BarItemLink { }
    public class BarSubItemLink : BarItemLink { }
    public class BarSplitButtonEditItemLink : BarEditItemLink { }

    public class BarItemLinkCollection : ObservableCollection<BarItemLinkBase> { }
    public class BarItemCollection : ObservableCollection<BarItem> { }

    public abstract class BarItem : FrameworkContentElement
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(nameof(Content), typeof(object), typeof(BarItem));
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(BarItem));

        public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    }

    public class BarButtonItem : BarItem { }

    public class BarCheckItem : BarButtonItem { }

    [ContentProperty(nameof(ItemLinks))]
    public class BarSubItem : BarItem
    {
        public BarItemLinkCollection ItemLinks { get; } = new();
    }

    public class BarEditItem : BarItem
    {
        public static readonly DependencyProperty EditWidthProperty = DependencyProperty.Register(nameof(EditWidth), typeof(double), typeof(BarEditItem), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty EditSettingsProperty = DependencyProperty.Register(nameof(EditSettings), typeof(BaseEditSettings), typeof(BarEditItem));

        public double EditWidth { get => (double)GetValue(EditWidthProperty); set => SetValue(EditWidthProperty, value); }
        public BaseEditSettings EditSettings { get => (BaseEditSettings)GetValue(EditSettingsProperty); set => SetValue(EditSettingsProperty, value); }
    }

    public class BarListItem : BarItem { }

    /// <summary>A context menu made of bar items.</summary>
    [ContentProperty(nameof(Items))]
    public class PopupMenu : FrameworkContentElement
    {
        public ObservableCollection<object> Items { get; } = new();
    }

    /// <summary>Holds the bar items of a view around its content.</summary>
    public class BarManager : ContentControl
    {
        public static readonly DependencyProperty ToolbarGlyphSizeProperty = DependencyProperty.Register(nameof(ToolbarGlyphSize), typeof(GlyphSize), typeof(BarManager));
        public static readonly DependencyProperty DXContextMenuProperty = DependencyProperty.RegisterAttached("DXContextMenu", typeof(PopupMenu), typeof(BarManager));

        public GlyphSize ToolbarGlyphSize { get => (GlyphSize)GetValue(ToolbarGlyphSizeProperty); set => SetValue(ToolbarGlyphSizeProperty, value); }
        public BarItemCollection Items { get; } = new();

        public static PopupMenu GetDXContextMenu(DependencyObject element) => (PopupMenu)element.GetValue(DXContextMenuProperty);
        public static void SetDXContextMenu(DependencyObject element, PopupMenu value) => element.SetValue(DXContextMenuProperty, value);
    }
}

namespace DevExpress.Xpf.Ribbon
{
    using DevExpress.Xpf.Bars;

    [ContentProperty(nameof(ItemLinks))]
    public class BarButtonGroup : BarItem
    {
        public BarItemLinkCollection ItemLinks { get; } = new();
    }

    public class BarButtonGroupLink : BarItemLink { }

    [ContentProperty(nameof(ItemLinks))]
    public class RibbonPageGroup : FrameworkContentElement
    {
        public string Caption { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new();
    }

    [ContentProperty(nameof(Groups))]
    public class RibbonPage : FrameworkContentElement
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(nameof(Caption), typeof(object), typeof(RibbonPage));
        public object Caption { get => GetValue(CaptionProperty); set => SetValue(CaptionProperty, value); }
        public ObservableCollection<RibbonPageGroup> Groups { get; } = new();
    }

    [ContentProperty(nameof(Pages))]
    public class RibbonPageCategoryBase : FrameworkContentElement
    {
        public ObservableCollection<RibbonPage> Pages { get; } = new();
    }

    public class RibbonDefaultPageCategory : RibbonPageCategoryBase { }

    public class RibbonPopupMenuShowingEventArgs : RoutedEventArgs
    {
        public bool Cancel { get; set; }
    }

    public delegate void RibbonPopupMenuShowingEventHandler(object sender, RibbonPopupMenuShowingEventArgs e);

    [ContentProperty(nameof(Categories))]
    public class RibbonControl : Control
    {
        public ObservableCollection<RibbonPageCategoryBase> Categories { get; } = new();
        public BarItemLinkCollection PageHeaderItemLinks { get; } = new();

        public event RibbonPopupMenuShowingEventHandler RibbonPopupMenuShowing;
    }

    public class RibbonStatusBarControl : Control { }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    /// <summary>The document of a rich text editor, read and written as RTF.</summary>
    public class Document
    {
        private readonly FlowDocument flow;
        internal Document(FlowDocument flow) { this.flow = flow; }

        public string RtfText
        {
            get
            {
                using var stream = new MemoryStream();
                new TextRange(flow.ContentStart, flow.ContentEnd).Save(stream, DataFormats.Rtf);
                return Encoding.ASCII.GetString(stream.ToArray());
            }
            set
            {
                var range = new TextRange(flow.ContentStart, flow.ContentEnd);
                if (string.IsNullOrEmpty(value)) { range.Text = string.Empty; return; }
                using var stream = new MemoryStream(Encoding.ASCII.GetBytes(value));
                range.Load(stream, DataFormats.Rtf);
            }
        }
    }
}

namespace DevExpress.Xpf.RichEdit
{
    /// <summary>The rich text editor: the WPF RichTextBox; Document gives its text as RTF.</summary>
    public class RichEditControl : RichTextBox
    {
        public static readonly DependencyProperty BarManagerProperty = DependencyProperty.Register(nameof(BarManager), typeof(DevExpress.Xpf.Bars.BarManager), typeof(RichEditControl));
        public static readonly DependencyProperty RibbonProperty = DependencyProperty.Register(nameof(Ribbon), typeof(DevExpress.Xpf.Ribbon.RibbonControl), typeof(RichEditControl));

        public DevExpress.Xpf.Bars.BarManager BarManager { get => (DevExpress.Xpf.Bars.BarManager)GetValue(BarManagerProperty); set => SetValue(BarManagerProperty, value); }
        public DevExpress.Xpf.Ribbon.RibbonControl Ribbon { get => (DevExpress.Xpf.Ribbon.RibbonControl)GetValue(RibbonProperty); set => SetValue(RibbonProperty, value); }

        public new DevExpress.XtraRichEdit.API.Native.Document Document => new DevExpress.XtraRichEdit.API.Native.Document(base.Document);

        /// <summary>Puts the keyboard focus into the editor.</summary>
        public void FocusKeyCodeTextBox() => Focus();
    }

    /// <summary>The editor's commands, used as a binding source by bar items.</summary>
    public class RichEditUICommand { }
}

namespace DevExpress.Xpf.Office.UI
{
    public class BarSplitButtonColorEditItem : DevExpress.Xpf.Bars.BarItem { }
}

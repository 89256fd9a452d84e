// Stand-in for DevExpress.Xpf.Bars / .Ribbon / .RichEdit / .Office.UI and DevExpress.XtraRichEdit.API.Native of
// DevExpress WPF 23.1, written from the callers. Bar items carry a content, a glyph and a command; they are logical
// children of their BarManager (pages, groups and links of their ribbon), so their bindings see its DataContext. A link
// names its item and draws it: a BarButtonItem as a Button, a BarCheckItem as a ToggleButton, a BarSubItem as a button
// that drops down a menu of its links, a BarEditItem as its caption and an editor (a ComboBoxEdit with
// ComboBoxEditSettings, else a TextEdit) on EditValue, a BarButtonGroup as its links side by side; each runs its Command
// and raises ItemClick. The ribbon shows a tab per page with its groups side by side (caption below), and its page
// header links at the right. The rich text editor is the WPF RichTextBox with RTF in and out.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Bars
{
    public enum GlyphSize { Default, Small, Large, Custom }

    public class ItemClickEventArgs : RoutedEventArgs
    {
        public BarItem Item { get; set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>Makes the elements of a collection logical children of its owner as they are added.</summary>
    internal static class LogicalItems
    {
        public static void Track(INotifyCollectionChanged items, Action<object> add, Action<object> remove)
        {
            items.CollectionChanged += (s, e) =>
            {
                foreach (object item in e.OldItems ?? Array.Empty<object>()) remove(item);
                foreach (object item in e.NewItems ?? Array.Empty<object>())
                    if (item is not DependencyObject d || LogicalTreeHelper.GetParent(d) == null) add(item);
            };
        }

        public static readonly IValueConverter Visible = new BooleanToVisibilityConverter();

        /// <summary>The controls that draw the links (links whose item is not found draw nothing).</summary>
        public static IEnumerable<FrameworkElement> Controls(IEnumerable links)
            => links.OfType<BarItemLinkBase>().Select(l => l.Item?.CreateControl()).Where(c => c != null);

        public static IEnumerable<MenuItem> MenuItems(IEnumerable links)
            => links.OfType<BarItemLinkBase>().Select(l => l.Item?.CreateMenuItem()).Where(m => m != null);
    }

    public abstract class BarItemLinkBase : FrameworkContentElement
    {
        public static readonly DependencyProperty BarItemNameProperty = DependencyProperty.Register(nameof(BarItemName), typeof(string), typeof(BarItemLinkBase));
        /// <summary>The name of the bar item this link shows.</summary>
        public string BarItemName { get => (string)GetValue(BarItemNameProperty); set => SetValue(BarItemNameProperty, value); }

        /// <summary>The bar item of that name: in the link's name scope, else among the items of an enclosing BarManager.</summary>
        internal BarItem Item
        {
            get
            {
                if (string.IsNullOrEmpty(BarItemName)) return null;
                if (FindName(BarItemName) is BarItem named) return named;
                for (DependencyObject d = this; d != null; d = LogicalTreeHelper.GetParent(d))
                    if (d is BarManager manager && manager.Items.FirstOrDefault(i => i.Name == BarItemName) is BarItem item) return item;
                return null;
            }
        }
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
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(BarItem));
        public static readonly DependencyProperty GlyphProperty = DependencyProperty.Register(nameof(Glyph), typeof(ImageSource), typeof(BarItem));
        /// <summary>
        /// LargeGlyph is only stored in this stub: Label draws Glyph alone, so a large ribbon item
        /// shows its small glyph (or none). DevExpress shows LargeGlyph for items drawn large in a
        /// ribbon.
        /// </summary>
        public static readonly DependencyProperty LargeGlyphProperty = DependencyProperty.Register(nameof(LargeGlyph), typeof(ImageSource), typeof(BarItem));
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(nameof(IsVisible), typeof(bool), typeof(BarItem), new PropertyMetadata(true));
        public static readonly DependencyProperty HintProperty = DependencyProperty.Register(nameof(Hint), typeof(object), typeof(BarItem));

        public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public ImageSource Glyph { get => (ImageSource)GetValue(GlyphProperty); set => SetValue(GlyphProperty, value); }
        public ImageSource LargeGlyph { get => (ImageSource)GetValue(LargeGlyphProperty); set => SetValue(LargeGlyphProperty, value); }
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public object Hint { get => GetValue(HintProperty); set => SetValue(HintProperty, value); }

        public event ItemClickEventHandler ItemClick;

        internal void PerformClick() => ItemClick?.Invoke(this, new ItemClickEventArgs { Item = this });

        /// <summary>The control that draws a link to this item in a ribbon group: a Button.</summary>
        internal virtual FrameworkElement CreateControl() => Bind(new Button { Content = Label(), Margin = new Thickness(1), Padding = new Thickness(4, 2, 4, 2), Focusable = false });

        /// <summary>The entry of this item in a menu.</summary>
        internal virtual MenuItem CreateMenuItem() => Bind(new MenuItem { Header = Label() });

        /// <summary>Binds the control to the item: visibility, enabled state, hint, command; a click raises ItemClick.</summary>
        protected T Bind<T>(T control) where T : FrameworkElement
        {
            control.SetBinding(UIElement.VisibilityProperty, new Binding(nameof(IsVisible)) { Source = this, Converter = LogicalItems.Visible });
            control.SetBinding(UIElement.IsEnabledProperty, new Binding(nameof(IsEnabled)) { Source = this });
            control.SetBinding(FrameworkElement.ToolTipProperty, new Binding(nameof(Hint)) { Source = this });
            if (control is ICommandSource)
            {
                control.SetBinding(control is MenuItem ? MenuItem.CommandProperty : ButtonBase.CommandProperty, new Binding(nameof(Command)) { Source = this });
                control.SetBinding(control is MenuItem ? MenuItem.CommandParameterProperty : ButtonBase.CommandParameterProperty, new Binding(nameof(CommandParameter)) { Source = this });
            }
            if (control is ButtonBase button) button.Click += (s, e) => PerformClick();
            if (control is MenuItem menuItem) menuItem.Click += (s, e) => { if (e.OriginalSource == menuItem) PerformClick(); };
            return control;
        }

        /// <summary>The glyph and the content (where there is none: the command's text, else the item's name).</summary>
        protected FrameworkElement Label()
        {
            var image = new Image { MaxHeight = 32, Margin = new Thickness(0, 0, 3, 0) };
            image.SetBinding(Image.SourceProperty, new Binding(nameof(Glyph)) { Source = this });
            var text = new ContentPresenter { VerticalAlignment = VerticalAlignment.Center };
            text.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(Content)) { Source = this, TargetNullValue = (Command as RoutedUICommand)?.Text ?? Name });
            var label = new StackPanel { Orientation = Orientation.Horizontal };
            label.Children.Add(image);
            label.Children.Add(text);
            return label;
        }
    }

    public class BarButtonItem : BarItem { }

    /// <summary>Drawn as a ToggleButton (a checkable menu entry) on IsChecked.</summary>
    public class BarCheckItem : BarButtonItem
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(nameof(IsChecked), typeof(bool?), typeof(BarCheckItem),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }

        internal override FrameworkElement CreateControl()
        {
            var toggle = new ToggleButton { Content = Label(), Margin = new Thickness(1), Padding = new Thickness(4, 2, 4, 2), Focusable = false };
            toggle.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(IsChecked)) { Source = this, Mode = BindingMode.TwoWay });
            return Bind(toggle);
        }

        internal override MenuItem CreateMenuItem()
        {
            MenuItem item = base.CreateMenuItem();
            item.IsCheckable = true;
            item.SetBinding(MenuItem.IsCheckedProperty, new Binding(nameof(IsChecked)) { Source = this, Mode = BindingMode.TwoWay });
            return item;
        }
    }

    /// <summary>A button that drops down a menu of its links (in a menu: a sub menu).</summary>
    [ContentProperty(nameof(ItemLinks))]
    public class BarSubItem : BarItem
    {
        public BarSubItem() { LogicalItems.Track(ItemLinks, AddLogicalChild, RemoveLogicalChild); }

        public BarItemLinkCollection ItemLinks { get; } = new();

        protected override IEnumerator LogicalChildren => ItemLinks.GetEnumerator();

        internal override FrameworkElement CreateControl()
        {
            var label = Label();
            ((Panel)label).Children.Add(new TextBlock { Text = " \u25BE", VerticalAlignment = VerticalAlignment.Center });
            var button = new Button { Content = label, Margin = new Thickness(1), Padding = new Thickness(4, 2, 4, 2), Focusable = false };
            Bind(button);
            button.Click += (s, e) =>
            {
                var menu = new ContextMenu { PlacementTarget = button, Placement = PlacementMode.Bottom };
                foreach (MenuItem item in LogicalItems.MenuItems(ItemLinks)) menu.Items.Add(item);
                menu.IsOpen = true;
            };
            return button;
        }

        internal override MenuItem CreateMenuItem()
        {
            MenuItem item = base.CreateMenuItem();
            foreach (MenuItem child in LogicalItems.MenuItems(ItemLinks)) item.Items.Add(child);
            return item;
        }
    }

    /// <summary>Drawn as its caption and an editor on EditValue: a ComboBoxEdit with ComboBoxEditSettings, else a TextEdit.</summary>
    public class BarEditItem : BarItem
    {
        public static readonly DependencyProperty EditWidthProperty = DependencyProperty.Register(nameof(EditWidth), typeof(double), typeof(BarEditItem), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty EditSettingsProperty = DependencyProperty.Register(nameof(EditSettings), typeof(BaseEditSettings), typeof(BarEditItem));
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(BarEditItem),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public double EditWidth { get => (double)GetValue(EditWidthProperty); set => SetValue(EditWidthProperty, value); }
        public BaseEditSettings EditSettings { get => (BaseEditSettings)GetValue(EditSettingsProperty); set => SetValue(EditSettingsProperty, value); }
        public object EditValue { get => GetValue(EditValueProperty); set => SetValue(EditValueProperty, value); }

        internal override FrameworkElement CreateControl()
        {
            BaseEdit editor;
            if (EditSettings is ComboBoxEditSettings settings)
            {
                var combo = new ComboBoxEdit { DisplayMember = settings.DisplayMember, ValueMember = settings.ValueMember, IsTextEditable = settings.IsTextEditable };
                combo.SetBinding(LookUpEditBase.ItemsSourceProperty, new Binding(nameof(ComboBoxEditSettings.ItemsSource)) { Source = settings });
                editor = combo;
            }
            else editor = new TextEdit();
            editor.Width = EditWidth;
            editor.MinWidth = 60;
            editor.VerticalAlignment = VerticalAlignment.Center;
            editor.SetBinding(BaseEdit.EditValueProperty, new Binding(nameof(EditValue)) { Source = this, Mode = BindingMode.TwoWay });
            var panel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
            panel.Children.Add(Label());
            panel.Children.Add(editor);
            return Bind(panel);
        }

        internal override MenuItem CreateMenuItem() => Bind(new MenuItem { Header = CreateControl(), StaysOpenOnClick = true });
    }

    /// <summary>
    /// This stub's BarListItem draws as a single button labelled with its content, so it lists no
    /// entries (the paper sizes of PaperKindBarListItem included). The DevExpress BarListItem shows
    /// a list of sub-items in its place.
    /// </summary>
    public class BarListItem : BarItem { }

    /// <summary>A context menu made of bar items (or links); see BarManager.DXContextMenu.</summary>
    [ContentProperty(nameof(Items))]
    public class PopupMenu : FrameworkContentElement
    {
        public PopupMenu() { LogicalItems.Track(Items, AddLogicalChild, RemoveLogicalChild); }

        public ObservableCollection<object> Items { get; } = new();

        protected override IEnumerator LogicalChildren => Items.GetEnumerator();

        internal void Fill(ContextMenu menu)
        {
            menu.Items.Clear();
            foreach (object entry in Items)
                if ((entry as BarItem ?? (entry as BarItemLinkBase)?.Item)?.CreateMenuItem() is MenuItem item) menu.Items.Add(item);
        }
    }

    /// <summary>Holds the bar items of a view around its content; the items are its logical children.</summary>
    public class BarManager : ContentControl
    {
        /// <summary>
        /// ToolbarGlyphSize is only stored in this stub. No control here reads it, while DevExpress
        /// sizes the glyphs of its bars by it.
        /// </summary>
        public static readonly DependencyProperty ToolbarGlyphSizeProperty = DependencyProperty.Register(nameof(ToolbarGlyphSize), typeof(GlyphSize), typeof(BarManager));
        /// <summary>Set on an element: right-clicking it opens the PopupMenu (whose items see the element's DataContext).</summary>
        public static readonly DependencyProperty DXContextMenuProperty = DependencyProperty.RegisterAttached("DXContextMenu", typeof(PopupMenu), typeof(BarManager),
            new PropertyMetadata(null, OnDXContextMenuChanged));

        public BarManager() { LogicalItems.Track(Items, AddLogicalChild, RemoveLogicalChild); }

        public GlyphSize ToolbarGlyphSize { get => (GlyphSize)GetValue(ToolbarGlyphSizeProperty); set => SetValue(ToolbarGlyphSizeProperty, value); }
        public BarItemCollection Items { get; } = new();

        protected override IEnumerator LogicalChildren
        {
            get
            {
                var children = new List<object>();
                for (IEnumerator content = base.LogicalChildren; content != null && content.MoveNext();) children.Add(content.Current);
                children.AddRange(Items);
                return children.GetEnumerator();
            }
        }

        public static PopupMenu GetDXContextMenu(DependencyObject element) => (PopupMenu)element.GetValue(DXContextMenuProperty);
        public static void SetDXContextMenu(DependencyObject element, PopupMenu value) => element.SetValue(DXContextMenuProperty, value);

        private static void OnDXContextMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not FrameworkElement element || e.NewValue is not PopupMenu popup) return;
            popup.SetBinding(FrameworkContentElement.DataContextProperty, new Binding(nameof(DataContext)) { Source = element });
            var menu = new ContextMenu();
            element.ContextMenu = menu;
            element.ContextMenuOpening += (s, args) => { if (GetDXContextMenu(element) == popup) popup.Fill(menu); };
        }
    }
}

namespace DevExpress.Xpf.Ribbon
{
    using DevExpress.Xpf.Bars;

    /// <summary>Drawn as its links side by side.</summary>
    [ContentProperty(nameof(ItemLinks))]
    public class BarButtonGroup : BarItem
    {
        public BarButtonGroup() { LogicalItems.Track(ItemLinks, AddLogicalChild, RemoveLogicalChild); }

        public BarItemLinkCollection ItemLinks { get; } = new();

        protected override IEnumerator LogicalChildren => ItemLinks.GetEnumerator();

        internal override FrameworkElement CreateControl()
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(1) };
            foreach (FrameworkElement control in LogicalItems.Controls(ItemLinks)) panel.Children.Add(control);
            return Bind(panel);
        }
    }

    public class BarButtonGroupLink : BarItemLink { }

    /// <summary>Drawn as its links side by side above its caption.</summary>
    [ContentProperty(nameof(ItemLinks))]
    public class RibbonPageGroup : FrameworkContentElement
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(nameof(Caption), typeof(string), typeof(RibbonPageGroup));
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(nameof(IsVisible), typeof(bool), typeof(RibbonPageGroup), new PropertyMetadata(true));

        public RibbonPageGroup() { LogicalItems.Track(ItemLinks, AddLogicalChild, RemoveLogicalChild); }

        public string Caption { get => (string)GetValue(CaptionProperty); set => SetValue(CaptionProperty, value); }
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public BarItemLinkCollection ItemLinks { get; } = new();

        protected override IEnumerator LogicalChildren => ItemLinks.GetEnumerator();

        internal FrameworkElement CreateControl()
        {
            var links = new WrapPanel { Orientation = Orientation.Horizontal, MaxWidth = 420 };
            foreach (FrameworkElement control in LogicalItems.Controls(ItemLinks)) links.Children.Add(control);
            var caption = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, Foreground = SystemColors.GrayTextBrush };
            caption.SetBinding(TextBlock.TextProperty, new Binding(nameof(Caption)) { Source = this });
            DockPanel.SetDock(caption, Dock.Bottom);
            var panel = new DockPanel { Margin = new Thickness(3, 2, 6, 2) };
            panel.Children.Add(caption);
            panel.Children.Add(links);
            var border = new Border { Child = panel, BorderBrush = SystemColors.ActiveBorderBrush, BorderThickness = new Thickness(0, 0, 1, 0) };
            border.SetBinding(UIElement.VisibilityProperty, new Binding(nameof(IsVisible)) { Source = this, Converter = LogicalItems.Visible });
            return border;
        }
    }

    /// <summary>Drawn as a tab (header: Caption) holding its groups; IsVisible and IsSelected follow the tab.</summary>
    [ContentProperty(nameof(Groups))]
    public class RibbonPage : FrameworkContentElement
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(nameof(Caption), typeof(object), typeof(RibbonPage));
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(nameof(IsVisible), typeof(bool), typeof(RibbonPage), new PropertyMetadata(true));
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(nameof(IsSelected), typeof(bool), typeof(RibbonPage),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public RibbonPage() { LogicalItems.Track(Groups, AddLogicalChild, RemoveLogicalChild); }

        public object Caption { get => GetValue(CaptionProperty); set => SetValue(CaptionProperty, value); }
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public bool IsSelected { get => (bool)GetValue(IsSelectedProperty); set => SetValue(IsSelectedProperty, value); }
        public ObservableCollection<RibbonPageGroup> Groups { get; } = new();

        protected override IEnumerator LogicalChildren => Groups.GetEnumerator();

        internal TabItem CreateTab()
        {
            var groups = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (RibbonPageGroup group in Groups) groups.Children.Add(group.CreateControl());
            var tab = new TabItem { Content = groups, Tag = this };
            tab.SetBinding(HeaderedContentControl.HeaderProperty, new Binding(nameof(Caption)) { Source = this });
            tab.SetBinding(UIElement.VisibilityProperty, new Binding(nameof(IsVisible)) { Source = this, Converter = LogicalItems.Visible });
            tab.SetBinding(TabItem.IsSelectedProperty, new Binding(nameof(IsSelected)) { Source = this, Mode = BindingMode.TwoWay });
            return tab;
        }
    }

    [ContentProperty(nameof(Pages))]
    public class RibbonPageCategoryBase : FrameworkContentElement
    {
        public RibbonPageCategoryBase() { LogicalItems.Track(Pages, AddLogicalChild, RemoveLogicalChild); }

        public ObservableCollection<RibbonPage> Pages { get; } = new();

        protected override IEnumerator LogicalChildren => Pages.GetEnumerator();
    }

    public class RibbonDefaultPageCategory : RibbonPageCategoryBase { }

    public class RibbonPopupMenuShowingEventArgs : RoutedEventArgs
    {
        public bool Cancel { get; set; }
    }

    public delegate void RibbonPopupMenuShowingEventHandler(object sender, RibbonPopupMenuShowingEventArgs e);

    /// <summary>Drawn as a TabControl with a tab per page of its categories, and its page header links at the top right.
    /// SelectedPage is the page of the selected tab.</summary>
    [ContentProperty(nameof(Categories))]
    public class RibbonControl : Control
    {
        public static readonly DependencyProperty SelectedPageProperty = DependencyProperty.Register(nameof(SelectedPage), typeof(RibbonPage), typeof(RibbonControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((RibbonControl)d).SelectPage()));

        private TabControl tabs;

        static RibbonControl()
        {
            TemplateProperty.OverrideMetadata(typeof(RibbonControl),
                new FrameworkPropertyMetadata(new ControlTemplate(typeof(RibbonControl)) { VisualTree = new FrameworkElementFactory(typeof(System.Windows.Controls.Grid), "PART_Root") }));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RibbonControl), new FrameworkPropertyMetadata(typeof(RibbonControl)));
        }

        public RibbonControl()
        {
            LogicalItems.Track(Categories, AddLogicalChild, RemoveLogicalChild);
            LogicalItems.Track(PageHeaderItemLinks, AddLogicalChild, RemoveLogicalChild);
        }

        public ObservableCollection<RibbonPageCategoryBase> Categories { get; } = new();
        public BarItemLinkCollection PageHeaderItemLinks { get; } = new();
        public RibbonPage SelectedPage { get => (RibbonPage)GetValue(SelectedPageProperty); set => SetValue(SelectedPageProperty, value); }

        /// <summary>Raised where the ribbon would offer its customization menu; the stand-in offers none.</summary>
        public event RibbonPopupMenuShowingEventHandler RibbonPopupMenuShowing;

        protected override IEnumerator LogicalChildren => Categories.Cast<object>().Concat(PageHeaderItemLinks).GetEnumerator();

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_Root") is not System.Windows.Controls.Grid root) return;
            tabs = new TabControl();
            // The tabs, their groups and the header links are built once, when the template is
            // applied. A page, group or link added to the collections later stays invisible in
            // this stub, whereas the DevExpress ribbon updates as its collections change.
            foreach (RibbonPage page in Categories.SelectMany(c => c.Pages)) tabs.Items.Add(page.CreateTab());
            tabs.SelectionChanged += (s, e) =>
            {
                if (e.OriginalSource == tabs) SetCurrentValue(SelectedPageProperty, (tabs.SelectedItem as TabItem)?.Tag as RibbonPage);
            };
            var header = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Top };
            foreach (FrameworkElement control in LogicalItems.Controls(PageHeaderItemLinks)) header.Children.Add(control);
            root.Children.Clear();
            root.Children.Add(tabs);
            root.Children.Add(header);
            FocusManager.SetIsFocusScope(root, true);
            SelectPage();
        }

        private void SelectPage()
        {
            if (tabs?.Items.OfType<TabItem>().FirstOrDefault(t => t.Tag == SelectedPage) is TabItem tab) tab.IsSelected = true;
        }
    }

    /// <summary>
    /// This stub's status bar has no template and no item links, so it draws nothing. The
    /// DevExpress RibbonStatusBarControl shows its left and right item links.
    /// </summary>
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
        /// <summary>
        /// In this stub, BarManager and Ribbon are only stored: the editor creates no bars or
        /// ribbon pages and does not connect to them. In DevExpress, these properties name the bar
        /// manager or ribbon that shows the editor's commands.
        /// </summary>
        public static readonly DependencyProperty BarManagerProperty = DependencyProperty.Register(nameof(BarManager), typeof(DevExpress.Xpf.Bars.BarManager), typeof(RichEditControl));
        public static readonly DependencyProperty RibbonProperty = DependencyProperty.Register(nameof(Ribbon), typeof(DevExpress.Xpf.Ribbon.RibbonControl), typeof(RichEditControl));

        public DevExpress.Xpf.Bars.BarManager BarManager { get => (DevExpress.Xpf.Bars.BarManager)GetValue(BarManagerProperty); set => SetValue(BarManagerProperty, value); }
        public DevExpress.Xpf.Ribbon.RibbonControl Ribbon { get => (DevExpress.Xpf.Ribbon.RibbonControl)GetValue(RibbonProperty); set => SetValue(RibbonProperty, value); }

        public new DevExpress.XtraRichEdit.API.Native.Document Document => new DevExpress.XtraRichEdit.API.Native.Document(base.Document);

        /// <summary>Puts the keyboard focus into the editor.</summary>
        public void FocusKeyCodeTextBox() => Focus();
    }

    /// <summary>The editor's commands, used as a binding source by bar items: the WPF editing commands that the
    /// RichTextBox carries out (the editor's other commands are not there).</summary>
    public class RichEditUICommand
    {
        public ICommand EditPaste => ApplicationCommands.Paste;
        public ICommand EditCut => ApplicationCommands.Cut;
        public ICommand EditCopy => ApplicationCommands.Copy;
        public ICommand EditUndo => ApplicationCommands.Undo;
        public ICommand EditRedo => ApplicationCommands.Redo;
        public ICommand FormatFontBold => EditingCommands.ToggleBold;
        public ICommand FormatFontItalic => EditingCommands.ToggleItalic;
        public ICommand FormatFontUnderline => EditingCommands.ToggleUnderline;
        public ICommand FormatFontSubscript => EditingCommands.ToggleSubscript;
        public ICommand FormatFontSuperscript => EditingCommands.ToggleSuperscript;
        public ICommand FormatIncreaseFontSize => EditingCommands.IncreaseFontSize;
        public ICommand FormatDecreaseFontSize => EditingCommands.DecreaseFontSize;
        public ICommand FormatBulletedList => EditingCommands.ToggleBullets;
        public ICommand FormatNumberingList => EditingCommands.ToggleNumbering;
        public ICommand FormatIncreaseIndent => EditingCommands.IncreaseIndentation;
        public ICommand FormatDecreaseIndent => EditingCommands.DecreaseIndentation;
        public ICommand FormatParagraphAlignLeft => EditingCommands.AlignLeft;
        public ICommand FormatParagraphAlignCenter => EditingCommands.AlignCenter;
        public ICommand FormatParagraphAlignRight => EditingCommands.AlignRight;
        public ICommand FormatParagraphAlignJustify => EditingCommands.AlignJustify;
    }
}

namespace DevExpress.Xpf.Office.UI
{
    /// <summary>
    /// This stub derives straight from BarItem, so it draws as a plain button with no colour picker
    /// and no edit value. The DevExpress item is a split button that drops down a colour palette.
    /// </summary>
    public class BarSplitButtonColorEditItem : DevExpress.Xpf.Bars.BarItem { }
}

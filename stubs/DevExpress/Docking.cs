// Stand-in for DevExpress.Xpf.Docking (+ .Docking.Base, .Layout.Core) and DevExpress.Xpf.LayoutControl of DevExpress
// WPF 23.1, written from the callers: a layout panel shows its caption above its content, a group shares its room
// among its visible items (side by side or one above the other), a document group shows its panels as tabs (image,
// caption, close button; MDIStyle aside), the dock manager shows its layout root with each auto-hide group as an
// expander at its side and the float groups as an expander at the right, and adds document panels to document groups.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace DevExpress.Xpf.Layout.Core
{
    public enum Dock { None, Left, Top, Right, Bottom, Fill }
}

namespace DevExpress.Xpf.Docking.Base
{
    public class DockItemExpandedEventArgs : RoutedEventArgs
    {
        public DevExpress.Xpf.Docking.BaseLayoutItem Item { get; set; }
    }

    public delegate void DockItemExpandedEventHandler(object sender, DockItemExpandedEventArgs e);
}

namespace DevExpress.Xpf.Docking
{
    using DevExpress.Xpf.Docking.Base;

    public enum MDIState { Normal, Minimized, Maximized }
    public enum MDIStyle { Default, Tabbed, MDI }
    public enum ImageLocation { Default, BeforeText, AfterText }

    public abstract class BaseLayoutItem : ContentControl
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(nameof(Caption), typeof(object), typeof(BaseLayoutItem));
        public static readonly DependencyProperty CaptionImageProperty = DependencyProperty.Register(nameof(CaptionImage), typeof(ImageSource), typeof(BaseLayoutItem));
        public static readonly DependencyProperty CaptionImageLocationProperty = DependencyProperty.Register(nameof(CaptionImageLocation), typeof(ImageLocation), typeof(BaseLayoutItem));
        public static readonly DependencyProperty ImageToTextDistanceProperty = DependencyProperty.Register(nameof(ImageToTextDistance), typeof(double), typeof(BaseLayoutItem));
        public static readonly DependencyProperty ShowCaptionProperty = DependencyProperty.Register(nameof(ShowCaption), typeof(bool), typeof(BaseLayoutItem), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowRestoreButtonProperty = DependencyProperty.Register(nameof(ShowRestoreButton), typeof(bool), typeof(BaseLayoutItem), new PropertyMetadata(true));
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(BaseLayoutItem));
        /// <summary>A closed item is hidden and leaves its group.</summary>
        public static readonly DependencyProperty ClosedProperty = DependencyProperty.Register(nameof(Closed), typeof(bool), typeof(BaseLayoutItem),
            new PropertyMetadata(false, (d, e) => ((BaseLayoutItem)d).OnClosedChanged((bool)e.NewValue)));
        public static readonly DependencyProperty CloseCommandProperty = DependencyProperty.Register(nameof(CloseCommand), typeof(ICommand), typeof(BaseLayoutItem));

        public object Caption { get => GetValue(CaptionProperty); set => SetValue(CaptionProperty, value); }
        public ImageSource CaptionImage { get => (ImageSource)GetValue(CaptionImageProperty); set => SetValue(CaptionImageProperty, value); }
        public ImageLocation CaptionImageLocation { get => (ImageLocation)GetValue(CaptionImageLocationProperty); set => SetValue(CaptionImageLocationProperty, value); }
        public double ImageToTextDistance { get => (double)GetValue(ImageToTextDistanceProperty); set => SetValue(ImageToTextDistanceProperty, value); }
        public bool ShowCaption { get => (bool)GetValue(ShowCaptionProperty); set => SetValue(ShowCaptionProperty, value); }
        public bool ShowRestoreButton { get => (bool)GetValue(ShowRestoreButtonProperty); set => SetValue(ShowRestoreButtonProperty, value); }
        public bool IsActive { get => (bool)GetValue(IsActiveProperty); set => SetValue(IsActiveProperty, value); }
        public bool Closed { get => (bool)GetValue(ClosedProperty); set => SetValue(ClosedProperty, value); }
        public ICommand CloseCommand { get => (ICommand)GetValue(CloseCommandProperty); set => SetValue(CloseCommandProperty, value); }

        public bool HasImage => CaptionImage != null;

        /// <summary>The group that holds this item.</summary>
        internal LayoutGroup ParentGroup { get; set; }

        private void OnClosedChanged(bool closed)
        {
            Visibility = closed ? Visibility.Collapsed : Visibility.Visible;
            if (closed) ParentGroup?.Items.Remove(this);
        }

        /// <summary>Closes the item as its close button does: runs CloseCommand where there is one, else sets Closed.</summary>
        internal void RequestClose()
        {
            if (CloseCommand == null) Closed = true;
            else if (CloseCommand.CanExecute(null)) CloseCommand.Execute(null);
        }
    }

    /// <summary>Shows its caption (where it has one, while ShowCaption) above its content.</summary>
    public class LayoutPanel : BaseLayoutItem
    {
        static LayoutPanel()
        {
            var caption = new FrameworkElementFactory(typeof(TextBlock), "PART_Caption");
            caption.SetBinding(TextBlock.TextProperty, new Binding(nameof(Caption)) { RelativeSource = RelativeSource.TemplatedParent });
            caption.SetBinding(VisibilityProperty, new Binding(nameof(ShowCaption)) { RelativeSource = RelativeSource.TemplatedParent, Converter = new BooleanToVisibilityConverter() });
            caption.SetValue(DockPanel.DockProperty, Dock.Top);
            caption.SetValue(TextBlock.FontWeightProperty, FontWeights.SemiBold);
            caption.SetValue(TextBlock.PaddingProperty, new Thickness(4, 2, 4, 2));
            caption.SetValue(TextBlock.BackgroundProperty, SystemColors.ControlBrush);
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.AppendChild(caption);
            panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            var template = new ControlTemplate(typeof(LayoutPanel)) { VisualTree = panel };
            template.Triggers.Add(new Trigger { Property = CaptionProperty, Value = null, Setters = { new Setter(VisibilityProperty, Visibility.Collapsed, "PART_Caption") } });
            TemplateProperty.OverrideMetadata(typeof(LayoutPanel), new FrameworkPropertyMetadata(template));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayoutPanel), new FrameworkPropertyMetadata(typeof(LayoutPanel)));
        }
    }

    /// <summary>A document: its caption, image and close button are drawn by the tab of its DocumentGroup.</summary>
    public class DocumentPanel : LayoutPanel
    {
        static DocumentPanel() => TemplateProperty.OverrideMetadata(typeof(DocumentPanel),
            new FrameworkPropertyMetadata(new ControlTemplate(typeof(DocumentPanel)) { VisualTree = new FrameworkElementFactory(typeof(ContentPresenter)) }));

        /// <summary>
        /// MDIState is only read by IsMinimized here; no panel is ever drawn minimized or
        /// maximized. DevExpress uses it for the state of the panel's MDI child window.
        /// </summary>
        public static readonly DependencyProperty MDIStateProperty = DependencyProperty.RegisterAttached("MDIState", typeof(MDIState), typeof(DocumentPanel));
        /// <summary>
        /// MDISize and MDILocation are stored and never read in this stub, so they size and place
        /// nothing. DevExpress uses them to size and position the panel's MDI child window.
        /// </summary>
        public static readonly DependencyProperty MDISizeProperty = DependencyProperty.RegisterAttached("MDISize", typeof(Size), typeof(DocumentPanel));
        public static readonly DependencyProperty MDILocationProperty = DependencyProperty.RegisterAttached("MDILocation", typeof(Point), typeof(DocumentPanel));

        public static void SetMDIState(DependencyObject element, MDIState value) => element.SetValue(MDIStateProperty, value);
        public static MDIState GetMDIState(DependencyObject element) => (MDIState)element.GetValue(MDIStateProperty);
        public static void SetMDISize(DependencyObject element, Size value) => element.SetValue(MDISizeProperty, value);
        public static void SetMDILocation(DependencyObject element, Point value) => element.SetValue(MDILocationProperty, value);

        public bool IsMinimized => GetMDIState(this) == MDIState.Minimized;
    }

    /// <summary>A group of layout items: its visible items share its room, side by side or one above the other.</summary>
    [ContentProperty(nameof(Items))]
    public class LayoutGroup : BaseLayoutItem
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(nameof(Orientation), typeof(Orientation), typeof(LayoutGroup),
            new PropertyMetadata(Orientation.Horizontal, (d, e) => ((LayoutGroup)d).Arrange()));

        /// <summary>
        /// Each visible item gets an equal cell of a UniformGrid, with no splitters and no per-item
        /// sizes. In DevExpress, items in a group can have their own sizes and be resized by
        /// dragging the splitters between them.
        /// </summary>
        private readonly UniformGrid panel = new() { Rows = 1 };

        public LayoutGroup()
        {
            Items.CollectionChanged += OnItemsChanged;
            Content = panel;
        }

        public Orientation Orientation { get => (Orientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public ObservableCollection<BaseLayoutItem> Items { get; } = new();

        private void Arrange()
        {
            panel.Rows = Orientation == Orientation.Horizontal ? 1 : 0;
            panel.Columns = Orientation == Orientation.Horizontal ? 0 : 1;
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (BaseLayoutItem item in e.OldItems ?? Array.Empty<BaseLayoutItem>()) { RemoveItem(item); item.ParentGroup = null; }
            foreach (BaseLayoutItem item in e.NewItems ?? Array.Empty<BaseLayoutItem>()) { AddItem(item); item.ParentGroup = this; }
        }

        protected virtual void AddItem(BaseLayoutItem item) => panel.Children.Add(item);
        protected virtual void RemoveItem(BaseLayoutItem item) => panel.Children.Remove(item);
    }

    /// <summary>Shows its panels as tabs: image, caption and a close button in each header; the active panel is the
    /// selected tab. MDIStyle is kept; the panels are tabs in either style.</summary>
    public class DocumentGroup : LayoutGroup
    {
        /// <summary>
        /// With MDIStyle.MDI, DevExpress shows the group's panels as child windows inside the
        /// group. This stub never does that.
        /// </summary>
        public static readonly DependencyProperty MDIStyleProperty = DependencyProperty.Register(nameof(MDIStyle), typeof(MDIStyle), typeof(DocumentGroup));

        private readonly TabControl tabs = new();

        public DocumentGroup() { Content = tabs; }

        public MDIStyle MDIStyle { get => (MDIStyle)GetValue(MDIStyleProperty); set => SetValue(MDIStyleProperty, value); }

        protected override void AddItem(BaseLayoutItem item)
        {
            var image = new Image { Width = 16, Height = 16, Margin = new Thickness(0, 0, 4, 0) };
            image.SetBinding(Image.SourceProperty, new Binding(nameof(CaptionImage)) { Source = item });
            var caption = new ContentPresenter { VerticalAlignment = VerticalAlignment.Center };
            caption.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(Caption)) { Source = item });
            var close = new Button { Content = "\u2715", Margin = new Thickness(6, 0, 0, 0), Padding = new Thickness(3, 0, 3, 0), Focusable = false, BorderThickness = new Thickness(0), Background = Brushes.Transparent };
            close.Click += (s, e) => item.RequestClose();
            var header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(image);
            header.Children.Add(caption);
            header.Children.Add(close);
            var tab = new TabItem { Header = header, Content = item };
            tab.SetBinding(TabItem.IsSelectedProperty, new Binding(nameof(IsActive)) { Source = item, Mode = BindingMode.TwoWay });
            tabs.Items.Add(tab);
            tab.IsSelected = true;
        }

        protected override void RemoveItem(BaseLayoutItem item)
        {
            if (tabs.Items.OfType<TabItem>().FirstOrDefault(t => t.Content == item) is not TabItem tab) return;
            tabs.Items.Remove(tab);
            tab.Content = null;
        }
    }

    public class AutoHideGroup : LayoutGroup
    {
        public DevExpress.Xpf.Layout.Core.Dock DockType { get; set; }
    }

    public class FloatGroup : LayoutGroup { }

    public static class LayoutItemsHelper
    {
        /// <summary>The outermost group holding the item.</summary>
        public static LayoutGroup GetRoot(BaseLayoutItem item)
        {
            LayoutGroup root = item as LayoutGroup;
            for (LayoutGroup g = item?.ParentGroup; g != null; g = g.ParentGroup) root = g;
            return root;
        }
    }

    public class DockController
    {
        private readonly DockLayoutManager manager;
        internal DockController(DockLayoutManager manager) { this.manager = manager; }

        /// <summary>Adds a new document panel to the group and returns it.</summary>
        public DocumentPanel AddDocumentPanel(DocumentGroup group)
        {
            var panel = new DocumentPanel();
            group.Items.Add(panel);
            return panel;
        }
    }

    /// <summary>Shows its layout root; each auto-hide group as an expander at its DockType side, the float groups as an
    /// expander at the right (expanding one raises DockItemExpanded).</summary>
    [ContentProperty(nameof(LayoutRoot))]
    public class DockLayoutManager : ContentControl
    {
        public static readonly DependencyProperty LayoutRootProperty = DependencyProperty.Register(nameof(LayoutRoot), typeof(LayoutGroup), typeof(DockLayoutManager),
            new PropertyMetadata(null, (d, e) => ((DockLayoutManager)d).OnLayoutRootChanged((LayoutGroup)e.OldValue, (LayoutGroup)e.NewValue)));

        private readonly DockPanel panel = new() { LastChildFill = true };

        public DockLayoutManager()
        {
            DockController = new DockController(this);
            Content = panel;
            AutoHideGroups.CollectionChanged += (s, e) => { if (IsInitialized) AddSide(e.NewItems); };
            FloatGroups.CollectionChanged += (s, e) => { if (IsInitialized) AddSide(e.NewItems); };
        }

        /// <summary>The groups of the XAML are complete (side, panels) once the manager is initialized.</summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            AddSide(AutoHideGroups.Cast<LayoutGroup>().Concat(FloatGroups).ToList());
        }

        private void OnLayoutRootChanged(LayoutGroup oldRoot, LayoutGroup newRoot)
        {
            panel.Children.Remove(oldRoot);
            if (newRoot != null) panel.Children.Add(newRoot);
        }

        /// <summary>Puts each new group in an expander at its side, before the layout root that fills the rest.</summary>
        private void AddSide(System.Collections.IList groups)
        {
            foreach (LayoutGroup group in groups ?? Array.Empty<LayoutGroup>())
            {
                Dock dock = (group as AutoHideGroup)?.DockType switch
                {
                    DevExpress.Xpf.Layout.Core.Dock.Left => Dock.Left, DevExpress.Xpf.Layout.Core.Dock.Top => Dock.Top,
                    DevExpress.Xpf.Layout.Core.Dock.Bottom => Dock.Bottom, _ => Dock.Right,
                };
                // In DevExpress, a float group is shown in its own floating window. An auto-hide
                // group is shown as a strip of captions at its edge that slides a panel out. In
                // this stub, both are plain Expanders, so their panels cannot be dragged, docked
                // or floated.
                var expander = new Expander
                {
                    Content = group,
                    Header = group.Items.FirstOrDefault()?.Caption,
                    ExpandDirection = dock switch { Dock.Left => ExpandDirection.Right, Dock.Top => ExpandDirection.Down, Dock.Bottom => ExpandDirection.Up, _ => ExpandDirection.Left },
                };
                expander.Expanded += (s, e) => { if (e.OriginalSource == expander) DockItemExpanded?.Invoke(this, new DockItemExpandedEventArgs { Item = group.Items.FirstOrDefault() ?? group }); };
                DockPanel.SetDock(expander, dock);
                panel.Children.Insert(0, expander);
            }
        }

        public LayoutGroup LayoutRoot { get => (LayoutGroup)GetValue(LayoutRootProperty); set => SetValue(LayoutRootProperty, value); }
        public ObservableCollection<AutoHideGroup> AutoHideGroups { get; } = new();
        public ObservableCollection<FloatGroup> FloatGroups { get; } = new();
        public DockController DockController { get; }

        public event DockItemExpandedEventHandler DockItemExpanded;

        /// <summary>Makes the item active; an auto-hide or float panel is unfolded first.</summary>
        public void Activate(BaseLayoutItem item)
        {
            if (item == null) return;
            if (LayoutItemsHelper.GetRoot(item)?.Parent is Expander expander) expander.IsExpanded = true;
            item.IsActive = true;
            item.Focus();
        }

        /// <summary>Folds an auto-hide or float group back into its expander; hides any other group.</summary>
        public void HideView(LayoutGroup group)
        {
            if (group?.Parent is Expander expander) expander.IsExpanded = false;
            else if (group != null) group.Visibility = Visibility.Collapsed;
        }
    }

}

namespace DevExpress.Xpf.LayoutControl
{
    public class GroupBox : System.Windows.Controls.GroupBox { }
}

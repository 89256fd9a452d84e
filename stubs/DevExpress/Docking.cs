// Stand-in for DevExpress.Xpf.Docking (+ .Docking.Base, .Layout.Core) and DevExpress.Xpf.LayoutControl of DevExpress
// WPF 23.1, written from the callers: layout items are content controls with a caption, groups stack their items,
// the dock manager shows its layout root and adds document panels to document groups.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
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
        public static readonly DependencyProperty ClosedProperty = DependencyProperty.Register(nameof(Closed), typeof(bool), typeof(BaseLayoutItem),
            new PropertyMetadata(false, (d, e) => ((BaseLayoutItem)d).Visibility = (bool)e.NewValue ? Visibility.Collapsed : Visibility.Visible));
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
    }

    public class LayoutPanel : BaseLayoutItem { }

    public class DocumentPanel : LayoutPanel
    {
        public static readonly DependencyProperty MDIStateProperty = DependencyProperty.RegisterAttached("MDIState", typeof(MDIState), typeof(DocumentPanel));
        public static readonly DependencyProperty MDISizeProperty = DependencyProperty.RegisterAttached("MDISize", typeof(Size), typeof(DocumentPanel));
        public static readonly DependencyProperty MDILocationProperty = DependencyProperty.RegisterAttached("MDILocation", typeof(Point), typeof(DocumentPanel));

        public static void SetMDIState(DependencyObject element, MDIState value) => element.SetValue(MDIStateProperty, value);
        public static MDIState GetMDIState(DependencyObject element) => (MDIState)element.GetValue(MDIStateProperty);
        public static void SetMDISize(DependencyObject element, Size value) => element.SetValue(MDISizeProperty, value);
        public static void SetMDILocation(DependencyObject element, Point value) => element.SetValue(MDILocationProperty, value);

        public bool IsMinimized => GetMDIState(this) == MDIState.Minimized;
    }

    /// <summary>A group of layout items, shown stacked in its orientation.</summary>
    [ContentProperty(nameof(Items))]
    public class LayoutGroup : BaseLayoutItem
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(nameof(Orientation), typeof(Orientation), typeof(LayoutGroup),
            new PropertyMetadata(Orientation.Horizontal, (d, e) => ((LayoutGroup)d).panel.Orientation = (Orientation)e.NewValue));

        private readonly StackPanel panel = new() { Orientation = Orientation.Horizontal };

        public LayoutGroup()
        {
            Items.CollectionChanged += OnItemsChanged;
            Content = panel;
        }

        public Orientation Orientation { get => (Orientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public ObservableCollection<BaseLayoutItem> Items { get; } = new();

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (BaseLayoutItem item in e.OldItems ?? Array.Empty<BaseLayoutItem>()) { panel.Children.Remove(item); item.ParentGroup = null; }
            foreach (BaseLayoutItem item in e.NewItems ?? Array.Empty<BaseLayoutItem>()) { panel.Children.Add(item); item.ParentGroup = this; }
        }
    }

    public class DocumentGroup : LayoutGroup
    {
        public MDIStyle MDIStyle { get; set; }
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

    [ContentProperty(nameof(LayoutRoot))]
    public class DockLayoutManager : ContentControl
    {
        public static readonly DependencyProperty LayoutRootProperty = DependencyProperty.Register(nameof(LayoutRoot), typeof(LayoutGroup), typeof(DockLayoutManager),
            new PropertyMetadata(null, (d, e) => ((DockLayoutManager)d).Content = e.NewValue));

        public DockLayoutManager() { DockController = new DockController(this); }

        public LayoutGroup LayoutRoot { get => (LayoutGroup)GetValue(LayoutRootProperty); set => SetValue(LayoutRootProperty, value); }
        public ObservableCollection<AutoHideGroup> AutoHideGroups { get; } = new();
        public ObservableCollection<FloatGroup> FloatGroups { get; } = new();
        public DockController DockController { get; }

        public event DockItemExpandedEventHandler DockItemExpanded;

        public void Activate(BaseLayoutItem item)
        {
            if (item == null) return;
            item.IsActive = true;
            item.Focus();
        }

        public void HideView(LayoutGroup group)
        {
            if (group != null) group.Visibility = Visibility.Collapsed;
        }
    }

}

namespace DevExpress.Xpf.LayoutControl
{
    public class GroupBox : System.Windows.Controls.GroupBox { }
}

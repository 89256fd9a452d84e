// Stand-in for DevExpress.Xpf.Core / .Core.Native / .WindowsUI / .Dialogs (DevExpress WPF 23.1), written from the callers:
// DXWindow is the WPF Window drawing its own title bar (with the template parts the views look up), tab controls and
// the WindowsUI PageView are the plain WPF tab classes, WinUIMessageBox is the WPF MessageBox, the DX file dialogs are
// the Microsoft.Win32 dialogs.
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shell;

namespace DevExpress.Xpf.Core
{
    /// <summary>A WPF Window that draws its own title bar (WindowChrome): the title and the buttons PART_Minimize,
    /// PART_Maximize and PART_CloseButton, which the views find by name (LayoutHelper.FindElementByName) to hide.</summary>
    public class DXWindow : Window
    {
        private static readonly ControlTemplate ChromeTemplate = CreateTemplate();

        public DXWindow()
        {
            WindowChrome.SetWindowChrome(this, new WindowChrome
            {
                CaptionHeight = 28, ResizeBorderThickness = new Thickness(5), GlassFrameThickness = new Thickness(0), UseAeroCaptionButtons = false,
            });
            Template = ChromeTemplate;
        }

        private static ControlTemplate CreateTemplate()
        {
            var buttons = new FrameworkElementFactory(typeof(StackPanel));
            buttons.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            buttons.SetValue(DockPanel.DockProperty, Dock.Right);
            foreach ((string name, string sign) in new[] { ("PART_Minimize", "\u2014"), ("PART_Maximize", "\u25A1"), ("PART_CloseButton", "\u2715") })
            {
                var button = new FrameworkElementFactory(typeof(Button), name);
                button.SetValue(ContentControl.ContentProperty, sign);
                button.SetValue(WidthProperty, 40.0);
                button.SetValue(FocusableProperty, false);
                button.SetValue(BorderThicknessProperty, new Thickness(0));
                button.SetValue(BackgroundProperty, Brushes.Transparent);
                button.SetValue(WindowChrome.IsHitTestVisibleInChromeProperty, true);
                buttons.AppendChild(button);
            }
            var title = new FrameworkElementFactory(typeof(TextBlock));
            title.SetBinding(TextBlock.TextProperty, new Binding(nameof(Title)) { RelativeSource = RelativeSource.TemplatedParent });
            title.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            title.SetValue(MarginProperty, new Thickness(8, 0, 8, 0));
            var bar = new FrameworkElementFactory(typeof(DockPanel));
            bar.SetValue(HeightProperty, 28.0);
            bar.SetValue(DockPanel.DockProperty, Dock.Top);
            // The title bar uses the system control colors and does not follow the theme named in
            // ApplicationThemeHelper. A DevExpress window is drawn in the current theme.
            bar.SetValue(Panel.BackgroundProperty, SystemColors.ControlBrush);
            bar.AppendChild(buttons);
            bar.AppendChild(title);
            var content = new FrameworkElementFactory(typeof(System.Windows.Documents.AdornerDecorator));
            content.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.AppendChild(bar);
            panel.AppendChild(content);
            var root = new FrameworkElementFactory(typeof(Border), "PART_Root");
            root.SetBinding(Border.BackgroundProperty, new Binding(nameof(Background)) { RelativeSource = RelativeSource.TemplatedParent });
            root.SetValue(Border.BorderBrushProperty, SystemColors.ActiveBorderBrush);
            root.SetValue(Border.BorderThicknessProperty, new Thickness(1));
            root.AppendChild(panel);
            return new ControlTemplate(typeof(DXWindow)) { VisualTree = root };
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_Minimize") is Button minimize)
            {
                minimize.Click += (s, e) => SystemCommands.MinimizeWindow(this);
                minimize.Visibility = ResizeMode == ResizeMode.NoResize ? Visibility.Collapsed : Visibility.Visible;
            }
            if (GetTemplateChild("PART_Maximize") is Button maximize)
            {
                maximize.Click += (s, e) => { if (WindowState == WindowState.Maximized) SystemCommands.RestoreWindow(this); else SystemCommands.MaximizeWindow(this); };
                maximize.Visibility = ResizeMode is ResizeMode.NoResize or ResizeMode.CanMinimize ? Visibility.Collapsed : Visibility.Visible;
            }
            if (GetTemplateChild("PART_CloseButton") is Button close) close.Click += (s, e) => SystemCommands.CloseWindow(this);
        }

        /// <summary>A maximized window reaches over the screen edge by its resize border; the border keeps the content in.</summary>
        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            if (GetTemplateChild("PART_Root") is Border root) root.Padding = new Thickness(WindowState == WindowState.Maximized ? 6 : 0);
        }
    }

    public class DXTabControl : TabControl
    {
        protected override DependencyObject GetContainerForItemOverride() => new DXTabItem();
        protected override bool IsItemItsOwnContainerOverride(object item) => item is TabItem;
    }

    public class DXTabItem : TabItem { }

    public class DXExpander : Expander { }

    public enum FloatingMode { Window, Popup, Adorner }

    public class CancelRoutedEventArgs : RoutedEventArgs
    {
        public CancelRoutedEventArgs() { }
        public CancelRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
        public bool Cancel { get; set; }
    }

    /// <summary>An application theme, known by its name.</summary>
    public class Theme
    {
        public Theme(string name) { Name = name; }
        public string Name { get; }
        public override string ToString() => Name;

        public static readonly Theme LightGray = new("LightGray");
        public static readonly Theme Office2010Black = new("Office2010Black");
        public static readonly Theme Office2016Black = new("Office2016Black");
        public static readonly Theme Office2016BlackSE = new("Office2016BlackSE");
        public static readonly Theme Office2016Colorful = new("Office2016Colorful");
        public static readonly Theme Office2016ColorfulSE = new("Office2016ColorfulSE");
        public static readonly Theme Office2016DarkGraySE = new("Office2016DarkGraySE");
        public static readonly Theme Office2016White = new("Office2016White");
        public static readonly Theme Office2016WhiteSE = new("Office2016WhiteSE");
        public static readonly Theme Office2019Black = new("Office2019Black");
        public static readonly Theme Office2019Colorful = new("Office2019Colorful");
        public static readonly Theme Office2019DarkGray = new("Office2019DarkGray");
        public static readonly Theme Office2019White = new("Office2019White");
        public static readonly Theme VS2017Blue = new("VS2017Blue");
        public static readonly Theme VS2017Dark = new("VS2017Dark");
        public static readonly Theme VS2017Light = new("VS2017Light");
        public static readonly Theme VS2019Blue = new("VS2019Blue");
        public static readonly Theme VS2019Light = new("VS2019Light");
        public static readonly Theme Win11Light = new("Win11Light");

        public static IEnumerable<Theme> Themes { get; } = new[]
        {
            LightGray, Office2010Black, Office2016Black, Office2016BlackSE, Office2016Colorful, Office2016ColorfulSE,
            Office2016DarkGraySE, Office2016White, Office2016WhiteSE, Office2019Black, Office2019Colorful, Office2019DarkGray,
            Office2019White, VS2017Blue, VS2017Dark, VS2017Light, VS2019Blue, VS2019Light, Win11Light,
        };
    }

    /// <summary>Holds the name of the theme the application shows (no styling in the stand-in).</summary>
    public static class ApplicationThemeHelper
    {
        /// <summary>
        /// Setting the name only stores the string in this stub. In DevExpress, setting
        /// ApplicationThemeName also applies that theme to the application's windows and controls.
        /// </summary>
        public static string ApplicationThemeName { get; set; } = Theme.Office2019Colorful.Name;
    }

    /// <summary>A service placed in Interaction.Behaviors; shows documents in windows.</summary>
    public class WindowedDocumentUIService : DevExpress.Mvvm.UI.ServiceBase { }
}

namespace DevExpress.Xpf.Core.Native
{
    public static class LayoutHelper
    {
        /// <summary>The first element named <paramref name="name"/> in the logical/visual tree below root (or root itself).</summary>
        public static FrameworkElement FindElementByName(FrameworkElement root, string name)
        {
            if (root == null) return null;
            if (root.Name == name) return root;
            if (root.FindName(name) is FrameworkElement named) return named;
            foreach (object child in LogicalTreeHelper.GetChildren(root))
                if (child is FrameworkElement fe && FindElementByName(fe, name) is FrameworkElement found) return found;
            int count = VisualTreeHelper.GetChildrenCount(root);
            for (int i = 0; i < count; i++)
                if (VisualTreeHelper.GetChild(root, i) is FrameworkElement fe && FindElementByName(fe, name) is FrameworkElement found) return found;
            return null;
        }
    }

    public static class DependencyObjectXmlExtensions
    {
        /// <summary>Writes the property's current value as attribute <paramref name="name"/> of the open element; the windows
        /// read it back with XmlReader.GetAttribute(name) and Convert.ToDouble, so the value is written in the current culture.</summary>
        public static void WritePropertyToXML(this DependencyObject obj, System.Xml.XmlWriter writer, DependencyProperty property, string name)
        {
            writer.WriteAttributeString(name, Convert.ToString(obj.GetValue(property)));
        }
    }
}

namespace DevExpress.Xpf.WindowsUI
{
    using DevExpress.Xpf.Core;

    /// <summary>Shows a message box as the WPF MessageBox does.</summary>
    public static class WinUIMessageBox
    {
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption = "", MessageBoxButton button = MessageBoxButton.OK,
            MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None,
            MessageBoxOptions options = MessageBoxOptions.None, FloatingMode floatingMode = FloatingMode.Window)
        {
            // In this stub, floatingMode is ignored and the standard WPF MessageBox is shown.
            // DevExpress shows its own Windows UI styled message box and uses floatingMode to show
            // it as a window, a popup or an adorner.
            return owner == null
                ? MessageBox.Show(messageBoxText, caption, button, icon, defaultResult, options)
                : MessageBox.Show(owner, messageBoxText, caption, button, icon, defaultResult, options);
        }

        public static MessageBoxResult Show(FrameworkElement owner, string messageBoxText, string caption = "", MessageBoxButton button = MessageBoxButton.OK,
            MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None,
            MessageBoxOptions options = MessageBoxOptions.None, FloatingMode floatingMode = FloatingMode.Window)
        {
            return Show(owner == null ? null : Window.GetWindow(owner), messageBoxText, caption, button, icon, defaultResult, options, floatingMode);
        }

    }

    /// <summary>A page view as a WPF TabControl: its PageViewItems are the pages (header and content), SelectedIndex picks
    /// the one shown, a collapsed item hides its header.</summary>
    public class PageView : TabControl
    {
        protected override DependencyObject GetContainerForItemOverride() => new PageViewItem();
        protected override bool IsItemItsOwnContainerOverride(object item) => item is TabItem;
    }

    public class PageViewItem : TabItem { }
}

namespace DevExpress.Xpf.Dialogs
{
    /// <summary>The Microsoft.Win32 save dialog.</summary>
    public class DXSaveFileDialog
    {
        public string FileName { get; set; } = string.Empty;
        public string Filter { get; set; } = string.Empty;
        public int FilterIndex { get; set; } = 1;
        public string InitialDirectory { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string DefaultExt { get; set; } = string.Empty;
        public bool RestoreDirectory { get; set; }

        public bool? ShowDialog()
        {
            var dialog = new Microsoft.Win32.SaveFileDialog
            {
                FileName = FileName, Filter = Filter, FilterIndex = FilterIndex, InitialDirectory = InitialDirectory, Title = Title,
                DefaultExt = DefaultExt, RestoreDirectory = RestoreDirectory,
            };
            bool? result = dialog.ShowDialog();
            if (result == true) { FileName = dialog.FileName; FilterIndex = dialog.FilterIndex; }
            return result;
        }
    }

    /// <summary>The Microsoft.Win32 open dialog.</summary>
    public class DXOpenFileDialog
    {
        public string FileName { get; set; } = string.Empty;
        public string Filter { get; set; } = string.Empty;
        public int FilterIndex { get; set; } = 1;
        public string InitialDirectory { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string DefaultExt { get; set; } = string.Empty;
        public bool RestoreDirectory { get; set; }

        public bool? ShowDialog()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                FileName = FileName, Filter = Filter, FilterIndex = FilterIndex, InitialDirectory = InitialDirectory, Title = Title,
                DefaultExt = DefaultExt, RestoreDirectory = RestoreDirectory,
            };
            bool? result = dialog.ShowDialog();
            if (result == true) { FileName = dialog.FileName; FilterIndex = dialog.FilterIndex; }
            return result;
        }
    }

    /// <summary>The Microsoft.Win32 folder dialog.</summary>
    public class DXFolderBrowserDialog
    {
        public string SelectedPath { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public bool ShowNewFolderButton { get; set; } = true;

        public bool? ShowDialog()
        {
            // ShowNewFolderButton is ignored in this stub. The DevExpress folder dialog honours
            // it.
            var dialog = new Microsoft.Win32.OpenFolderDialog { Title = Description, InitialDirectory = SelectedPath };
            bool? result = dialog.ShowDialog();
            if (result == true) SelectedPath = dialog.FolderName;
            return result;
        }
    }
}

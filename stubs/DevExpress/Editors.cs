// Stand-in for DevExpress.Xpf.Editors (+ .Settings, .Flyout) of DevExpress WPF 23.1, written from the callers.
// Every editor holds its value in EditValue; the text editors show a WPF TextBox, CheckEdit a CheckBox,
// ComboBoxEdit a ComboBox and DateEdit a DatePicker bound to it.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Editors
{
    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; }
    }

    public class EditValueChangingEventArgs : RoutedEventArgs
    {
        public EditValueChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; }
        public bool IsCancel { get; set; }
    }

    public class ClosePopupEventArgs : RoutedEventArgs
    {
        public object EditValue { get; set; }
    }

    public delegate void ClosePopupEventHandler(object sender, ClosePopupEventArgs e);

    public enum GlyphKind { None, User, Apply, Cancel, Down, DropDown, Edit, Left, Minus, Plus, Redo, Refresh, Right, Search, Undo, Up, Regular }

    public class ButtonInfo : FrameworkContentElement
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(nameof(Content), typeof(object), typeof(ButtonInfo));
        public static readonly DependencyProperty GlyphKindProperty = DependencyProperty.Register(nameof(GlyphKind), typeof(GlyphKind), typeof(ButtonInfo));
        public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public GlyphKind GlyphKind { get => (GlyphKind)GetValue(GlyphKindProperty); set => SetValue(GlyphKindProperty, value); }
    }

    public class ButtonInfoCollection : ObservableCollection<ButtonInfo> { }

    /// <summary>Base of the editors: a control with an edit value that can be made read-only.</summary>
    public abstract class BaseEdit : Control
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((BaseEdit)d).OnEditValueChanged(e.OldValue, e.NewValue)));
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(BaseEdit));

        public object EditValue { get => GetValue(EditValueProperty); set => SetValue(EditValueProperty, value); }
        public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }

        /// <summary>The edit value as text.</summary>
        public virtual string DisplayText => Convert.ToString(EditValue) ?? string.Empty;

        protected virtual void OnEditValueChanged(object oldValue, object newValue) { }

        /// <summary>A template holding one element whose <paramref name="property"/> is bound two-way to EditValue.</summary>
        protected static ControlTemplate TemplateOf(Type elementType, DependencyProperty property, Type targetType)
        {
            var factory = new FrameworkElementFactory(elementType, "PART_Editor");
            factory.SetBinding(property, new Binding(nameof(EditValue)) { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            return new ControlTemplate(targetType) { VisualTree = factory };
        }
    }

    public abstract class TextEditBase : BaseEdit { }

    public class TextEdit : TextEditBase
    {
        static TextEdit() => TemplateProperty.OverrideMetadata(typeof(TextEdit), new FrameworkPropertyMetadata(TemplateOf(typeof(TextBox), TextBox.TextProperty, typeof(TextEdit))));

        /// <summary>Selects part of the text.</summary>
        public void Select(int start, int length) => (GetTemplateChild("PART_Editor") as TextBox)?.Select(start, length);
    }

    /// <summary>A WPF PasswordBox whose password is the edit value.</summary>
    public class PasswordBoxEdit : TextEditBase
    {
        private PasswordBox box;

        static PasswordBoxEdit() => TemplateProperty.OverrideMetadata(typeof(PasswordBoxEdit),
            new FrameworkPropertyMetadata(new ControlTemplate(typeof(PasswordBoxEdit)) { VisualTree = new FrameworkElementFactory(typeof(PasswordBox), "PART_Editor") }));

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (box != null) box.PasswordChanged -= OnPasswordChanged;
            box = GetTemplateChild("PART_Editor") as PasswordBox;
            if (box == null) return;
            box.Password = Convert.ToString(EditValue) ?? string.Empty;
            box.PasswordChanged += OnPasswordChanged;
        }

        private void OnPasswordChanged(object sender, RoutedEventArgs e) => EditValue = box.Password;

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            string text = Convert.ToString(newValue) ?? string.Empty;
            if (box != null && box.Password != text) box.Password = text;
        }
    }

    public class ButtonEdit : TextEdit
    {
        public static readonly DependencyProperty AllowDefaultButtonProperty = DependencyProperty.Register(nameof(AllowDefaultButton), typeof(bool), typeof(ButtonEdit), new PropertyMetadata(true));
        public bool AllowDefaultButton { get => (bool)GetValue(AllowDefaultButtonProperty); set => SetValue(AllowDefaultButtonProperty, value); }
        public ButtonInfoCollection Buttons { get; } = new ButtonInfoCollection();
    }

    public class PopupBaseEdit : ButtonEdit
    {
        public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register(nameof(IsPopupOpen), typeof(bool), typeof(PopupBaseEdit),
            new PropertyMetadata(false, (d, e) => { if (!(bool)e.NewValue) ((PopupBaseEdit)d).RaisePopupClosed(); }));
        public bool IsPopupOpen { get => (bool)GetValue(IsPopupOpenProperty); set => SetValue(IsPopupOpenProperty, value); }

        public event ClosePopupEventHandler PopupClosed;
        private void RaisePopupClosed() => PopupClosed?.Invoke(this, new ClosePopupEventArgs { EditValue = EditValue });
    }

    public class MemoEdit : PopupBaseEdit
    {
        static MemoEdit() => TemplateProperty.OverrideMetadata(typeof(MemoEdit), new FrameworkPropertyMetadata(MemoTemplate()));

        private static ControlTemplate MemoTemplate()
        {
            ControlTemplate template = TemplateOf(typeof(TextBox), TextBox.TextProperty, typeof(MemoEdit));
            template.VisualTree.SetValue(TextBoxBase.AcceptsReturnProperty, true);
            template.VisualTree.SetValue(TextBox.TextWrappingProperty, TextWrapping.Wrap);
            return template;
        }
    }

    public class DateEdit : PopupBaseEdit
    {
        static DateEdit() => TemplateProperty.OverrideMetadata(typeof(DateEdit), new FrameworkPropertyMetadata(TemplateOf(typeof(DatePicker), DatePicker.SelectedDateProperty, typeof(DateEdit))));
    }

    public class LookUpEditBase : PopupBaseEdit
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(LookUpEditBase));
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
    }

    /// <summary>A WPF ComboBox over ItemsSource showing DisplayMember. SelectedItem is the chosen item; EditValue is its
    /// ValueMember (the item itself when ValueMember is empty), and setting EditValue selects the item with that value.</summary>
    public class ComboBoxEdit : LookUpEditBase
    {
        public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register(nameof(DisplayMember), typeof(string), typeof(ComboBoxEdit));
        public static readonly DependencyProperty ValueMemberProperty = DependencyProperty.Register(nameof(ValueMember), typeof(string), typeof(ComboBoxEdit),
            new PropertyMetadata(null, (d, e) => ((ComboBoxEdit)d).SyncEditValue()));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(ComboBoxEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ComboBoxEdit)d).SyncEditValue()));

        private bool syncing;

        static ComboBoxEdit()
        {
            TemplateProperty.OverrideMetadata(typeof(ComboBoxEdit), new FrameworkPropertyMetadata(ComboTemplate()));
            ItemsSourceProperty.OverrideMetadata(typeof(ComboBoxEdit), new PropertyMetadata(null, (d, e) => ((ComboBoxEdit)d).SyncSelectedItem()));
        }

        public string DisplayMember { get => (string)GetValue(DisplayMemberProperty); set => SetValue(DisplayMemberProperty, value); }
        public string ValueMember { get => (string)GetValue(ValueMemberProperty); set => SetValue(ValueMemberProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

        private static ControlTemplate ComboTemplate()
        {
            var factory = new FrameworkElementFactory(typeof(ComboBox), "PART_Editor");
            factory.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(SelectedItem)) { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay });
            factory.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(ItemsSource)) { RelativeSource = RelativeSource.TemplatedParent });
            factory.SetBinding(ItemsControl.DisplayMemberPathProperty, new Binding(nameof(DisplayMember)) { RelativeSource = RelativeSource.TemplatedParent });
            return new ControlTemplate(typeof(ComboBoxEdit)) { VisualTree = factory };
        }

        /// <summary>The ValueMember of <paramref name="item"/>, or the item itself when there is no ValueMember.</summary>
        private object ValueOf(object item)
        {
            if (item == null || string.IsNullOrEmpty(ValueMember)) return item;
            object value = item;
            foreach (string part in ValueMember.Split('.'))
                value = value?.GetType().GetProperty(part)?.GetValue(value);
            return value;
        }

        private void SyncEditValue()
        {
            if (syncing) return;
            syncing = true;
            try { EditValue = ValueOf(SelectedItem); }
            finally { syncing = false; }
        }

        private void SyncSelectedItem()
        {
            if (syncing) return;
            syncing = true;
            try
            {
                object found = null;
                if (EditValue != null && ItemsSource is IEnumerable items)
                    foreach (object item in items)
                        if (Equals(ValueOf(item), EditValue)) { found = item; break; }
                SelectedItem = found;
            }
            finally { syncing = false; }
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            SyncSelectedItem();
            base.OnEditValueChanged(oldValue, newValue);
        }
    }

    [ContentProperty(nameof(Content))]
    public class CheckEdit : BaseEdit
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(nameof(Content), typeof(object), typeof(CheckEdit));
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(nameof(IsChecked), typeof(bool?), typeof(CheckEdit),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((CheckEdit)d).OnIsCheckedChanged((bool?)e.NewValue)));
        public static readonly RoutedEvent CheckedEvent = ToggleButton.CheckedEvent.AddOwner(typeof(CheckEdit));
        public static readonly RoutedEvent UncheckedEvent = ToggleButton.UncheckedEvent.AddOwner(typeof(CheckEdit));

        static CheckEdit()
        {
            var factory = new FrameworkElementFactory(typeof(CheckBox));
            factory.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(IsChecked)) { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay });
            factory.SetBinding(ContentControl.ContentProperty, new Binding(nameof(Content)) { RelativeSource = RelativeSource.TemplatedParent });
            factory.SetBinding(UIElement.IsEnabledProperty, new Binding(nameof(IsReadOnly)) { RelativeSource = RelativeSource.TemplatedParent, Converter = new NotConverter() });
            TemplateProperty.OverrideMetadata(typeof(CheckEdit), new FrameworkPropertyMetadata(new ControlTemplate(typeof(CheckEdit)) { VisualTree = factory }));
        }

        public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }

        public event RoutedEventHandler Checked { add => AddHandler(CheckedEvent, value); remove => RemoveHandler(CheckedEvent, value); }
        public event RoutedEventHandler Unchecked { add => AddHandler(UncheckedEvent, value); remove => RemoveHandler(UncheckedEvent, value); }

        private void OnIsCheckedChanged(bool? value)
        {
            EditValue = value;
            if (value == true) RaiseEvent(new RoutedEventArgs(CheckedEvent, this));
            else if (value == false) RaiseEvent(new RoutedEventArgs(UncheckedEvent, this));
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            IsChecked = newValue as bool?;
            base.OnEditValueChanged(oldValue, newValue);
        }

        private sealed class NotConverter : IValueConverter
        {
            public object Convert(object value, Type t, object p, System.Globalization.CultureInfo c) => !(value is bool b && b);
            public object ConvertBack(object value, Type t, object p, System.Globalization.CultureInfo c) => !(value is bool b && b);
        }
    }

    public class ListBoxEdit : BaseEdit
    {
        public static readonly DependencyProperty ShowBorderProperty = DependencyProperty.Register(nameof(ShowBorder), typeof(bool), typeof(ListBoxEdit), new PropertyMetadata(true));
        public bool ShowBorder { get => (bool)GetValue(ShowBorderProperty); set => SetValue(ShowBorderProperty, value); }
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(ListBoxEdit));
        public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register(nameof(DisplayMember), typeof(string), typeof(ListBoxEdit));
        public static readonly DependencyProperty ValueMemberProperty = DependencyProperty.Register(nameof(ValueMember), typeof(string), typeof(ListBoxEdit));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(ListBoxEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public string DisplayMember { get => (string)GetValue(DisplayMemberProperty); set => SetValue(DisplayMemberProperty, value); }
        public string ValueMember { get => (string)GetValue(ValueMemberProperty); set => SetValue(ValueMemberProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
    }

    public class ImageEdit : BaseEdit { }

    /// <summary>A WPF Slider from Minimum to Maximum whose value is the edit value.</summary>
    public class TrackBarEdit : BaseEdit
    {
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(double), typeof(TrackBarEdit), new PropertyMetadata(0d));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(double), typeof(TrackBarEdit), new PropertyMetadata(10d));

        static TrackBarEdit()
        {
            ControlTemplate template = TemplateOf(typeof(Slider), RangeBase.ValueProperty, typeof(TrackBarEdit));
            template.VisualTree.SetBinding(RangeBase.MinimumProperty, new Binding(nameof(Minimum)) { RelativeSource = RelativeSource.TemplatedParent });
            template.VisualTree.SetBinding(RangeBase.MaximumProperty, new Binding(nameof(Maximum)) { RelativeSource = RelativeSource.TemplatedParent });
            TemplateProperty.OverrideMetadata(typeof(TrackBarEdit), new FrameworkPropertyMetadata(template));
        }

        public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
    }

    public class ToggleSwitch : BaseEdit { }
}

namespace DevExpress.Xpf.Editors.Settings
{
    public enum EditSettingsHorizontalAlignment { Default, Left, Right, Center, Stretch }

    public abstract class BaseEditSettings : DependencyObject
    {
        public string DisplayFormat { get; set; }
        public EditSettingsHorizontalAlignment HorizontalContentAlignment { get; set; }
    }

    public class TextEditSettings : BaseEditSettings { }

    public class ComboBoxEditSettings : TextEditSettings
    {
        public bool IsTextEditable { get; set; } = true;
        public object ItemsSource { get; set; }
    }

    public class ToggleSwitchEditSettings : BaseEditSettings { }
}

namespace DevExpress.Xpf.Editors.Flyout
{
    public enum FlyoutPlacement { Top, Bottom, Left, Right }

    public class FlyoutSettings : Freezable
    {
        public FlyoutPlacement Placement { get; set; } = FlyoutPlacement.Top;
        public bool ShowIndicator { get; set; }
        protected override Freezable CreateInstanceCore() => new FlyoutSettings();
    }

    /// <summary>A popup beside its placement target that shows the content while IsOpen.</summary>
    public class FlyoutControl : ContentControl
    {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(FlyoutControl));
        public static readonly DependencyProperty PlacementTargetProperty = DependencyProperty.Register(nameof(PlacementTarget), typeof(UIElement), typeof(FlyoutControl));
        public static readonly DependencyProperty SettingsProperty = DependencyProperty.Register(nameof(Settings), typeof(FlyoutSettings), typeof(FlyoutControl));

        static FlyoutControl()
        {
            var popup = new FrameworkElementFactory(typeof(Popup));
            popup.SetBinding(Popup.IsOpenProperty, new Binding(nameof(IsOpen)) { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay });
            popup.SetBinding(Popup.PlacementTargetProperty, new Binding(nameof(PlacementTarget)) { RelativeSource = RelativeSource.TemplatedParent });
            popup.SetValue(Popup.PlacementProperty, PlacementMode.Right);
            popup.SetValue(Popup.StaysOpenProperty, false);
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, System.Windows.SystemColors.InfoBrush);
            border.SetValue(Border.BorderBrushProperty, System.Windows.SystemColors.ActiveBorderBrush);
            border.SetValue(Border.BorderThicknessProperty, new Thickness(1));
            border.AppendChild(content);
            popup.AppendChild(border);
            TemplateProperty.OverrideMetadata(typeof(FlyoutControl), new FrameworkPropertyMetadata(new ControlTemplate(typeof(FlyoutControl)) { VisualTree = popup }));
        }

        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public UIElement PlacementTarget { get => (UIElement)GetValue(PlacementTargetProperty); set => SetValue(PlacementTargetProperty, value); }
        public FlyoutSettings Settings { get => (FlyoutSettings)GetValue(SettingsProperty); set => SetValue(SettingsProperty, value); }
    }
}

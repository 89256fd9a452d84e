// Stand-in for DevExpress.Xpf.Editors (+ .Settings, .Flyout) of DevExpress WPF 23.1, written from the callers.
// Every editor holds its value in EditValue; the text editors show a WPF TextBox, CheckEdit and ToggleSwitch a
// CheckBox, ComboBoxEdit and LookUpEdit a ComboBox (editable for a ComboBoxEdit with IsTextEditable, without auto-complete), ListBoxEdit a
// ListBox, DateEdit a DatePicker and ImageEdit an Image bound to it; ButtonEdit draws its buttons beside the TextBox.
// IsReadOnly makes the TextBox read-only and disables the others.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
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

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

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

    /// <summary>A button of a ButtonEdit: drawn as a WPF Button that runs Command and raises Click.</summary>
    public class ButtonInfo : FrameworkContentElement
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(nameof(Content), typeof(object), typeof(ButtonInfo));
        public static readonly DependencyProperty GlyphKindProperty = DependencyProperty.Register(nameof(GlyphKind), typeof(GlyphKind), typeof(ButtonInfo));
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(nameof(Command), typeof(System.Windows.Input.ICommand), typeof(ButtonInfo));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(ButtonInfo));
        public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public GlyphKind GlyphKind { get => (GlyphKind)GetValue(GlyphKindProperty); set => SetValue(GlyphKindProperty, value); }
        public System.Windows.Input.ICommand Command { get => (System.Windows.Input.ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        public event RoutedEventHandler Click;

        /// <summary>The WPF Button that draws this button: Content, else a sign for the GlyphKind.</summary>
        internal Button CreateButton()
        {
            var button = new Button { MinWidth = 22, Padding = new Thickness(4, 0, 4, 0), Focusable = false };
            button.SetBinding(ContentControl.ContentProperty, new Binding(nameof(Content)) { Source = this, TargetNullValue = GlyphText(GlyphKind) });
            button.SetBinding(ButtonBase.CommandProperty, new Binding(nameof(Command)) { Source = this });
            button.SetBinding(ButtonBase.CommandParameterProperty, new Binding(nameof(CommandParameter)) { Source = this });
            button.Click += (s, e) => Click?.Invoke(this, new RoutedEventArgs(ButtonBase.ClickEvent, this));
            return button;
        }

        /// <summary>
        /// Glyphs are drawn here as text characters in the Button's content, where DevExpress draws
        /// image glyphs. None, User and Regular all fall to the default case and share one sign.
        /// </summary>
        internal static string GlyphText(GlyphKind kind) => kind switch
        {
            GlyphKind.Apply => "\u2713", GlyphKind.Cancel => "\u2715", GlyphKind.Down or GlyphKind.DropDown => "\u25BE", GlyphKind.Up => "\u25B4",
            GlyphKind.Left => "\u25C2", GlyphKind.Right => "\u25B8", GlyphKind.Plus => "+", GlyphKind.Minus => "\u2212", GlyphKind.Edit => "\u270E",
            GlyphKind.Search => "\u2315", GlyphKind.Refresh => "\u21BB", GlyphKind.Redo => "\u21B7", GlyphKind.Undo => "\u21B6", _ => "\u2026",
        };
    }

    public class ButtonInfoCollection : ObservableCollection<ButtonInfo> { }

    /// <summary>Base of the editors: a control with an edit value that can be made read-only.</summary>
    public abstract class BaseEdit : Control
    {
        /// <summary>
        /// EditValueChanged is a plain CLR event raised from this callback, so it does not route
        /// and cannot be handled through AddHandler or an EventSetter, unlike DevExpress, where it
        /// is the routed event BaseEdit.EditValueChangedEvent.
        /// </summary>
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) =>
            {
                ((BaseEdit)d).OnEditValueChanged(e.OldValue, e.NewValue);
                ((BaseEdit)d).EditValueChanged?.Invoke(d, new EditValueChangedEventArgs(e.OldValue, e.NewValue));
            }));
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(BaseEdit));

        /// <summary>No theme style replaces the editors' templates.</summary>
        static BaseEdit() => DefaultStyleKeyProperty.OverrideMetadata(typeof(BaseEdit), new FrameworkPropertyMetadata(typeof(BaseEdit)));

        public object EditValue { get => GetValue(EditValueProperty); set => SetValue(EditValueProperty, value); }
        public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }

        /// <summary>The edit value as text.</summary>
        public virtual string DisplayText => Convert.ToString(EditValue) ?? string.Empty;

        /// <summary>Raised after EditValue changed (by the user or a binding).</summary>
        public event EditValueChangedEventHandler EditValueChanged;

        protected virtual void OnEditValueChanged(object oldValue, object newValue) { }

        /// <summary>A template holding one element whose <paramref name="property"/> is bound two-way to EditValue.</summary>
        protected static ControlTemplate TemplateOf(Type elementType, DependencyProperty property, Type targetType)
            => new ControlTemplate(targetType) { VisualTree = EditorFactory(elementType, property) };

        /// <summary>The element PART_Editor: <paramref name="property"/> bound two-way to EditValue, read-only (a TextBox) or
        /// disabled (any other element) while IsReadOnly.</summary>
        protected static FrameworkElementFactory EditorFactory(Type elementType, DependencyProperty property)
        {
            var factory = new FrameworkElementFactory(elementType, "PART_Editor");
            factory.SetBinding(property, new Binding(nameof(EditValue)) { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            BindReadOnly(factory, elementType);
            return factory;
        }

        protected static void BindReadOnly(FrameworkElementFactory factory, Type elementType)
        {
            if (typeof(TextBoxBase).IsAssignableFrom(elementType))
                factory.SetBinding(TextBoxBase.IsReadOnlyProperty, new Binding(nameof(IsReadOnly)) { RelativeSource = RelativeSource.TemplatedParent });
            else
                factory.SetBinding(UIElement.IsEnabledProperty, new Binding(nameof(IsReadOnly)) { RelativeSource = RelativeSource.TemplatedParent, Converter = NotConverter.Instance });
        }
    }

    /// <summary>Negates a bool (IsReadOnly to IsEnabled).</summary>
    internal sealed class NotConverter : IValueConverter
    {
        public static readonly NotConverter Instance = new();
        public object Convert(object value, Type t, object p, System.Globalization.CultureInfo c) => !(value is bool b && b);
        public object ConvertBack(object value, Type t, object p, System.Globalization.CultureInfo c) => !(value is bool b && b);
    }

    /// <summary>The value of an item (its ValueMember, or the item itself) and the item of a value, for the list editors.</summary>
    internal static class ItemValues
    {
        public static object ValueOf(object item, string valueMember)
        {
            if (item == null || string.IsNullOrEmpty(valueMember)) return item;
            object value = item;
            foreach (string part in valueMember.Split('.'))
                value = value == null ? null : System.ComponentModel.TypeDescriptor.GetProperties(value)[part]?.GetValue(value);
            return value;
        }

        public static object ItemOf(object items, object value, string valueMember)
        {
            if (value != null && items is IEnumerable list)
                foreach (object item in list)
                    if (Equals(ValueOf(item, valueMember), value)) return item;
            return null;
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

        static PasswordBoxEdit()
        {
            var factory = new FrameworkElementFactory(typeof(PasswordBox), "PART_Editor");
            BindReadOnly(factory, typeof(PasswordBox));
            TemplateProperty.OverrideMetadata(typeof(PasswordBoxEdit), new FrameworkPropertyMetadata(new ControlTemplate(typeof(PasswordBoxEdit)) { VisualTree = factory }));
        }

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

    /// <summary>A TextBox with its Buttons beside it, and the default button (raising DefaultButtonClick) while
    /// AllowDefaultButton is set. The buttons are logical children, so their bindings see the DataContext.</summary>
    public class ButtonEdit : TextEdit
    {
        public static readonly DependencyProperty AllowDefaultButtonProperty = DependencyProperty.Register(nameof(AllowDefaultButton), typeof(bool), typeof(ButtonEdit),
            new PropertyMetadata(true, (d, e) => ((ButtonEdit)d).DrawButtons()));

        static ButtonEdit()
        {
            var grid = new FrameworkElementFactory(typeof(DockPanel));
            var buttons = new FrameworkElementFactory(typeof(StackPanel), "PART_Buttons");
            buttons.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            buttons.SetValue(DockPanel.DockProperty, Dock.Right);
            grid.AppendChild(buttons);
            grid.AppendChild(EditorFactory(typeof(TextBox), TextBox.TextProperty));
            TemplateProperty.OverrideMetadata(typeof(ButtonEdit), new FrameworkPropertyMetadata(new ControlTemplate(typeof(ButtonEdit)) { VisualTree = grid }));
        }

        public ButtonEdit()
        {
            Buttons.CollectionChanged += (s, e) =>
            {
                foreach (object old in e.OldItems ?? Array.Empty<object>()) RemoveLogicalChild(old);
                foreach (object item in e.NewItems ?? Array.Empty<object>()) AddLogicalChild(item);
                DrawButtons();
            };
        }

        public bool AllowDefaultButton { get => (bool)GetValue(AllowDefaultButtonProperty); set => SetValue(AllowDefaultButtonProperty, value); }
        public ButtonInfoCollection Buttons { get; } = new ButtonInfoCollection();

        public event RoutedEventHandler DefaultButtonClick;

        protected override IEnumerator LogicalChildren => Buttons.GetEnumerator();

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            DrawButtons();
        }

        private void DrawButtons()
        {
            if (GetTemplateChild("PART_Buttons") is not StackPanel panel) return;
            panel.Children.Clear();
            foreach (ButtonInfo info in Buttons) panel.Children.Add(info.CreateButton());
            if (!AllowDefaultButton) return;
            var button = new Button { Content = ButtonInfo.GlyphText(GlyphKind.Regular), MinWidth = 22, Focusable = false };
            button.Click += (s, e) => DefaultButtonClick?.Invoke(this, new RoutedEventArgs(ButtonBase.ClickEvent, this));
            panel.Children.Add(button);
        }
    }

    public class PopupBaseEdit : ButtonEdit
    {
        /// <summary>
        /// Setting IsPopupOpen opens no popup in this stub, unlike DevExpress, which opens the
        /// editor's drop-down. Only a change to false does anything here: it raises PopupClosed
        /// with the current edit value.
        /// </summary>
        public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register(nameof(IsPopupOpen), typeof(bool), typeof(PopupBaseEdit),
            new PropertyMetadata(false, (d, e) => { if (!(bool)e.NewValue) ((PopupBaseEdit)d).RaisePopupClosed(); }));
        public bool IsPopupOpen { get => (bool)GetValue(IsPopupOpenProperty); set => SetValue(IsPopupOpenProperty, value); }

        public event ClosePopupEventHandler PopupClosed;
        private void RaisePopupClosed() => PopupClosed?.Invoke(this, new ClosePopupEventArgs { EditValue = EditValue });
    }

    public class MemoEdit : PopupBaseEdit
    {
        /// <summary>
        /// The template is a bare multi-line TextBox with no PART_Buttons, so DrawButtons returns
        /// early and neither Buttons nor the default button is drawn. The text is also edited in
        /// place here, whereas the DevExpress MemoEdit edits it in a drop-down opened by its
        /// button.
        /// </summary>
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
        /// <summary>
        /// The template is a WPF DatePicker with no PART_Buttons, so any Buttons added to a
        /// DateEdit are not drawn in this stub, unlike DevExpress, where a DateEdit shows them.
        /// </summary>
        static DateEdit() => TemplateProperty.OverrideMetadata(typeof(DateEdit), new FrameworkPropertyMetadata(TemplateOf(typeof(DatePicker), DatePicker.SelectedDateProperty, typeof(DateEdit))));
    }

    /// <summary>A WPF ComboBox over ItemsSource showing DisplayMember. SelectedItem is the chosen item; EditValue is its
    /// ValueMember (the item itself when ValueMember is empty), and setting EditValue selects the item with that value.</summary>
    public class LookUpEditBase : PopupBaseEdit
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(LookUpEditBase),
            new PropertyMetadata(null, (d, e) => ((LookUpEditBase)d).SyncSelectedItem()));
        public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register(nameof(DisplayMember), typeof(string), typeof(LookUpEditBase));
        public static readonly DependencyProperty ValueMemberProperty = DependencyProperty.Register(nameof(ValueMember), typeof(string), typeof(LookUpEditBase),
            new PropertyMetadata(null, (d, e) => ((LookUpEditBase)d).SyncEditValue()));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(LookUpEditBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((LookUpEditBase)d).SyncEditValue()));

        private bool syncing;

        static LookUpEditBase()
        {
            var factory = new FrameworkElementFactory(typeof(ComboBox), "PART_Editor");
            factory.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(SelectedItem)) { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay });
            factory.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(ItemsSource)) { RelativeSource = RelativeSource.TemplatedParent });
            factory.SetBinding(ItemsControl.DisplayMemberPathProperty, new Binding(nameof(DisplayMember)) { RelativeSource = RelativeSource.TemplatedParent });
            BindReadOnly(factory, typeof(ComboBox));
            // This template holds only the ComboBox and no PART_Buttons, so Buttons and the
            // default button of a LookUpEditBase or ComboBoxEdit are never drawn here, unlike
            // DevExpress, where they appear beside the editor.
            TemplateProperty.OverrideMetadata(typeof(LookUpEditBase), new FrameworkPropertyMetadata(new ControlTemplate(typeof(LookUpEditBase)) { VisualTree = factory }));
        }

        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public string DisplayMember { get => (string)GetValue(DisplayMemberProperty); set => SetValue(DisplayMemberProperty, value); }
        public string ValueMember { get => (string)GetValue(ValueMemberProperty); set => SetValue(ValueMemberProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

        /// <summary>When the list changes (refilled in place, or another list), the item of the edit value is selected again.</summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_Editor") is not ComboBox box) return;
            ((INotifyCollectionChanged)box.Items).CollectionChanged += (s, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add && (box.SelectedItem != null || ItemValues.ItemOf(e.NewItems, EditValue, ValueMember) == null)) return;
                SyncSelectedItem();
                BindingOperations.GetBindingExpression(box, Selector.SelectedItemProperty)?.UpdateTarget();
            };
        }

        private void SyncEditValue()
        {
            // A selection lost because the value's item left the list (a list refilled in place) keeps the value.
            if (syncing || (SelectedItem == null && ItemValues.ItemOf(ItemsSource, EditValue, ValueMember) == null)) return;
            syncing = true;
            try { SetCurrentValue(EditValueProperty, ItemValues.ValueOf(SelectedItem, ValueMember)); }
            finally { syncing = false; }
        }

        private void SyncSelectedItem()
        {
            if (syncing) return;
            syncing = true;
            try { SetCurrentValue(SelectedItemProperty, ItemValues.ItemOf(ItemsSource, EditValue, ValueMember)); }
            finally { syncing = false; }
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            SyncSelectedItem();
            base.OnEditValueChanged(oldValue, newValue);
        }
    }

    /// <summary>The pick list of LookUpEditBase that also takes free text while IsTextEditable (the default): typed text
    /// is kept as typed (no auto-complete) and is the edit value, an emptied text the empty string; only a text equal to
    /// an item's selects that item. A value of no item is shown as text.</summary>
    public class ComboBoxEdit : LookUpEditBase
    {
        public static readonly DependencyProperty IsTextEditableProperty = DependencyProperty.Register(nameof(IsTextEditable), typeof(bool), typeof(ComboBoxEdit),
            new PropertyMetadata(true));
        public bool IsTextEditable { get => (bool)GetValue(IsTextEditableProperty); set => SetValue(IsTextEditableProperty, value); }

        private bool typing;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_Editor") is not ComboBox box) return;
            box.SetBinding(ComboBox.IsEditableProperty, new Binding(nameof(IsTextEditable)) { Source = this });
            box.IsTextSearchEnabled = false;
            // Only the user's typing (the editor has the keyboard) sets the value, not the text a list change clears.
            box.AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler((s, e) =>
            {
                if (typing || !box.IsKeyboardFocusWithin || box.Text == DisplayText) return;
                typing = true;
                try
                {
                    string text = box.Text;
                    // Of items with the same text, the one picked (selected) stays selected.
                    object item = box.Items.Cast<object>().OrderBy(i => i != SelectedItem).FirstOrDefault(i => Convert.ToString(ItemValues.ValueOf(i, DisplayMember)) == text);
                    if (item != SelectedItem)
                    {
                        // A cleared selection empties the ComboBox's text: the typed text and its caret are put back.
                        int caret = (e.OriginalSource as TextBox)?.CaretIndex ?? text.Length;
                        SetCurrentValue(SelectedItemProperty, item);
                        if (box.Text != text)
                        {
                            box.Text = text;
                            if (e.OriginalSource is TextBox editor) editor.CaretIndex = caret;
                        }
                    }
                    if (item == null) SetCurrentValue(EditValueProperty, text);
                }
                finally { typing = false; }
            }));
            ((INotifyCollectionChanged)box.Items).CollectionChanged += (s, e) => ShowValueText();
            ShowValueText();
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            base.OnEditValueChanged(oldValue, newValue);
            ShowValueText();
        }

        private void ShowValueText()
        {
            if (IsTextEditable && GetTemplateChild("PART_Editor") is ComboBox { IsKeyboardFocusWithin: false, SelectedItem: null } box && box.Text != DisplayText)
                box.Text = DisplayText;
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
            BindReadOnly(factory, typeof(CheckBox));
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
    }

    /// <summary>A WPF ListBox over ItemsSource showing DisplayMember; SelectedItem and EditValue (its ValueMember) follow
    /// each other as in ComboBoxEdit.</summary>
    public class ListBoxEdit : BaseEdit
    {
        public static readonly DependencyProperty ShowBorderProperty = DependencyProperty.Register(nameof(ShowBorder), typeof(bool), typeof(ListBoxEdit),
            new PropertyMetadata(true, (d, e) => ((ListBoxEdit)d).OnApplyTemplate()));
        public bool ShowBorder { get => (bool)GetValue(ShowBorderProperty); set => SetValue(ShowBorderProperty, value); }
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(ListBoxEdit),
            new PropertyMetadata(null, (d, e) => ((ListBoxEdit)d).SyncSelectedItem()));
        public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register(nameof(DisplayMember), typeof(string), typeof(ListBoxEdit));
        public static readonly DependencyProperty ValueMemberProperty = DependencyProperty.Register(nameof(ValueMember), typeof(string), typeof(ListBoxEdit),
            new PropertyMetadata(null, (d, e) => ((ListBoxEdit)d).SyncEditValue()));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(ListBoxEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ListBoxEdit)d).SyncEditValue()));
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public string DisplayMember { get => (string)GetValue(DisplayMemberProperty); set => SetValue(DisplayMemberProperty, value); }
        public string ValueMember { get => (string)GetValue(ValueMemberProperty); set => SetValue(ValueMemberProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

        private bool syncing;

        static ListBoxEdit()
        {
            var factory = new FrameworkElementFactory(typeof(ListBox), "PART_Editor");
            factory.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(SelectedItem)) { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay });
            factory.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(ItemsSource)) { RelativeSource = RelativeSource.TemplatedParent });
            factory.SetBinding(ItemsControl.DisplayMemberPathProperty, new Binding(nameof(DisplayMember)) { RelativeSource = RelativeSource.TemplatedParent });
            BindReadOnly(factory, typeof(ListBox));
            TemplateProperty.OverrideMetadata(typeof(ListBoxEdit), new FrameworkPropertyMetadata(new ControlTemplate(typeof(ListBoxEdit)) { VisualTree = factory }));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_Editor") is ListBox box) box.BorderThickness = new Thickness(ShowBorder ? 1 : 0);
        }

        private void SyncEditValue()
        {
            if (syncing) return;
            syncing = true;
            try { SetCurrentValue(EditValueProperty, ItemValues.ValueOf(SelectedItem, ValueMember)); }
            finally { syncing = false; }
        }

        private void SyncSelectedItem()
        {
            if (syncing) return;
            syncing = true;
            try { SetCurrentValue(SelectedItemProperty, ItemValues.ItemOf(ItemsSource, EditValue, ValueMember)); }
            finally { syncing = false; }
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            SyncSelectedItem();
            base.OnEditValueChanged(oldValue, newValue);
        }
    }

    /// <summary>A WPF Image showing the edit value (an ImageSource, or the bytes of an image).</summary>
    public class ImageEdit : BaseEdit
    {
        static ImageEdit() => TemplateProperty.OverrideMetadata(typeof(ImageEdit), new FrameworkPropertyMetadata(TemplateOf(typeof(Image), Image.SourceProperty, typeof(ImageEdit))));
    }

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

    /// <summary>A WPF CheckBox whose IsChecked is the edit value.</summary>
    public class ToggleSwitch : BaseEdit
    {
        static ToggleSwitch() => TemplateProperty.OverrideMetadata(typeof(ToggleSwitch), new FrameworkPropertyMetadata(TemplateOf(typeof(CheckBox), ToggleButton.IsCheckedProperty, typeof(ToggleSwitch))));
    }
}

namespace DevExpress.Xpf.Editors.Settings
{
    public enum EditSettingsHorizontalAlignment { Default, Left, Right, Center, Stretch }

    /// <summary>How a grid column or bar item edits its value. A Freezable, so bindings set on it see the DataContext of
    /// the element that holds it.</summary>
    public abstract class BaseEditSettings : Freezable
    {
        /// <summary>
        /// DisplayFormat and HorizontalContentAlignment are plain CLR properties here, so a binding
        /// cannot target them, and nothing in this stub reads them. In DevExpress both are
        /// dependency properties that format and align the shown value.
        /// </summary>
        public string DisplayFormat { get; set; }
        public EditSettingsHorizontalAlignment HorizontalContentAlignment { get; set; }
        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public class TextEditSettings : BaseEditSettings { }

    /// <summary>A pick list: a bar edit item with these settings is drawn as a ComboBoxEdit.</summary>
    public class ComboBoxEditSettings : TextEditSettings
    {
        /// <summary>
        /// Here this class derives straight from TextEditSettings, whereas in DevExpress it derives
        /// through ButtonEditSettings, PopupBaseEditSettings and LookUpEditSettingsBase.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(ComboBoxEditSettings));
        public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register(nameof(DisplayMember), typeof(string), typeof(ComboBoxEditSettings));
        public static readonly DependencyProperty ValueMemberProperty = DependencyProperty.Register(nameof(ValueMember), typeof(string), typeof(ComboBoxEditSettings));
        /// <summary>
        /// IsTextEditable is a plain CLR property in this stub, so it cannot be bound, unlike
        /// DevExpress, where it is a dependency property.
        /// </summary>
        public bool IsTextEditable { get; set; } = true;
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public string DisplayMember { get => (string)GetValue(DisplayMemberProperty); set => SetValue(DisplayMemberProperty, value); }
        public string ValueMember { get => (string)GetValue(ValueMemberProperty); set => SetValue(ValueMemberProperty, value); }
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
            // The popup is always placed to the right of PlacementTarget and shows no indicator,
            // because this stub never reads Settings. DevExpress places the flyout by
            // FlyoutSettings.Placement and draws the indicator when ShowIndicator is set.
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
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FlyoutControl), new FrameworkPropertyMetadata(typeof(FlyoutControl)));
        }

        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public UIElement PlacementTarget { get => (UIElement)GetValue(PlacementTargetProperty); set => SetValue(PlacementTargetProperty, value); }
        public FlyoutSettings Settings { get => (FlyoutSettings)GetValue(SettingsProperty); set => SetValue(SettingsProperty, value); }
    }
}

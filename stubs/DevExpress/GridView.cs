// Stand-in for the views of DevExpress.Xpf.Grid (DataViewBase, TableView, SelectionView, TreeListView) of DevExpress WPF
// 23.1, written from the callers. A view draws the rows of its grid with a WPF DataGrid whose columns are made from the
// grid's GridColumns: header, width, FieldName binding, read-only where editing is off or the field can't be written; a
// bool field (or ToggleSwitchEditSettings) is a CheckBox, ComboBoxEditSettings a pick list, a CellTemplate is shown with
// the cell's GridCellData; a grid without columns shows the rows' own fields. The DataGrid's selection is the grid's
// SelectedItem, CurrentItem and SelectedItems and the view's FocusedRowHandle/FocusedRow. Editing a cell raises
// ShownEditor, CellValueChanging, CellValueChanged and RowUpdated, a double click on a row RowDoubleClick; the view's
// ContextMenu opens on its rows. A grid with a detail descriptor shows its detail grids below an expanded row (the
// toggle in front of each row, or ExpandMasterRow); a tree list shows its nodes indented, each with its toggle.
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.IO.Compression;
using System.Security;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid.TreeList;

namespace DevExpress.Xpf.Grid
{
    public abstract class DataViewBase : Control
    {
        public static readonly DependencyProperty FocusedRowProperty = DependencyProperty.Register(nameof(FocusedRow), typeof(object), typeof(DataViewBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty FocusedRowHandleProperty = DependencyProperty.Register(nameof(FocusedRowHandle), typeof(int), typeof(DataViewBase),
            new FrameworkPropertyMetadata(int.MinValue, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DataViewBase)d).OnFocusedRowHandleChanged()));
        public static readonly DependencyProperty AllowEditingProperty = DependencyProperty.Register(nameof(AllowEditing), typeof(bool), typeof(DataViewBase),
            new PropertyMetadata(true, (d, e) => ((DataViewBase)d).InvalidateColumns()));

        /// <summary>Gives the event args the view raises the view as their Source.</summary>
        private static readonly RoutedEvent ViewEvent = EventManager.RegisterRoutedEvent("ViewEvent", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(DataViewBase));
        private static readonly Thickness CellMargin = new(3, 1, 3, 1);

        private readonly Dictionary<DataGridColumn, GridColumn> columnOf = new();
        private DataControlBase dataControl;
        private IList selectedItems;
        private bool syncing, columnsPending, endingEdit;

        static DataViewBase()
        {
            TemplateProperty.OverrideMetadata(typeof(DataViewBase),
                new FrameworkPropertyMetadata(new ControlTemplate(typeof(DataViewBase)) { VisualTree = new FrameworkElementFactory(typeof(DataGrid), "PART_Grid") }));
            IsTabStopProperty.OverrideMetadata(typeof(DataViewBase), new FrameworkPropertyMetadata(false));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataViewBase), new FrameworkPropertyMetadata(typeof(DataViewBase)));
        }

        public object FocusedRow { get => GetValue(FocusedRowProperty); set => SetValue(FocusedRowProperty, value); }
        public int FocusedRowHandle { get => (int)GetValue(FocusedRowHandleProperty); set => SetValue(FocusedRowHandleProperty, value); }
        public bool AllowEditing { get => (bool)GetValue(AllowEditingProperty); set => SetValue(AllowEditingProperty, value); }

        /// <summary>The grid or tree list that shows this view.</summary>
        public DataControlBase DataControl
        {
            get => dataControl;
            internal set { dataControl = value; OnSelectedItemsChanged(selectedItems, value?.SelectedItems); }
        }

        /// <summary>The search box; the stand-in has none.</summary>
        public Control SearchControl { get; protected set; }

        /// <summary>The DataGrid that draws the rows.</summary>
        internal DataGrid Table { get; private set; }

        /// <summary>For the grid drawn in a detail row: the view declared in the detail descriptor, whose handlers hear
        /// this view's events.</summary>
        internal DataViewBase Declared { get; set; }

        private DataViewBase Handlers => Declared ?? this;

        public event RowDoubleClickEventHandler RowDoubleClick;
        public event EditorEventHandler ShownEditor;
        public event FocusedRowChangedEventHandler FocusedRowChanged;

        internal static T Sourced<T>(T e, object source) where T : RoutedEventArgs
        {
            e.RoutedEvent = ViewEvent;
            e.Source = source;
            return e;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Table = GetTemplateChild("PART_Grid") as DataGrid;
            if (Table == null) return;
            Table.AutoGenerateColumns = false;
            Table.CanUserAddRows = false;
            Table.CanUserDeleteRows = false;
            Table.HeadersVisibility = DataGridHeadersVisibility.Column;
            Table.RowDetailsVisibilityMode = DataGridRowDetailsVisibilityMode.Collapsed;
            Table.SelectionChanged += OnTableSelectionChanged;
            Table.PreviewMouseDoubleClick += OnTableDoubleClick;
            Table.PreviewMouseRightButtonDown += OnTableRightButtonDown;
            Table.PreparingCellForEdit += OnPreparingCellForEdit;
            Table.CellEditEnding += OnCellEditEnding;
            Table.RowEditEnding += OnRowEditEnding;
            Table.LoadingRow += OnLoadingRow;
            Table.LoadingRowDetails += OnLoadingRowDetails;
            Table.Sorting += OnTableSorting;
            Table.AutoGeneratingColumn += (s, e) => e.Column.CanUserSort = typeof(IComparable).IsAssignableFrom(e.PropertyType);
            OnSourceChanged();
        }

        /// <summary>Focusing the view puts the keyboard into its rows.</summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (e.NewFocus == this) Table?.Focus();
        }

        // ------------------------------------------------------------ rows and columns
        /// <summary>The rows the DataGrid shows.</summary>
        internal virtual IEnumerable ShownRows() => dataControl?.ItemsSource as IEnumerable ?? (dataControl?.ItemsSource as IListSource)?.GetList();

        /// <summary>The rows of all nodes of a tree list, depth first; null for a table.</summary>
        internal virtual IList NodeRows => null;

        internal virtual void OnRowsChanged() { }

        /// <summary>Shows the grid's rows and columns anew and focuses the selected row where it is still there, else the
        /// first row (single selection).</summary>
        internal virtual void OnSourceChanged()
        {
            if (Table == null || dataControl == null) return;
            if (endingEdit) { Dispatcher.BeginInvoke(new Action(OnSourceChanged)); return; }
            EndEdit();
            syncing = true;
            try
            {
                Table.SelectionMode = selectedItems != null || this is SelectionView ? DataGridSelectionMode.Extended : DataGridSelectionMode.Single;
                Table.ItemsSource = ShownRows();
                BuildColumns();
                SelectListInTable();
            }
            finally { syncing = false; }
            IList rows = dataControl.RowList;
            object focus = dataControl.SelectedItem ?? dataControl.CurrentItem;
            if (focus == null || !rows.Contains(focus))
                focus = Table.SelectionMode == DataGridSelectionMode.Single && rows.Count > 0 ? rows[0] : null;
            dataControl.FocusRow(focus);
        }

        /// <summary>Shows the rows again (a tree list after nodes were expanded or collapsed).</summary>
        internal void ShowTableRows()
        {
            if (Table == null) return;
            EndEdit();
            syncing = true;
            try { Table.ItemsSource = ShownRows(); SelectListInTable(); }
            finally { syncing = false; }
            SelectInTable(dataControl?.SelectedItem);
        }

        internal void RefreshFocusedRow()
        {
            if (dataControl != null) SetCurrentValue(FocusedRowProperty, dataControl.GetRow(FocusedRowHandle));
        }

        /// <summary>Reads the rows' values again (not while a row is being edited).</summary>
        internal void RefreshRows()
        {
            try { if (Table != null && !endingEdit) Table.Items.Refresh(); }
            catch (InvalidOperationException) { }
        }

        /// <summary>Redraws the columns once the current changes are done.</summary>
        internal void InvalidateColumns()
        {
            if (Table == null || columnsPending) return;
            columnsPending = true;
            Dispatcher.BeginInvoke(DispatcherPriority.DataBind, new Action(() =>
            {
                if (!columnsPending) return;
                syncing = true;
                try { BuildColumns(); }
                finally { syncing = false; }
            }));
        }

        private void BuildColumns()
        {
            columnsPending = false;
            if (Table == null || dataControl == null) return;
            EndEdit();
            Table.AutoGenerateColumns = false;
            Table.Columns.Clear();
            columnOf.Clear();
            Table.IsReadOnly = !AllowEditing;
            foreach (DataGridColumn leading in LeadingColumns()) Table.Columns.Add(leading);
            int frozen = Table.Columns.Count;
            bool typeKnown = dataControl.Fields().Count > 0;
            foreach (GridColumn column in dataControl.Columns.Where(c => c.Visible).OrderBy(c => c.Fixed == FixedStyle.Left ? 0 : c.Fixed == FixedStyle.Right ? 2 : 1))
            {
                DataGridColumn drawn = CreateColumn(column, typeKnown);
                columnOf[drawn] = column;
                Table.Columns.Add(drawn);
                if (column.Fixed == FixedStyle.Left) frozen++;
            }
            Table.FrozenColumnCount = frozen;
            Table.AutoGenerateColumns = dataControl.Columns.Count == 0;
            Table.RowDetailsTemplate = (dataControl as GridControl)?.DetailDescriptor == null ? null
                : new DataTemplate { VisualTree = new FrameworkElementFactory(typeof(ContentControl)) };
        }

        /// <summary>Ends a row's edit (committed where it can be) before the rows or columns change.</summary>
        private void EndEdit()
        {
            if (!endingEdit && !Table.CommitEdit(DataGridEditingUnit.Row, true)) Table.CancelEdit(DataGridEditingUnit.Row);
        }

        /// <summary>The columns in front of the grid's own: the detail toggle of a master-detail grid.</summary>
        internal virtual IEnumerable<DataGridColumn> LeadingColumns()
        {
            if (dataControl is not GridControl { DetailDescriptor: not null } grid) yield break;
            yield return new CellColumn(row =>
            {
                var toggle = new ToggleButton { Content = "\u25B8", IsChecked = grid.IsMasterRowExpanded(grid.IndexOf(row)), Focusable = false, Padding = new Thickness(3, 0, 3, 0) };
                toggle.Click += (s, e) =>
                {
                    int handle = grid.IndexOf(row);
                    if (toggle.IsChecked == true) grid.ExpandMasterRow(handle); else grid.CollapseMasterRow(handle);
                    toggle.IsChecked = grid.IsMasterRowExpanded(handle);
                };
                return toggle;
            });
        }

        private DataGridColumn CreateColumn(GridColumn c, bool typeKnown)
        {
            string field = c.FieldName;
            PropertyDescriptor property = dataControl.FieldProperty(field);
            var grid = dataControl as GridControl;
            bool unbound = typeKnown && property == null && !string.IsNullOrEmpty(field) && grid?.HasUnboundData == true;
            bool readOnly = !AllowEditing || c.ReadOnly || string.IsNullOrEmpty(field) || (typeKnown && (property == null || property.IsReadOnly));
            Type type = property == null ? null : Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            CellColumn column;
            if (c.CellTemplate != null) column = new CellColumn(row => TemplateCell(row, c, readOnly));
            else if (unbound) column = new CellColumn(row => grid.GetCellValue(grid.IndexOf(row), c) is var value && value is ImageSource image
                ? new Image { MaxHeight = 20, Stretch = Stretch.Uniform, Source = image } : new TextBlock { Margin = CellMargin, Text = Format(value, c) });
            else if (type == typeof(bool) || c.EditSettings is ToggleSwitchEditSettings) column = new CellColumn(row => CheckCell(row, c, readOnly));
            else if (type != null && (typeof(ImageSource).IsAssignableFrom(type) || type == typeof(byte[]))) column = new CellColumn(row => ImageCell(c));
            else column = new CellColumn(row => TextCell(c, type), readOnly ? null : row => EditCell(row, c));
            column.Header = new GridColumnHeader { Content = c.Header ?? field, ContentTemplate = c.HeaderTemplate, DataContext = c };
            column.Width = !double.IsNaN(c.Width.Value) ? new DataGridLength(c.Width.Value)
                : this is TableView { AutoWidth: true } ? new DataGridLength(1, DataGridLengthUnitType.Star) : DataGridLength.Auto;
            column.SortMemberPath = unbound ? null : field;
            column.CanUserSort = !string.IsNullOrEmpty(column.SortMemberPath) && (type == null || typeof(IComparable).IsAssignableFrom(type));
            return column;
        }

        private static string Format(object value, GridColumn c)
        {
            string format = c.EditSettings?.DisplayFormat;
            return string.IsNullOrEmpty(format) ? Convert.ToString(value, CultureInfo.CurrentCulture)
                : string.Format(CultureInfo.CurrentCulture, format.Contains('{') ? format : "{0:" + format + "}", value);
        }

        private static FrameworkElement ImageCell(GridColumn c)
        {
            var image = new Image { MaxHeight = 20, Stretch = Stretch.Uniform };
            image.SetBinding(Image.SourceProperty, new Binding(c.FieldName) { Mode = BindingMode.OneWay });
            return image;
        }

        private static FrameworkElement TextCell(GridColumn c, Type type)
        {
            bool number = type == typeof(decimal) || (type != null && type.IsPrimitive && type != typeof(bool) && type != typeof(char));
            var text = new TextBlock { Margin = CellMargin, TextAlignment = number ? TextAlignment.Right : TextAlignment.Left };
            if (string.IsNullOrEmpty(c.FieldName)) return text;
            string format = c.EditSettings?.DisplayFormat;
            text.SetBinding(TextBlock.TextProperty, new Binding(c.FieldName)
            {
                Mode = BindingMode.OneWay, ConverterCulture = CultureInfo.CurrentCulture,
                StringFormat = string.IsNullOrEmpty(format) || format.Contains('{') ? format : "{0:" + format + "}",
                Converter = c.EditSettings is ComboBoxEditSettings settings ? new LookUpText(settings) : null,
            });
            return text;
        }

        /// <summary>The editor of a cell: a TextEdit, or a ComboBoxEdit for ComboBoxEditSettings; its value reaches the row
        /// when the edit is committed (CellEditEnding). It shows and reads the value in the current culture, as the cells.</summary>
        private static FrameworkElement EditCell(object row, GridColumn c)
        {
            BaseEdit edit;
            if (c.EditSettings is ComboBoxEditSettings settings)
            {
                var combo = new ComboBoxEdit { DisplayMember = settings.DisplayMember, ValueMember = settings.ValueMember, IsTextEditable = settings.IsTextEditable };
                combo.SetBinding(LookUpEditBase.ItemsSourceProperty, new Binding(nameof(ComboBoxEditSettings.ItemsSource)) { Source = settings });
                edit = combo;
            }
            else edit = new TextEdit();
            edit.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            PropertyDescriptor property = DataControlBase.PathProperty(row, c.FieldName);
            bool writable = property is { IsReadOnly: false };
            edit.IsReadOnly = !writable;
            edit.SetBinding(BaseEdit.EditValueProperty, new Binding(c.FieldName)
            {
                Mode = writable ? BindingMode.TwoWay : BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                BindingGroupName = nameof(DataViewBase),
            });
            return edit;
        }

        /// <summary>A CheckBox that writes the row at once and raises the cell and row events.</summary>
        private FrameworkElement CheckCell(object row, GridColumn c, bool readOnly)
        {
            bool writable = !readOnly && DataControlBase.PathProperty(row, c.FieldName) is { IsReadOnly: false };
            var box = new CheckBox { HorizontalAlignment = HorizontalAlignment.Center, IsEnabled = writable, Focusable = false };
            if (string.IsNullOrEmpty(c.FieldName)) return box;
            box.SetBinding(ToggleButton.IsCheckedProperty, new Binding(c.FieldName)
            {
                Mode = writable ? BindingMode.TwoWay : BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
            });
            box.Click += (s, e) =>
            {
                object old = DataControlBase.ReadField(row, c.FieldName);
                RaiseCellValue(false, row, c, box.IsChecked, old);
                BindingOperations.GetBindingExpression(box, ToggleButton.IsCheckedProperty)?.UpdateSource();
                RaiseCellValue(true, row, c, DataControlBase.ReadField(row, c.FieldName), old);
                RaiseRowUpdated(row);
            };
            return box;
        }

        /// <summary>The column's CellTemplate over the cell's GridCellData (Value bound to the field, Row, Column).</summary>
        private static FrameworkElement TemplateCell(object row, GridColumn c, bool readOnly)
        {
            var data = new GridCellData { Row = row, Column = c };
            if (!string.IsNullOrEmpty(c.FieldName))
            {
                bool writable = !readOnly && DataControlBase.PathProperty(row, c.FieldName) is { IsReadOnly: false };
                BindingOperations.SetBinding(data, GridCellData.ValueProperty, new Binding(c.FieldName) { Source = row, Mode = writable ? BindingMode.TwoWay : BindingMode.OneWay });
            }
            return new ContentPresenter { Content = data, ContentTemplate = c.CellTemplate };
        }

        // ------------------------------------------------------------ selection
        /// <summary>The rows selected in the DataGrid.</summary>
        internal List<object> SelectedRows() => Table?.SelectedItems.Cast<object>().ToList() ?? new List<object>();

        internal void UnselectAll() => Table?.UnselectAll();

        internal void SelectRow(object row) { if (row != null && Table != null && !Table.SelectedItems.Contains(row)) Table.SelectedItems.Add(row); }

        internal void OnSelectedItemsChanged(IList oldList, IList newList)
        {
            if (oldList is INotifyCollectionChanged oldItems) oldItems.CollectionChanged -= OnSelectedListChanged;
            selectedItems = newList;
            if (newList is INotifyCollectionChanged newItems) newItems.CollectionChanged += OnSelectedListChanged;
            OnSourceChanged();
        }

        private void OnSelectedListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (syncing) return;
            syncing = true;
            try { SelectListInTable(); }
            finally { syncing = false; }
        }

        /// <summary>Marks in the DataGrid the rows of the SelectedItems list.</summary>
        private void SelectListInTable()
        {
            if (Table?.SelectionMode != DataGridSelectionMode.Extended || selectedItems == null) return;
            Table.SelectedItems.Clear();
            foreach (object row in selectedItems)
                if (Table.Items.Contains(row)) Table.SelectedItems.Add(row);
        }

        /// <summary>Selects the row in the DataGrid (with several rows marked: makes it the current row) and shows it.</summary>
        internal void SelectInTable(object row)
        {
            if (Table == null) return;
            bool wasSyncing = syncing;
            syncing = true;
            try
            {
                bool shown = row != null && Table.Items.Contains(row);
                if (Table.SelectionMode == DataGridSelectionMode.Extended) { if (shown) Table.CurrentItem = row; }
                else if (!shown) Table.UnselectAll();
                else if (!ReferenceEquals(Table.SelectedItem, row)) Table.SelectedItem = row;
                if (shown) Table.ScrollIntoView(row);
            }
            finally { syncing = wasSyncing; }
        }

        private void OnTableSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != Table || syncing || dataControl == null) return;
            dataControl.FocusRow(e.AddedItems.Count > 0 ? e.AddedItems[e.AddedItems.Count - 1] : Table.SelectedItem, true);
            if (selectedItems == null || selectedItems.IsReadOnly || selectedItems.IsFixedSize) return;
            syncing = true;
            try
            {
                foreach (object row in e.RemovedItems) selectedItems.Remove(row);
                foreach (object row in e.AddedItems)
                    if (!selectedItems.Contains(row))
                        try { selectedItems.Add(row); } catch (ArgumentException) { }
            }
            finally { syncing = false; }
        }

        private void OnFocusedRowHandleChanged()
        {
            if (dataControl == null || dataControl.IsFocusing) return;
            object row = dataControl.GetRow(FocusedRowHandle);
            if (row != null || FocusedRowHandle == int.MinValue) dataControl.FocusRow(row);
        }

        internal void RaiseFocusedRowChanged(object row) => Handlers.FocusedRowChanged?.Invoke(this, Sourced(new FocusedRowChangedEventArgs { NewRow = row }, this));

        private void OnTableRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (HitRow(e.OriginalSource as DependencyObject, out _) is DataGridRow row && !row.IsSelected) Table.SelectedItem = row.Item;
        }

        // ------------------------------------------------------------ hit test, events
        /// <summary>The row and cell of this view's DataGrid that hold <paramref name="d"/>; no row where d lies outside the
        /// rows or in a detail grid.</summary>
        private DataGridRow HitRow(DependencyObject d, out DataGridCell cell)
        {
            cell = null;
            for (; d != null; d = d is Visual or System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(d) : LogicalTreeHelper.GetParent(d))
            {
                if (d is DataGridDetailsPresenter || d == Table) return null;
                if (d is DataGridCell c) cell ??= c;
                if (d is DataGridRow row) return ItemsControl.ItemsControlFromItemContainer(row) == Table ? row : null;
            }
            return null;
        }

        internal TableViewHitInfo HitInfo(DependencyObject d)
        {
            DataGridRow row = HitRow(d, out DataGridCell cell);
            GridColumn column = cell != null && columnOf.TryGetValue(cell.Column, out GridColumn c) ? c : null;
            return new TableViewHitInfo { RowHandle = row == null ? int.MinValue : dataControl.IndexOf(row.Item), Column = column, InRowCell = column != null };
        }

        internal FrameworkElement CellElement(int rowHandle, ColumnBase column)
        {
            object item = dataControl?.GetRow(rowHandle);
            DataGridColumn drawn = columnOf.FirstOrDefault(p => p.Value == column).Key;
            if (item == null || drawn == null || Table.ItemContainerGenerator.ContainerFromItem(item) is not DataGridRow row) return null;
            FrameworkElement content = drawn.GetCellContent(row);
            return content?.Parent as DataGridCell ?? content;
        }

        /// <summary>Raises RowDoubleClick before the second click reaches the cell, which would start its edit and take the
        /// clicked element out of the row; a double click that RowDoubleClick handles starts no edit.</summary>
        private void OnTableDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left || Handlers.RowDoubleClick == null || HitRow(e.OriginalSource as DependencyObject, out _) == null) return;
            e.Handled = true;
            Handlers.RowDoubleClick(this, Sourced(new RowDoubleClickEventArgs { HitInfo = HitInfo(e.OriginalSource as DependencyObject) }, this));
        }

        private void OnPreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            if (e.EditingElement is BaseEdit edit && columnOf.TryGetValue(e.Column, out GridColumn column))
                Handlers.ShownEditor?.Invoke(this, Sourced(new EditorEventArgs { Editor = edit, Column = column, RowHandle = dataControl.IndexOf(e.Row.Item) }, this));
        }

        /// <summary>Commits the editor's value to the row between CellValueChanging and CellValueChanged.</summary>
        private void OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.EditingElement is not BaseEdit edit || !columnOf.TryGetValue(e.Column, out GridColumn column)) return;
            BindingExpression binding = BindingOperations.GetBindingExpression(edit, BaseEdit.EditValueProperty);
            if (e.EditAction == DataGridEditAction.Cancel || edit.IsReadOnly) { binding?.UpdateTarget(); return; }
            object row = e.Row.Item, old = DataControlBase.ReadField(row, column.FieldName);
            endingEdit = true;
            try
            {
                RaiseCellValue(false, row, column, edit.EditValue, old);
                binding?.UpdateSource();
                object value = DataControlBase.ReadField(row, column.FieldName);
                if (!Equals(value, old)) RaiseCellValue(true, row, column, value, old);
            }
            finally { endingEdit = false; }
        }

        private void OnRowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            object row = e.Row.Item;
            if (e.EditAction == DataGridEditAction.Commit) Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => RaiseRowUpdated(row)));
        }

        internal virtual void RaiseCellValue(bool changed, object row, GridColumn column, object value, object oldValue) { }

        internal virtual void RaiseRowUpdated(object row) { }

        // ------------------------------------------------------------ details, sorting
        private void OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            if (dataControl is GridControl { DetailDescriptor: not null } grid)
                e.Row.DetailsVisibility = grid.IsMasterRowExpanded(grid.IndexOf(e.Row.Item)) ? Visibility.Visible : Visibility.Collapsed;
        }

        internal void ShowDetails(object row, bool show)
        {
            if (row != null && Table?.ItemContainerGenerator.ContainerFromItem(row) is DataGridRow container)
                container.DetailsVisibility = show ? Visibility.Visible : Visibility.Collapsed;
        }

        private void OnLoadingRowDetails(object sender, DataGridRowDetailsEventArgs e)
        {
            if (e.DetailsElement is ContentControl { Content: null } host && dataControl is GridControl grid)
                host.Content = Detail(grid.DetailDescriptor);
        }

        /// <summary>The detail of a row (its DataContext): the grid of a DataControlDetailDescriptor with its columns and
        /// view copied (the declared view's handlers hear the copy's events), its ItemsSourceBinding and the declared grid's
        /// SelectedItem/CurrentItem bindings applied, or a tab
        /// per descriptor of a TabViewDetailDescriptor.</summary>
        private static object Detail(DetailDescriptorBase descriptor)
        {
            switch (descriptor)
            {
                case TabViewDetailDescriptor tabs:
                    var tabControl = new TabControl();
                    foreach (DetailDescriptorBase d in tabs.DetailDescriptors)
                        tabControl.Items.Add(new TabItem
                        {
                            Header = (d as DataControlDetailDescriptor)?.DataControl?.DetailHeaderContent ?? (tabControl.Items.Count + 1).ToString(CultureInfo.CurrentCulture),
                            Content = Detail(d),
                        });
                    return tabControl;
                case DataControlDetailDescriptor { DataControl: GridControl source } detail:
                    var grid = new GridControl { AutoGenerateColumns = source.AutoGenerateColumns, View = new TableView { AllowEditing = source.View?.AllowEditing ?? true, Declared = source.View } };
                    foreach (GridColumn c in source.Columns) grid.Columns.Add(c.Copy());
                    if (detail.ItemsSourceBinding != null) grid.SetBinding(DataControlBase.ItemsSourceProperty, detail.ItemsSourceBinding);
                    foreach (DependencyProperty p in new[] { DataControlBase.SelectedItemProperty, DataControlBase.CurrentItemProperty })
                        if (BindingOperations.GetBindingBase(source, p) is BindingBase b) grid.SetBinding(p, b);
                    return grid;
                default:
                    return null;
            }
        }

        /// <summary>Sorts a column with SortMode Custom through the grid's CustomColumnSort.</summary>
        private void OnTableSorting(object sender, DataGridSortingEventArgs e)
        {
            if (!columnOf.TryGetValue(e.Column, out GridColumn column) || column.SortMode != ColumnSortMode.Custom
                || dataControl is not GridControl { HasCustomSort: true } grid || CollectionViewSource.GetDefaultView(Table.ItemsSource) is not ListCollectionView view) return;
            e.Handled = true;
            ListSortDirection direction = e.Column.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            foreach (DataGridColumn other in Table.Columns) other.SortDirection = null;
            e.Column.SortDirection = direction;
            view.CustomSort = Comparer<object>.Create((a, b) => direction == ListSortDirection.Ascending ? grid.CompareRows(column, a, b) : grid.CompareRows(column, b, a));
        }

        // ------------------------------------------------------------ the view's API
        public void MoveFocusedRow(int rowHandle) => FocusedRowHandle = rowHandle;
        /// <summary>
        /// CommitEditing itself takes no notice of force or cleanup: it always tries to commit the
        /// row's edit through the DataGrid.
        /// </summary>
        public bool CommitEditing() => CommitEditing(false);
        public bool CommitEditing(bool force, bool cleanup = false) => endingEdit || Table == null || Table.CommitEdit(DataGridEditingUnit.Row, true);
        /// <summary>The editor's value reaches the row when the cell edit ends.</summary>
        public bool PostEditor() => true;
        /// <summary>
        /// This stub shows no search panel and ignores moveFocusToSearchPanel. DevExpress shows the
        /// view's search panel here and, when asked, moves the focus into it.
        /// </summary>
        public void ShowSearchPanel(bool moveFocusToSearchPanel) { }
    }

    public abstract class GridViewBase : DataViewBase
    {
        public static readonly DependencyProperty ShowGroupPanelProperty = DependencyProperty.Register(nameof(ShowGroupPanel), typeof(bool), typeof(GridViewBase), new PropertyMetadata(true));
        /// <summary>The stand-in draws no group panel and groups no rows.</summary>
        public bool ShowGroupPanel { get => (bool)GetValue(ShowGroupPanelProperty); set => SetValue(ShowGroupPanelProperty, value); }

        public GridControl Grid => DataControl as GridControl;
    }

    public class TableViewHitInfo
    {
        public int RowHandle { get; set; } = int.MinValue;
        public GridColumn Column { get; set; }
        public bool InRowCell { get; set; }
    }

    public class TableView : GridViewBase
    {
        public static readonly DependencyProperty AutoWidthProperty = DependencyProperty.Register(nameof(AutoWidth), typeof(bool), typeof(TableView),
            new PropertyMetadata(false, (d, e) => ((TableView)d).InvalidateColumns()));
        /// <summary>Columns without a width share the view's width.</summary>
        public bool AutoWidth { get => (bool)GetValue(AutoWidthProperty); set => SetValue(AutoWidthProperty, value); }

        public event CellValueChangedEventHandler CellValueChanging;
        public event CellValueChangedEventHandler CellValueChanged;
        public event System.EventHandler<RowEventArgs> RowUpdated;

        /// <summary>What lies under an element of the view: its row and cell.</summary>
        public TableViewHitInfo CalcHitInfo(DependencyObject d) => HitInfo(d);

        public FrameworkElement GetCellElementByRowHandleAndColumn(int rowHandle, ColumnBase column) => CellElement(rowHandle, column);

        /// <summary>
        /// This stub opens no preview and ignores the owner. DevExpress opens a print preview
        /// window for the view, owned by the given window.
        /// </summary>
        public void ShowPrintPreviewDialog(Window owner) { }

        internal override void RaiseCellValue(bool changed, object row, GridColumn column, object value, object oldValue)
        {
            var e = Sourced(new CellValueChangedEventArgs(DataControl?.IndexOf(row) ?? int.MinValue, row, column, value, oldValue), this);
            TableView handlers = Declared as TableView ?? this;
            (changed ? handlers.CellValueChanged : handlers.CellValueChanging)?.Invoke(this, e);
        }

        internal override void RaiseRowUpdated(object row) => (Declared as TableView ?? this).RowUpdated?.Invoke(this, Sourced(new RowEventArgs(DataControl?.IndexOf(row) ?? int.MinValue, row), this));

        /// <summary>Writes the visible columns and all rows as an Excel workbook (one sheet, inline strings).</summary>
        public void ExportToXlsx(string filePath)
        {
            GridControl grid = Grid;
            List<GridColumn> columns = grid?.Columns.Where(c => c.Visible).ToList() ?? new List<GridColumn>();
            var sheet = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            void Row(IEnumerable<object> cells)
            {
                sheet.Append("<row>");
                foreach (object cell in cells)
                    sheet.Append("<c t=\"inlineStr\"><is><t>").Append(SecurityElement.Escape(Convert.ToString(cell) ?? string.Empty)).Append("</t></is></c>");
                sheet.Append("</row>");
            }
            Row(columns.Select(c => c.Header ?? c.FieldName));
            for (int h = 0; grid != null && h < grid.VisibleRowCount; h++)
                Row(columns.Select(c => grid.GetCellValue(h, c)));
            sheet.Append("</sheetData></worksheet>");

            using FileStream file = File.Create(filePath);
            using var zip = new ZipArchive(file, ZipArchiveMode.Create);
            void Part(string name, string text) { using var w = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)); w.Write(text); }
            Part("[Content_Types].xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
            Part("_rels/.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
            Part("xl/workbook.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
            Part("xl/_rels/workbook.xml.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
            Part("xl/worksheets/sheet1.xml", sheet.ToString());
        }
    }

    /// <summary>A table view with a selection column: rows are marked with Ctrl/Shift and a click; the column shows the marks.</summary>
    public class SelectionView : TableView
    {
        internal override IEnumerable<DataGridColumn> LeadingColumns() => base.LeadingColumns().Append(new CellColumn(row =>
        {
            var box = new CheckBox { HorizontalAlignment = HorizontalAlignment.Center, IsHitTestVisible = false, Focusable = false };
            box.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(DataGridRow.IsSelected))
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataGridRow), 1), Mode = BindingMode.OneWay,
            });
            return box;
        }));
    }

    /// <summary>Shows the nodes of the rows: by KeyFieldName/ParentFieldName, by ChildNodesPath or ChildNodesSelector,
    /// else each row a node. The visible nodes are the DataGrid's rows, each indented by its level with its toggle.</summary>
    public class TreeListView : DataViewBase
    {
        public static readonly DependencyProperty KeyFieldNameProperty = DependencyProperty.Register(nameof(KeyFieldName), typeof(string), typeof(TreeListView),
            new PropertyMetadata(null, (d, e) => ((TreeListView)d).OnSourceChanged()));
        public static readonly DependencyProperty ParentFieldNameProperty = DependencyProperty.Register(nameof(ParentFieldName), typeof(string), typeof(TreeListView),
            new PropertyMetadata(null, (d, e) => ((TreeListView)d).OnSourceChanged()));
        public static readonly DependencyProperty ChildNodesPathProperty = DependencyProperty.Register(nameof(ChildNodesPath), typeof(string), typeof(TreeListView),
            new PropertyMetadata(null, (d, e) => ((TreeListView)d).OnSourceChanged()));
        public static readonly DependencyProperty ChildNodesSelectorProperty = DependencyProperty.Register(nameof(ChildNodesSelector), typeof(IChildNodesSelector), typeof(TreeListView),
            new PropertyMetadata(null, (d, e) => ((TreeListView)d).OnSourceChanged()));

        private readonly Dictionary<object, TreeListNode> nodeOf = new(ReferenceEqualityComparer.Instance);
        private List<object> allRows;
        private bool showPending, nodesStale;

        public string KeyFieldName { get => (string)GetValue(KeyFieldNameProperty); set => SetValue(KeyFieldNameProperty, value); }
        public string ParentFieldName { get => (string)GetValue(ParentFieldNameProperty); set => SetValue(ParentFieldNameProperty, value); }
        public string ChildNodesPath { get => (string)GetValue(ChildNodesPathProperty); set => SetValue(ChildNodesPathProperty, value); }
        public IChildNodesSelector ChildNodesSelector { get => (IChildNodesSelector)GetValue(ChildNodesSelectorProperty); set => SetValue(ChildNodesSelectorProperty, value); }

        public TreeListNodeCollection Nodes { get; } = new TreeListNodeCollection(null);

        public event TreeListCellValueChangedEventHandler CellValueChanging;
        public event TreeListCellValueChangedEventHandler CellValueChanged;

        private IEnumerable<TreeListNode> AllNodes()
        {
            var it = new TreeListNodeIterator(Nodes, false);
            while (it.MoveNext()) yield return it.Current;
        }

        public void ExpandAllNodes() { foreach (TreeListNode n in AllNodes()) n.IsExpanded = true; }
        public void CollapseAllNodes() { foreach (TreeListNode n in AllNodes()) n.IsExpanded = false; }

        public TreeListNode GetNodeByKeyValue(object keyValue)
            => AllNodes().FirstOrDefault(n => Equals(DataControlBase.ReadField(n.Content, KeyFieldName), keyValue));

        internal override IList NodeRows => allRows;

        internal override void OnSourceChanged()
        {
            BuildNodes();
            base.OnSourceChanged();
        }

        internal override void OnRowsChanged()
        {
            nodesStale = true;
            ScheduleShowRows();
        }

        internal void ScheduleShowRows()
        {
            if (showPending) return;
            showPending = true;
            Dispatcher.BeginInvoke(DispatcherPriority.DataBind, new Action(() =>
            {
                showPending = false;
                if (nodesStale) BuildNodes();
                ShowTableRows();
            }));
        }

        private void BuildNodes()
        {
            nodesStale = false;
            Nodes.Clear();
            nodeOf.Clear();
            IEnumerable rows = DataControl?.ItemsSource as IEnumerable ?? (DataControl?.ItemsSource as IListSource)?.GetList() ?? Array.Empty<object>();
            if (ChildNodesSelector != null || !string.IsNullOrEmpty(ChildNodesPath))
                foreach (object row in rows) AddNode(Nodes, row, 0);
            else
            {
                List<TreeListNode> flat = rows.Cast<object>().Select(NewNode).ToList();
                bool selfReferencing = !string.IsNullOrEmpty(KeyFieldName) && !string.IsNullOrEmpty(ParentFieldName);
                var byKey = new Dictionary<object, TreeListNode>();
                if (selfReferencing)
                    foreach (TreeListNode node in flat)
                        if (DataControlBase.ReadField(node.Content, KeyFieldName) is object key) byKey.TryAdd(key, node);
                foreach (TreeListNode node in flat)
                {
                    object parentKey = selfReferencing ? DataControlBase.ReadField(node.Content, ParentFieldName) : null;
                    (parentKey != null && byKey.TryGetValue(parentKey, out TreeListNode parent) && parent != node ? parent.Nodes : Nodes).Add(node);
                }
            }
            allRows = new List<object>();
            foreach (TreeListNode node in AllNodes()) { node.RowHandle = allRows.Count; allRows.Add(node.Content); }
        }

        private void AddNode(TreeListNodeCollection into, object row, int depth)
        {
            TreeListNode node = NewNode(row);
            into.Add(node);
            IEnumerable children = ChildNodesSelector?.SelectChildren(row) ?? DataControlBase.ReadField(row, ChildNodesPath) as IEnumerable;
            if (depth < 32 && children is not string)
                foreach (object child in children ?? Array.Empty<object>()) AddNode(node.Nodes, child, depth + 1);
        }

        private TreeListNode NewNode(object row)
        {
            var node = new TreeListNode { Content = row, Owner = this };
            if (row != null) nodeOf[row] = node;
            return node;
        }

        internal override IEnumerable ShownRows()
        {
            var rows = new List<object>();
            for (var it = new TreeListNodeIterator(Nodes, true); it.MoveNext();) rows.Add(it.Current.Content);
            return rows;
        }

        internal override IEnumerable<DataGridColumn> LeadingColumns() => new[] { new CellColumn(row =>
        {
            if (row == null || !nodeOf.TryGetValue(row, out TreeListNode node)) return null;
            var panel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(node.Level * 14, 0, 0, 0) };
            if (node.Nodes.Count == 0) { panel.Children.Add(new FrameworkElement { Width = 18 }); return panel; }
            var toggle = new ToggleButton
            {
                Content = node.IsExpanded ? "\u25BE" : "\u25B8", IsChecked = node.IsExpanded, Width = 18, Focusable = false,
                BorderThickness = new Thickness(0), Background = Brushes.Transparent,
            };
            toggle.Click += (s, e) => node.IsExpanded = toggle.IsChecked == true;
            panel.Children.Add(toggle);
            return panel;
        }) };

        internal override void RaiseCellValue(bool changed, object row, GridColumn column, object value, object oldValue)
        {
            nodeOf.TryGetValue(row, out TreeListNode node);
            var e = Sourced(new TreeListCellValueChangedEventArgs { Node = node, Column = column, Value = value, OldValue = oldValue }, this);
            (changed ? CellValueChanged : CellValueChanging)?.Invoke(this, e);
        }
    }

    /// <summary>A DataGrid column whose cells the view makes: display cells, and editing cells where it can be edited.</summary>
    internal sealed class CellColumn : DataGridColumn
    {
        private readonly Func<object, FrameworkElement> display, editing;

        public CellColumn(Func<object, FrameworkElement> display, Func<object, FrameworkElement> editing = null)
        {
            this.display = display;
            this.editing = editing;
            IsReadOnly = editing == null;
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem) => display(dataItem);
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem) => (editing ?? display)(dataItem);

        /// <summary>Puts the keyboard into the editor: typing that began the edit replaces the text, else it is selected.</summary>
        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            if (editingElement is not Control edit) return null;
            edit.ApplyTemplate();
            if (edit.Template?.FindName("PART_Editor", edit) is not UIElement editor) return null;
            editor.Focus();
            if (editor is TextBox box)
            {
                if (editingEventArgs is TextCompositionEventArgs typed) { box.Text = typed.Text; box.CaretIndex = box.Text.Length; }
                else box.SelectAll();
            }
            return null;
        }
    }

    /// <summary>Shows the DisplayMember of the pick-list item whose ValueMember is the cell's value.</summary>
    internal sealed class LookUpText : IValueConverter
    {
        private readonly ComboBoxEditSettings settings;
        public LookUpText(ComboBoxEditSettings settings) { this.settings = settings; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object item = ItemValues.ItemOf(settings.ItemsSource, value, settings.ValueMember);
            return item == null ? value : ItemValues.ValueOf(item, settings.DisplayMember);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }
}

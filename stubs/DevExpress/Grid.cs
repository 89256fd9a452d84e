// Stand-in for DevExpress.Xpf.Grid (+ .TreeList, .LookUp, .DragDrop) of DevExpress WPF 23.1, written from the callers.
// A row handle is the index of the row in the ItemsSource list (in a tree list: in the list of all its nodes, depth
// first); cell values are read and written through the column's FieldName by reflection. A grid shows its view, and
// the view draws the rows with a WPF DataGrid (GridView.cs). Its columns, view and DataContext-bound settings are
// logical children of the grid, so their bindings see the grid's DataContext.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO.Compression;
using System.Security;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml.Linq;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Column settings, event arguments, grid and tree-list controls, detail descriptors and tree
    /// nodes that imitate the DevExpress WPF grid types. A grid takes its rows from ItemsSource,
    /// keeps its columns and view as logical children, and tells its view to redraw when rows,
    /// columns or settings change. FocusRow sets SelectedItem, CurrentItem and the view's focused
    /// row together, and a flag stops the property callbacks from calling it again while it runs.
    /// </summary>
    public enum AutoGenerateColumnsMode { None, AddNew, KeepOld, RemoveOld }
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
    public enum FixedStyle { None, Left, Right }

    [TypeConverter(typeof(GridColumnWidthConverter))]
    public struct GridColumnWidth
    {
        public GridColumnWidth(double value) { Value = value; }
        public double Value { get; }
        public static implicit operator GridColumnWidth(double value) => new GridColumnWidth(value);
        public override string ToString() => Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>Reads a column width written in XAML: a number of pixels; "Auto" or "*" leave the width to the view.</summary>
    public class GridColumnWidthConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(string) || sourceType == typeof(double);
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            => new GridColumnWidth(value is double d ? d
                : double.TryParse((string)value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double w) ? w : double.NaN);
    }

    // ---------------------------------------------------------------- event args and delegates
    public class RowEventArgs : RoutedEventArgs
    {
        public RowEventArgs() { }
        public RowEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; set; }
        public object Row { get; set; }
    }

    public class RowAllowEventArgs : RowEventArgs
    {
        public RowAllowEventArgs(int rowHandle, object row) : base(rowHandle, row) { }
        public bool Allow { get; set; } = true;
    }

    public class CellValueEventArgs : RowEventArgs
    {
        public CellValueEventArgs() { }
        public CellValueEventArgs(int rowHandle, object row, GridColumn column, object value) : base(rowHandle, row) { Column = column; Value = value; }
        public GridColumn Column { get; set; }
        public object Value { get; set; }
    }

    public class CellValueChangedEventArgs : CellValueEventArgs
    {
        public CellValueChangedEventArgs() { }
        public CellValueChangedEventArgs(int rowHandle, object row, GridColumn column, object value, object oldValue) : base(rowHandle, row, column, value) { OldValue = oldValue; }
        public object OldValue { get; set; }
    }

    public class FocusedRowChangedEventArgs : RoutedEventArgs
    {
        public object NewRow { get; set; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class RowDoubleClickEventArgs : RoutedEventArgs
    {
        public TableViewHitInfo HitInfo { get; set; }
        /// <summary>The view that was double-clicked (its grid is Source.DataControl).</summary>
        public new DataViewBase Source => base.Source as DataViewBase;
    }

    public class ItemsSourceChangedEventArgs : RoutedEventArgs
    {
        public object NewItemsSource { get; set; }
    }

    public class EditorEventArgs : RoutedEventArgs
    {
        public BaseEdit Editor { get; set; }
        public GridColumn Column { get; set; }
        public int RowHandle { get; set; }
    }

    public class CustomColumnSortEventArgs : EventArgs
    {
        public GridColumn Column { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }

    public class GridColumnDataEventArgs : EventArgs
    {
        private readonly Func<string, object> fieldValue;
        public GridColumnDataEventArgs(GridColumn column, int listSourceRowIndex, bool isGetData, Func<string, object> fieldValue)
        {
            Column = column; ListSourceRowIndex = listSourceRowIndex; IsGetData = isGetData; this.fieldValue = fieldValue;
        }
        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public bool IsGetData { get; }
        public object Value { get; set; }
        public object GetListSourceFieldValue(string fieldName) => fieldValue?.Invoke(fieldName);
    }

    public delegate void RowEventHandler(object sender, RowEventArgs e);
    public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);
    public delegate void ItemsSourceChangedEventHandler(object sender, ItemsSourceChangedEventArgs e);
    public delegate void EditorEventHandler(object sender, EditorEventArgs e);
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
    public delegate void GridColumnDataEventHandler(object sender, GridColumnDataEventArgs e);

    // ---------------------------------------------------------------- columns
    public abstract class BaseColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(nameof(Header), typeof(object), typeof(BaseColumn));
        public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register(nameof(HeaderTemplate), typeof(DataTemplate), typeof(BaseColumn));
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register(nameof(Visible), typeof(bool), typeof(BaseColumn), new PropertyMetadata(true));
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register(nameof(Width), typeof(GridColumnWidth), typeof(BaseColumn), new PropertyMetadata(new GridColumnWidth(double.NaN)));
        public static readonly DependencyProperty FixedProperty = DependencyProperty.Register(nameof(Fixed), typeof(FixedStyle), typeof(BaseColumn));
        public static readonly DependencyProperty HorizontalHeaderContentAlignmentProperty = DependencyProperty.Register(nameof(HorizontalHeaderContentAlignment), typeof(HorizontalAlignment), typeof(BaseColumn));

        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public DataTemplate HeaderTemplate { get => (DataTemplate)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }
        public bool Visible { get => (bool)GetValue(VisibleProperty); set => SetValue(VisibleProperty, value); }
        public GridColumnWidth Width { get => (GridColumnWidth)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
        public FixedStyle Fixed { get => (FixedStyle)GetValue(FixedProperty); set => SetValue(FixedProperty, value); }
        public HorizontalAlignment HorizontalHeaderContentAlignment { get => (HorizontalAlignment)GetValue(HorizontalHeaderContentAlignmentProperty); set => SetValue(HorizontalHeaderContentAlignmentProperty, value); }

        /// <summary>A change of the column's own settings redraws the view's columns.</summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property.OwnerType == typeof(BaseColumn) || e.Property.OwnerType == typeof(ColumnBase))
                (this as ColumnBase)?.View?.InvalidateColumns();
        }
    }

    public abstract class ColumnBase : BaseColumn
    {
        public static readonly DependencyProperty FieldNameProperty = DependencyProperty.Register(nameof(FieldName), typeof(string), typeof(ColumnBase));
        public static readonly DependencyProperty CellTemplateProperty = DependencyProperty.Register(nameof(CellTemplate), typeof(DataTemplate), typeof(ColumnBase));
        public static readonly DependencyProperty EditSettingsProperty = DependencyProperty.Register(nameof(EditSettings), typeof(BaseEditSettings), typeof(ColumnBase));
        public static readonly DependencyProperty SortModeProperty = DependencyProperty.Register(nameof(SortMode), typeof(ColumnSortMode), typeof(ColumnBase));
        public static readonly DependencyProperty ReadOnlyProperty = DependencyProperty.Register(nameof(ReadOnly), typeof(bool), typeof(ColumnBase));

        public string FieldName { get => (string)GetValue(FieldNameProperty); set => SetValue(FieldNameProperty, value); }
        public DataTemplate CellTemplate { get => (DataTemplate)GetValue(CellTemplateProperty); set => SetValue(CellTemplateProperty, value); }
        public BaseEditSettings EditSettings { get => (BaseEditSettings)GetValue(EditSettingsProperty); set => SetValue(EditSettingsProperty, value); }
        public ColumnSortMode SortMode { get => (ColumnSortMode)GetValue(SortModeProperty); set => SetValue(SortModeProperty, value); }
        public bool ReadOnly { get => (bool)GetValue(ReadOnlyProperty); set => SetValue(ReadOnlyProperty, value); }

        /// <summary>The view of the grid the column belongs to.</summary>
        public DataViewBase View => Owner?.View;
        internal DataControlBase Owner { get; set; }
    }

    public class GridColumn : ColumnBase
    {
        /// <summary>A copy of the column's settings (for the grids drawn in detail rows).</summary>
        internal GridColumn Copy() => new()
        {
            FieldName = FieldName, Header = Header, HeaderTemplate = HeaderTemplate, Visible = Visible, Width = Width, Fixed = Fixed,
            CellTemplate = CellTemplate, EditSettings = EditSettings, SortMode = SortMode, ReadOnly = ReadOnly,
        };
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);

        /// <summary>Removes the columns one by one, so the grid hears of each.</summary>
        protected override void ClearItems() { while (Count > 0) RemoveAt(Count - 1); }
    }

    /// <summary>The header cell of a column (used as a binding ancestor in header templates).</summary>
    public class GridColumnHeader : ContentControl { }


    public class GridSummaryItem : DependencyObject
    {
        public DevExpress.Data.SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
    }

    public class GridCellData : DependencyObject
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(object), typeof(GridCellData));
        public object Value { get => GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public object Row { get; set; }
        public ColumnBase Column { get; set; }
    }

    // ---------------------------------------------------------------- data controls
    /// <summary>A grid or tree list: shows its View, which draws the rows. SelectedItem, CurrentItem and the view's
    /// FocusedRowHandle/FocusedRow follow each other and the row the user selects; SelectedItems is filled with the
    /// rows the user marks.</summary>
    public abstract class DataControlBase : Control, INotifyPropertyChanged
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(DataControlBase),
            new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnItemsSourceChanged(e.OldValue, e.NewValue)));
        public static readonly DependencyProperty CurrentItemProperty = DependencyProperty.Register(nameof(CurrentItem), typeof(object), typeof(DataControlBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DataControlBase)d).FocusRow(e.NewValue)));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(DataControlBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DataControlBase)d).FocusRow(e.NewValue)));
        /// <summary>The rows the user marked (a list the view model holds; the grid fills it).</summary>
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register(nameof(SelectedItems), typeof(IList), typeof(DataControlBase),
            new PropertyMetadata(null, (d, e) => ((DataControlBase)d).View?.OnSelectedItemsChanged(e.OldValue as IList, e.NewValue as IList)));
        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register(nameof(View), typeof(DataViewBase), typeof(DataControlBase),
            new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnViewChanged((DataViewBase)e.OldValue, (DataViewBase)e.NewValue)));
        public static readonly DependencyProperty DetailHeaderContentProperty = DependencyProperty.Register(nameof(DetailHeaderContent), typeof(object), typeof(DataControlBase));

        private bool focusing;

        static DataControlBase()
        {
            var presenter = new FrameworkElementFactory(typeof(ContentPresenter));
            presenter.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(View)) { RelativeSource = RelativeSource.TemplatedParent });
            TemplateProperty.OverrideMetadata(typeof(DataControlBase), new FrameworkPropertyMetadata(new ControlTemplate(typeof(DataControlBase)) { VisualTree = presenter }));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataControlBase), new FrameworkPropertyMetadata(typeof(DataControlBase)));
        }

        protected DataControlBase()
        {
            Columns = new GridColumnCollection();
            Columns.CollectionChanged += OnColumnsChanged;
        }

        /// <summary>Lets grids take all the room they are given (global switch).</summary>
        public static bool AllowInfiniteGridSize { get; set; }

        public GridColumnCollection Columns { get; }
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object CurrentItem { get => GetValue(CurrentItemProperty); set => SetValue(CurrentItemProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public IList SelectedItems { get => (IList)GetValue(SelectedItemsProperty); set => SetValue(SelectedItemsProperty, value); }
        public DataViewBase View { get => (DataViewBase)GetValue(ViewProperty); set => SetValue(ViewProperty, value); }
        /// <summary>The tab header of this grid where it is drawn in a detail row.</summary>
        public object DetailHeaderContent { get => GetValue(DetailHeaderContentProperty); set => SetValue(DetailHeaderContentProperty, value); }

        public event ItemsSourceChangedEventHandler ItemsSourceChanged;

        /// <summary>Reports changes of VisibleRowCount.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected override IEnumerator LogicalChildren
            => (View == null ? Columns.Cast<object>() : Columns.Cast<object>().Prepend(View)).GetEnumerator();

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (GridColumn c in e.OldItems ?? Array.Empty<GridColumn>()) { c.Owner = null; RemoveLogicalChild(c); }
            foreach (GridColumn c in e.NewItems ?? Array.Empty<GridColumn>())
            {
                if (LogicalTreeHelper.GetParent(c) == null) AddLogicalChild(c);
                c.Owner = this;
            }
            View?.InvalidateColumns();
        }

        private void OnViewChanged(DataViewBase oldView, DataViewBase newView)
        {
            if (oldView != null) { RemoveLogicalChild(oldView); oldView.DataControl = null; }
            if (newView == null) return;
            if (LogicalTreeHelper.GetParent(newView) == null) AddLogicalChild(newView);
            newView.DataControl = this;
        }

        protected virtual void OnItemsSourceChanged(object oldValue, object newValue)
        {
            if (oldValue is INotifyCollectionChanged oldItems) oldItems.CollectionChanged -= OnRowsChanged;
            if (newValue is INotifyCollectionChanged newItems) newItems.CollectionChanged += OnRowsChanged;
            ItemsSourceChanged?.Invoke(this, new ItemsSourceChangedEventArgs { NewItemsSource = newValue });
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(VisibleRowCount)));
            View?.OnSourceChanged();
        }

        private void OnRowsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            View?.OnRowsChanged();
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(VisibleRowCount)));
        }

        /// <summary>The rows of the ItemsSource as a list (a tree list: the rows of all its nodes, depth first).</summary>
        protected IList Rows => View?.NodeRows ?? ItemsSource switch
        {
            IList list => list,
            IListSource source => source.GetList(),
            IEnumerable items => items.Cast<object>().ToList(),
            _ => Array.Empty<object>(),
        };

        internal IList RowList => Rows;

        /// <summary>The handle of a row; int.MinValue where the grid does not hold it.</summary>
        internal int IndexOf(object row)
        {
            int index = row == null ? -1 : Rows.IndexOf(row);
            return index < 0 ? int.MinValue : index;
        }

        internal bool IsFocusing => focusing;

        /// <summary>Makes <paramref name="row"/> the selected, current and focused row, and selects it in the view
        /// unless the view's own selection brought it (<paramref name="fromView"/>).</summary>
        internal void FocusRow(object row, bool fromView = false)
        {
            if (focusing) return;
            focusing = true;
            try
            {
                object old = View?.FocusedRow;
                SetCurrentValue(SelectedItemProperty, row);
                SetCurrentValue(CurrentItemProperty, row);
                if (View == null) return;
                View.SetCurrentValue(DataViewBase.FocusedRowHandleProperty, IndexOf(row));
                View.SetCurrentValue(DataViewBase.FocusedRowProperty, row);
                if (!fromView) View.SelectInTable(row);
                if (!ReferenceEquals(old, row)) View.RaiseFocusedRowChanged(row);
            }
            finally { focusing = false; }
        }

        public int VisibleRowCount => Rows.Count;

        public object GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < Rows.Count ? Rows[rowHandle] : null;

        /// <summary>
        /// The list index comes back unchanged, so a handle and a list index are the same here; in
        /// DevExpress they differ once rows are sorted, grouped or filtered.
        /// </summary>
        public int GetRowHandleByListIndex(int listIndex) => listIndex;

        public object GetCellValue(int rowHandle, string fieldName) => ReadField(GetRow(rowHandle), fieldName);

        public void SetCellValue(int rowHandle, string fieldName, object value)
        {
            object row = GetRow(rowHandle);
            PropertyDescriptor property = row == null || fieldName == null ? null : TypeDescriptor.GetProperties(row)[fieldName];
            property?.SetValue(row, value);
        }

        internal static object ReadField(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName)) return null;
            object value = row;
            foreach (string part in fieldName.Split('.'))
            {
                if (value == null) return null;
                value = TypeDescriptor.GetProperties(value)[part]?.GetValue(value);
            }
            return value;
        }

        /// <summary>The property a field path ends in on this row, or null where a part is missing or null.</summary>
        internal static PropertyDescriptor PathProperty(object row, string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName)) return null;
            PropertyDescriptor property = null;
            object value = row;
            foreach (string part in fieldName.Split('.'))
            {
                if (value == null) return null;
                if (property != null) value = property.GetValue(value);
                property = value == null ? null : TypeDescriptor.GetProperties(value)[part];
                if (property == null) return null;
            }
            return property;
        }

        /// <summary>The fields of the rows: the list's own (a DataView), else those of its item type or of its first row.</summary>
        internal PropertyDescriptorCollection Fields()
        {
            object source = ItemsSource is IListSource listSource ? listSource.GetList() : ItemsSource;
            if (source is ITypedList typed) return typed.GetItemProperties(null);
            Type itemType = source?.GetType().GetInterfaces().Append(source.GetType())
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0];
            if (itemType != null && itemType != typeof(object)) return TypeDescriptor.GetProperties(itemType);
            object first = (source as IEnumerable)?.Cast<object>().FirstOrDefault();
            return first == null ? PropertyDescriptorCollection.Empty : TypeDescriptor.GetProperties(first);
        }

        /// <summary>The property a field path ends in, by the rows' type; null where the type does not have it.</summary>
        internal PropertyDescriptor FieldProperty(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName)) return null;
            PropertyDescriptorCollection properties = Fields();
            PropertyDescriptor property = null;
            foreach (string part in fieldName.Split('.'))
            {
                property = properties[part];
                if (property == null) return null;
                properties = TypeDescriptor.GetProperties(property.PropertyType);
            }
            return property;
        }

        public void RefreshData() { View?.RefreshFocusedRow(); View?.RefreshRows(); }
        /// <summary>
        /// The row handle is ignored and every row is redrawn, whereas DevExpress refreshes only
        /// the given row.
        /// </summary>
        public void RefreshRow(int rowHandle) => View?.RefreshRows();
    }

    [ContentProperty(nameof(Columns))]
    public class GridControl : DataControlBase
    {
        public static readonly DependencyProperty AutoGenerateColumnsProperty = DependencyProperty.Register(nameof(AutoGenerateColumns), typeof(AutoGenerateColumnsMode), typeof(GridControl),
            new PropertyMetadata(AutoGenerateColumnsMode.None, (d, e) => ((GridControl)d).GenerateColumns()));
        public static readonly DependencyProperty DetailDescriptorProperty = DependencyProperty.Register(nameof(DetailDescriptor), typeof(DetailDescriptorBase), typeof(GridControl),
            new PropertyMetadata(null, (d, e) => ((GridControl)d).View?.InvalidateColumns()));

        private readonly HashSet<int> expandedMasterRows = new();

        public GridControl() { View = new TableView(); }

        public AutoGenerateColumnsMode AutoGenerateColumns { get => (AutoGenerateColumnsMode)GetValue(AutoGenerateColumnsProperty); set => SetValue(AutoGenerateColumnsProperty, value); }
        public DetailDescriptorBase DetailDescriptor { get => (DetailDescriptorBase)GetValue(DetailDescriptorProperty); set => SetValue(DetailDescriptorProperty, value); }

        public event RoutedEventHandler AutoGeneratedColumns;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event GridColumnDataEventHandler CustomUnboundColumnData;
        public event RowAllowEventHandler MasterRowExpanding;
        public event RowEventHandler MasterRowExpanded;

        public object GetCellValue(int rowHandle, GridColumn column)
        {
            object row = GetRow(rowHandle);
            if (column != null && CustomUnboundColumnData != null && row != null && TypeDescriptor.GetProperties(row)[column.FieldName ?? string.Empty] == null)
            {
                var e = new GridColumnDataEventArgs(column, rowHandle, true, f => ReadField(row, f));
                CustomUnboundColumnData(this, e);
                return e.Value;
            }
            return ReadField(row, column?.FieldName);
        }

        public void SetCellValue(int rowHandle, GridColumn column, object value) => SetCellValue(rowHandle, column?.FieldName, value);

        /// <summary>Whether CustomUnboundColumnData gives the values of the columns whose field the rows lack.</summary>
        internal bool HasUnboundData => CustomUnboundColumnData != null;

        internal bool HasCustomSort => CustomColumnSort != null;

        /// <summary>Compares two rows by a column: CustomColumnSort where it handles the pair, else by the values.</summary>
        internal int CompareRows(GridColumn column, object row1, object row2)
        {
            var e = new CustomColumnSortEventArgs { Column = column, Value1 = ReadField(row1, column.FieldName), Value2 = ReadField(row2, column.FieldName) };
            CustomColumnSort?.Invoke(this, e);
            if (e.Handled) return e.Result;
            try { return Comparer.Default.Compare(e.Value1, e.Value2); }
            catch (ArgumentException) { return string.CompareOrdinal(Convert.ToString(e.Value1), Convert.ToString(e.Value2)); }
        }

        /// <summary>Adds a column for each field of the rows that has none (RemoveOld first removes all), then raises
        /// AutoGeneratedColumns; nothing while AutoGenerateColumns is None.</summary>
        private void GenerateColumns()
        {
            if (AutoGenerateColumns == AutoGenerateColumnsMode.None || ItemsSource == null) return;
            if (AutoGenerateColumns == AutoGenerateColumnsMode.RemoveOld) Columns.Clear();
            foreach (PropertyDescriptor field in Fields())
                if (Columns[field.Name] == null) Columns.Add(new GridColumn { FieldName = field.Name, Header = field.DisplayName });
            AutoGeneratedColumns?.Invoke(this, new RoutedEventArgs());
        }

        /// <summary>
        /// The descriptor is ignored here, so expansion is tracked per row handle only; DevExpress
        /// tracks which detail of a master row is expanded.
        /// </summary>
        public bool IsMasterRowExpanded(int rowHandle, DetailDescriptorBase descriptor = null) => expandedMasterRows.Contains(rowHandle);

        public bool ExpandMasterRow(int rowHandle, DetailDescriptorBase descriptor = null)
        {
            var allow = new RowAllowEventArgs(rowHandle, GetRow(rowHandle));
            MasterRowExpanding?.Invoke(this, allow);
            if (!allow.Allow) return false;
            expandedMasterRows.Add(rowHandle);
            View?.ShowDetails(allow.Row, true);
            MasterRowExpanded?.Invoke(this, new RowEventArgs(rowHandle, allow.Row));
            return true;
        }

        public bool CollapseMasterRow(int rowHandle, DetailDescriptorBase descriptor = null)
        {
            // No collapsing or collapsed event is raised here, unlike DevExpress, where a
            // MasterRowCollapsing handler can cancel the collapse.
            View?.ShowDetails(GetRow(rowHandle), false);
            return expandedMasterRows.Remove(rowHandle);
        }

        /// <summary>
        /// An empty body: the stub computes no summaries, while DevExpress recalculates the grid's
        /// total summaries here.
        /// </summary>
        public void UpdateTotalSummary() { }

        protected override void OnItemsSourceChanged(object oldValue, object newValue)
        {
            expandedMasterRows.Clear();
            GenerateColumns();
            base.OnItemsSourceChanged(oldValue, newValue);
        }

        /// <summary>Writes the columns' layout (field, visibility, width, fixed) as XML.</summary>
        public void SaveLayoutToXml(string fileName)
        {
            new XElement("GridLayout", Columns.Select(c => new XElement("Column",
                new XAttribute("FieldName", c.FieldName ?? string.Empty),
                new XAttribute("Visible", c.Visible),
                new XAttribute("Width", c.Width.ToString()),
                new XAttribute("Fixed", c.Fixed)))).Save(fileName);
        }

        /// <summary>Applies a layout written by SaveLayoutToXml to the columns of the same field.</summary>
        public void RestoreLayoutFromXml(string fileName)
        {
            foreach (XElement e in XElement.Load(fileName).Elements("Column"))
            {
                GridColumn column = Columns[(string)e.Attribute("FieldName")];
                if (column == null) continue;
                column.Visible = (bool?)e.Attribute("Visible") ?? true;
                column.Width = double.Parse((string)e.Attribute("Width") ?? "NaN", System.Globalization.CultureInfo.InvariantCulture);
                column.Fixed = Enum.TryParse((string)e.Attribute("Fixed"), out FixedStyle f) ? f : FixedStyle.None;
            }
        }
    }

    public class TreeListControl : DataControlBase
    {
        public TreeListControl() { View = new TreeListView(); }

        public new TreeListView View { get => (TreeListView)base.View; set => base.View = value; }

        /// <summary>The handles of the rows selected in the view; the focused row where none is.</summary>
        public int[] GetSelectedRowHandles()
        {
            int[] handles = View?.SelectedRows().Select(IndexOf).Where(h => h >= 0).OrderBy(h => h).ToArray() ?? Array.Empty<int>();
            if (handles.Length == 0 && View != null && View.FocusedRowHandle >= 0) return new[] { View.FocusedRowHandle };
            return handles;
        }

        public void UnselectAll() => View?.UnselectAll();

        /// <summary>Adds the row to the rows selected in the view.</summary>
        public void SelectItem(int rowHandle) => View?.SelectRow(GetRow(rowHandle));
    }

    // ---------------------------------------------------------------- detail descriptors
    public abstract class DetailDescriptorBase : DependencyObject { }

    [ContentProperty(nameof(DataControl))]
    public class DataControlDetailDescriptor : DetailDescriptorBase
    {
        public BindingBase ItemsSourceBinding { get; set; }
        public DataControlBase DataControl { get; set; }
    }

    [ContentProperty(nameof(DetailDescriptors))]
    public class TabViewDetailDescriptor : DetailDescriptorBase
    {
        public ObservableCollection<DetailDescriptorBase> DetailDescriptors { get; } = new();
    }

    // ---------------------------------------------------------------- tree list
    public interface IChildNodesSelector
    {
        IEnumerable SelectChildren(object item);
    }

    public abstract class TreeListNodeImageSelector
    {
        public abstract ImageSource Select(DevExpress.Xpf.Grid.TreeList.TreeListRowData rowData);
    }

    public class TreeListNode
    {
        private bool isExpanded;

        public TreeListNode() { Nodes = new TreeListNodeCollection(this); }
        public object Content { get; set; }
        /// <summary>Expanding or collapsing a node redraws the rows of the tree list that holds it.</summary>
        public bool IsExpanded
        {
            get => isExpanded;
            set { if (isExpanded == value) return; isExpanded = value; Owner?.ScheduleShowRows(); }
        }
        internal TreeListView Owner { get; set; }
        public int RowHandle { get; set; }
        public TreeListNode ParentNode { get; internal set; }
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        public TreeListNodeCollection Nodes { get; }

        public void ExpandAll() { IsExpanded = true; foreach (TreeListNode n in Nodes) n.ExpandAll(); }
        public void CollapseAll() { IsExpanded = false; foreach (TreeListNode n in Nodes) n.CollapseAll(); }
    }

    public class TreeListNodeCollection : Collection<TreeListNode>
    {
        private readonly TreeListNode owner;
        public TreeListNodeCollection(TreeListNode owner) { this.owner = owner; }
        protected override void InsertItem(int index, TreeListNode item) { item.ParentNode = owner; base.InsertItem(index, item); }
    }

    /// <summary>Walks the nodes depth-first; visibleOnly skips the children of collapsed nodes.</summary>
    public class TreeListNodeIterator
    {
        private readonly Stack<TreeListNode> pending = new();
        private readonly bool visibleOnly;

        public TreeListNodeIterator(TreeListNodeCollection nodes, bool visibleOnly)
        {
            this.visibleOnly = visibleOnly;
            for (int i = nodes.Count - 1; i >= 0; i--) pending.Push(nodes[i]);
        }

        public TreeListNode Current { get; private set; }

        public bool MoveNext()
        {
            if (pending.Count == 0) { Current = null; return false; }
            Current = pending.Pop();
            if (!visibleOnly || Current.IsExpanded)
                for (int i = Current.Nodes.Count - 1; i >= 0; i--) pending.Push(Current.Nodes[i]);
            return true;
        }
    }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    public class TreeListRowData
    {
        public object Row { get; set; }
        public TreeListNode Node { get; set; }
    }

    public class TreeListNodeEventArgs : RoutedEventArgs
    {
        public TreeListNode Node { get; set; }
        public object Row => Node?.Content;
    }

    public class TreeListCellValueEventArgs : TreeListNodeEventArgs
    {
        public ColumnBase Column { get; set; }
        public object Value { get; set; }
    }

    public class TreeListCellValueChangedEventArgs : TreeListCellValueEventArgs
    {
        public object OldValue { get; set; }
    }

    public delegate void TreeListCellValueChangedEventHandler(object sender, TreeListCellValueChangedEventArgs e);
}

namespace DevExpress.Xpf.Grid.LookUp
{
    /// <summary>A pick list as ComboBoxEdit: DisplayMember/ValueMember name the shown text and the value (EditValue) of an item.</summary>
    public class LookUpEdit : LookUpEditBase { }
}

namespace DevExpress.Xpf.Grid.DragDrop
{
    using DevExpress.Mvvm.UI.Interactivity;

    /// <summary>Placed in a grid's Interaction.Behaviors: lets rows be dragged out of / dropped into the grid.</summary>
    public class GridDragDropManager : Behavior<GridControl>
    {
        /// <summary>
        /// The stub only stores these settings and attaches to the grid, but handles no drag or
        /// drop, unlike DevExpress, whose manager moves rows between grids.
        /// </summary>
        public bool AllowDrag { get; set; } = true;
        public bool AllowDrop { get; set; } = true;
        public IList DraggingRows { get; set; } = new List<object>();
    }

    public class GridStartDragEventArgs : RoutedEventArgs
    {
        public GridDragDropManager Manager { get; set; }
        public bool CanDrag { get; set; } = true;
    }
}

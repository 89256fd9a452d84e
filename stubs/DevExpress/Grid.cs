// Stand-in for DevExpress.Xpf.Grid (+ .TreeList, .LookUp, .DragDrop) of DevExpress WPF 23.1, written from the callers.
// A row handle is the index of the row in the ItemsSource list; cell values are read and written through the
// column's FieldName by reflection. The stand-in draws no grid of its own.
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
    public enum AutoGenerateColumnsMode { None, AddNew, KeepOld, RemoveOld }
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
    public enum FixedStyle { None, Left, Right }

    public struct GridColumnWidth
    {
        public GridColumnWidth(double value) { Value = value; }
        public double Value { get; }
        public static implicit operator GridColumnWidth(double value) => new GridColumnWidth(value);
        public override string ToString() => Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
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
    }

    public abstract class ColumnBase : BaseColumn
    {
        public static readonly DependencyProperty FieldNameProperty = DependencyProperty.Register(nameof(FieldName), typeof(string), typeof(ColumnBase));
        public static readonly DependencyProperty CellTemplateProperty = DependencyProperty.Register(nameof(CellTemplate), typeof(DataTemplate), typeof(ColumnBase));
        public static readonly DependencyProperty EditSettingsProperty = DependencyProperty.Register(nameof(EditSettings), typeof(BaseEditSettings), typeof(ColumnBase));
        public static readonly DependencyProperty SortModeProperty = DependencyProperty.Register(nameof(SortMode), typeof(ColumnSortMode), typeof(ColumnBase));

        public string FieldName { get => (string)GetValue(FieldNameProperty); set => SetValue(FieldNameProperty, value); }
        public DataTemplate CellTemplate { get => (DataTemplate)GetValue(CellTemplateProperty); set => SetValue(CellTemplateProperty, value); }
        public BaseEditSettings EditSettings { get => (BaseEditSettings)GetValue(EditSettingsProperty); set => SetValue(EditSettingsProperty, value); }
        public ColumnSortMode SortMode { get => (ColumnSortMode)GetValue(SortModeProperty); set => SetValue(SortModeProperty, value); }

        /// <summary>The view of the grid the column belongs to.</summary>
        public DataViewBase View => Owner?.View;
        internal DataControlBase Owner { get; set; }
    }

    public class GridColumn : ColumnBase { }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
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
    public abstract class DataControlBase : Control, INotifyPropertyChanged
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(DataControlBase),
            new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnItemsSourceChanged(e.OldValue, e.NewValue)));
        public static readonly DependencyProperty CurrentItemProperty = DependencyProperty.Register(nameof(CurrentItem), typeof(object), typeof(DataControlBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(DataControlBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>The rows the user marked (a list the view model holds; the grid fills it).</summary>
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register(nameof(SelectedItems), typeof(IList), typeof(DataControlBase));
        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register(nameof(View), typeof(DataViewBase), typeof(DataControlBase),
            new PropertyMetadata(null, (d, e) => { if (e.NewValue is DataViewBase v) v.DataControl = (DataControlBase)d; }));

        /// <summary>Lets grids take all the room they are given (global switch).</summary>
        public static bool AllowInfiniteGridSize { get; set; }

        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object CurrentItem { get => GetValue(CurrentItemProperty); set => SetValue(CurrentItemProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public IList SelectedItems { get => (IList)GetValue(SelectedItemsProperty); set => SetValue(SelectedItemsProperty, value); }
        public DataViewBase View { get => (DataViewBase)GetValue(ViewProperty); set => SetValue(ViewProperty, value); }

        public event ItemsSourceChangedEventHandler ItemsSourceChanged;

        /// <summary>Reports changes of VisibleRowCount.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnItemsSourceChanged(object oldValue, object newValue)
        {
            if (oldValue is INotifyCollectionChanged oldItems) oldItems.CollectionChanged -= OnRowsChanged;
            if (newValue is INotifyCollectionChanged newItems) newItems.CollectionChanged += OnRowsChanged;
            ItemsSourceChanged?.Invoke(this, new ItemsSourceChangedEventArgs { NewItemsSource = newValue });
            OnRowsChanged(this, null);
        }

        private void OnRowsChanged(object sender, NotifyCollectionChangedEventArgs e)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(VisibleRowCount)));

        /// <summary>The rows of the ItemsSource as a list.</summary>
        protected IList Rows => ItemsSource switch
        {
            IList list => list,
            IListSource source => source.GetList(),
            IEnumerable items => items.Cast<object>().ToList(),
            _ => Array.Empty<object>(),
        };

        public int VisibleRowCount => Rows.Count;

        public object GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < Rows.Count ? Rows[rowHandle] : null;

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

        public void RefreshData() => View?.RefreshFocusedRow();
        public void RefreshRow(int rowHandle) { }
    }

    [ContentProperty(nameof(Columns))]
    public class GridControl : DataControlBase
    {
        public static readonly DependencyProperty AutoGenerateColumnsProperty = DependencyProperty.Register(nameof(AutoGenerateColumns), typeof(AutoGenerateColumnsMode), typeof(GridControl));
        public static readonly DependencyProperty DetailDescriptorProperty = DependencyProperty.Register(nameof(DetailDescriptor), typeof(DetailDescriptorBase), typeof(GridControl));

        private readonly HashSet<int> expandedMasterRows = new();

        public GridControl()
        {
            Columns = new GridColumnCollection();
            Columns.CollectionChanged += (s, e) => { foreach (GridColumn c in e.NewItems ?? Array.Empty<GridColumn>()) c.Owner = this; };
        }

        public GridColumnCollection Columns { get; }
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

        public bool IsMasterRowExpanded(int rowHandle, DetailDescriptorBase descriptor = null) => expandedMasterRows.Contains(rowHandle);

        public bool ExpandMasterRow(int rowHandle, DetailDescriptorBase descriptor = null)
        {
            var allow = new RowAllowEventArgs(rowHandle, GetRow(rowHandle));
            MasterRowExpanding?.Invoke(this, allow);
            if (!allow.Allow) return false;
            expandedMasterRows.Add(rowHandle);
            MasterRowExpanded?.Invoke(this, new RowEventArgs(rowHandle, allow.Row));
            return true;
        }

        public bool CollapseMasterRow(int rowHandle, DetailDescriptorBase descriptor = null) => expandedMasterRows.Remove(rowHandle);

        public void UpdateTotalSummary() { }

        protected override void OnItemsSourceChanged(object oldValue, object newValue)
        {
            expandedMasterRows.Clear();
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
        private readonly HashSet<int> selected = new();

        public new TreeListView View { get => (TreeListView)base.View; set => base.View = value; }

        public int[] GetSelectedRowHandles()
        {
            if (selected.Count == 0 && View != null && View.FocusedRowHandle >= 0) return new[] { View.FocusedRowHandle };
            return selected.OrderBy(h => h).ToArray();
        }

        public void UnselectAll() => selected.Clear();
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

    // ---------------------------------------------------------------- views
    public abstract class DataViewBase : Control
    {
        public static readonly DependencyProperty FocusedRowProperty = DependencyProperty.Register(nameof(FocusedRow), typeof(object), typeof(DataViewBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty FocusedRowHandleProperty = DependencyProperty.Register(nameof(FocusedRowHandle), typeof(int), typeof(DataViewBase),
            new FrameworkPropertyMetadata(int.MinValue, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((DataViewBase)d).RefreshFocusedRow()));
        public static readonly DependencyProperty AllowEditingProperty = DependencyProperty.Register(nameof(AllowEditing), typeof(bool), typeof(DataViewBase), new PropertyMetadata(true));

        public object FocusedRow { get => GetValue(FocusedRowProperty); set => SetValue(FocusedRowProperty, value); }
        public int FocusedRowHandle { get => (int)GetValue(FocusedRowHandleProperty); set => SetValue(FocusedRowHandleProperty, value); }
        public bool AllowEditing { get => (bool)GetValue(AllowEditingProperty); set => SetValue(AllowEditingProperty, value); }

        /// <summary>The grid or tree list that shows this view.</summary>
        public DataControlBase DataControl { get; internal set; }

        /// <summary>The search box; the stand-in has none.</summary>
        public Control SearchControl { get; protected set; }

        internal void RefreshFocusedRow()
        {
            if (DataControl != null) FocusedRow = DataControl.GetRow(FocusedRowHandle);
        }

        public void MoveFocusedRow(int rowHandle) => FocusedRowHandle = rowHandle;
        public bool CommitEditing() => true;
        public bool CommitEditing(bool force, bool cleanup = false) => true;
        public bool PostEditor() => true;
        public void ShowSearchPanel(bool moveFocusToSearchPanel) { }
    }

    public abstract class GridViewBase : DataViewBase
    {
        public static readonly DependencyProperty ShowGroupPanelProperty = DependencyProperty.Register(nameof(ShowGroupPanel), typeof(bool), typeof(GridViewBase), new PropertyMetadata(true));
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
        public static readonly DependencyProperty AutoWidthProperty = DependencyProperty.Register(nameof(AutoWidth), typeof(bool), typeof(TableView));
        public bool AutoWidth { get => (bool)GetValue(AutoWidthProperty); set => SetValue(AutoWidthProperty, value); }

        public event CellValueChangedEventHandler CellValueChanging;
        public event CellValueChangedEventHandler CellValueChanged;
        public event System.EventHandler<RowEventArgs> RowUpdated;
        public event RowDoubleClickEventHandler RowDoubleClick;
        public event EditorEventHandler ShownEditor;

        /// <summary>What lies under an element of the view: the focused row, no cell (the stand-in draws no cells).</summary>
        public TableViewHitInfo CalcHitInfo(DependencyObject d) => new TableViewHitInfo { RowHandle = FocusedRowHandle };

        public FrameworkElement GetCellElementByRowHandleAndColumn(int rowHandle, ColumnBase column) => null;

        public void ShowPrintPreviewDialog(Window owner) { }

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

    /// <summary>A table view with a selection column.</summary>
    public class SelectionView : TableView { }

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
        public TreeListNode() { Nodes = new TreeListNodeCollection(this); }
        public object Content { get; set; }
        public bool IsExpanded { get; set; }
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

    public class TreeListView : DataViewBase
    {
        public static readonly DependencyProperty KeyFieldNameProperty = DependencyProperty.Register(nameof(KeyFieldName), typeof(string), typeof(TreeListView));
        public string KeyFieldName { get => (string)GetValue(KeyFieldNameProperty); set => SetValue(KeyFieldNameProperty, value); }

        public TreeListNodeCollection Nodes { get; } = new TreeListNodeCollection(null);

        private IEnumerable<TreeListNode> AllNodes()
        {
            var it = new TreeListNodeIterator(Nodes, false);
            while (it.MoveNext()) yield return it.Current;
        }

        public void ExpandAllNodes() { foreach (TreeListNode n in AllNodes()) n.IsExpanded = true; }
        public void CollapseAllNodes() { foreach (TreeListNode n in AllNodes()) n.IsExpanded = false; }

        public TreeListNode GetNodeByKeyValue(object keyValue)
            => AllNodes().FirstOrDefault(n => Equals(DataControlBase.ReadField(n.Content, KeyFieldName), keyValue));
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
}

namespace DevExpress.Xpf.Grid.LookUp
{
    /// <summary>DisplayMember/ValueMember name the shown text and the value (EditValue) of an item.</summary>
    public class LookUpEdit : LookUpEditBase
    {
        public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register(nameof(DisplayMember), typeof(string), typeof(LookUpEdit));
        public static readonly DependencyProperty ValueMemberProperty = DependencyProperty.Register(nameof(ValueMember), typeof(string), typeof(LookUpEdit));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(LookUpEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public string DisplayMember { get => (string)GetValue(DisplayMemberProperty); set => SetValue(DisplayMemberProperty, value); }
        public string ValueMember { get => (string)GetValue(ValueMemberProperty); set => SetValue(ValueMemberProperty, value); }
        /// <summary>The chosen item (its ValueMember is the EditValue).</summary>
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
    }
}

namespace DevExpress.Xpf.Grid.DragDrop
{
    using DevExpress.Mvvm.UI.Interactivity;

    /// <summary>Placed in a grid's Interaction.Behaviors: lets rows be dragged out of / dropped into the grid.</summary>
    public class GridDragDropManager : Behavior<GridControl>
    {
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

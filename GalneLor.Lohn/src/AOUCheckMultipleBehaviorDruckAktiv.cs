/*
 * Keeps a grid column of boolean cells and a three-state check box in that column's header in step
 * with each other. When the column loads, the behavior subscribes to the row objects, their
 * collection and the view. It counts the ticked visible rows into TrueCount and derives the header
 * state from that count. Ticking or unticking the header writes the value into every visible row,
 * while row edits and collection changes step the count and refresh the header. InCodeCheck and
 * InGeneralCheck stop each direction of this update from setting off the other.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using System.Collections.Specialized;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Attached to a GridColumn whose FieldName names a bool property of the row objects; the
    /// header check box it installs is driven by the IsCheckedColumn attached property on that
    /// column.
    /// </summary>
    public class AOUCheckMultipleBehaviorDruckAktiv : Behavior<GridColumn>
    {
        public GridColumn CurrentIsCheckedColumn;
        public IList Collection;
        public TableView View;
        public GridControl Grid;
        /// <summary>
        /// Running count of ticked rows, compared with Grid.VisibleRowCount to pick the header
        /// state; the handlers change it by one per change rather than rescanning the grid.
        /// </summary>
        public int TrueCount;
        /// <summary>
        /// Set while the header handler writes all cells, so iItem_PropertyChanged ignores the row
        /// notifications this causes instead of counting them again.
        /// </summary>
        public bool InCodeCheck;
        /// <summary>
        /// Set while GeneralCheckBoxSetter writes the header value, so IsCheckedColumn_Changed does
        /// not take that value as a click and overwrite every row.
        /// </summary>
        public bool InGeneralCheck;

        /// <summary>
        /// Three-state header value: true means all rows are ticked, false means none are and null
        /// means a mix; null is also the default before the first count.
        /// </summary>
        public static readonly DependencyProperty IsCheckedColumnProperty = DependencyProperty.RegisterAttached(
            "IsCheckedColumn",
            typeof(bool?),
            typeof(AOUCheckMultipleBehaviorDruckAktiv),
            new PropertyMetadata(null));
        public static void SetIsCheckedColumn(UIElement element, bool? value)
        {
            element.SetValue(IsCheckedColumnProperty, value);
        }
        
        public static bool? GetIsCheckedColumn(UIElement element)
        {
            return (bool?)element.GetValue(IsCheckedColumnProperty);
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            CurrentIsCheckedColumn = AssociatedObject;
         
            // The template is built in code because the column's header text is embedded in the
            // XAML string.
            CurrentIsCheckedColumn.HeaderTemplate = CreateTemplate();

            // The grid wiring waits for Loaded because the column's View and Grid are read there.
            CurrentIsCheckedColumn.Loaded += column_Loaded;
        }

        DataTemplate CreateTemplate()
        {
            // The CheckEdit shows the header text as its label and binds EditValue to the
            // IsCheckedColumn attached property on the DataContext of the enclosing
            // GridColumnHeader, so a header click changes that property.
            string xaml = "<DataTemplate><dxe:CheckEdit Content = \"" + CurrentIsCheckedColumn.Header + "\" EditValue=\"{Binding Path=DataContext.(local:AOUCheckMultipleBehaviorDruckAktiv.IsCheckedColumn), RelativeSource={RelativeSource Mode=FindAncestor, AncestorType=dxg:GridColumnHeader}}\"/></DataTemplate>";

            // The prefixes used in the string must be mapped here, or XamlReader.Parse cannot
            // resolve CheckEdit, GridColumnHeader and the local attached property.
            ParserContext c = new ParserContext();
            c.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
            c.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
            c.XmlnsDictionary.Add("dxe", "http://schemas.devexpress.com/winfx/2008/xaml/editors");
            c.XmlnsDictionary.Add("dxg", "http://schemas.devexpress.com/winfx/2008/xaml/grid");
            c.XmlnsDictionary.Add("local", "clr-namespace:GalneLor.Lohn;assembly=GalneLor.Lohn");

            return (DataTemplate)XamlReader.Parse(xaml, c);
        }

        void column_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing before adding leaves one handler even when Loaded fires again or
            // Grid_ItemsSourceChanged reruns this method; every subscription below follows the
            // same pattern.
            DependencyPropertyDescriptor.FromProperty(IsCheckedColumnProperty, typeof(AOUCheckMultipleBehaviorDruckAktiv)).RemoveValueChanged(CurrentIsCheckedColumn, IsCheckedColumn_Changed);
            DependencyPropertyDescriptor.FromProperty(IsCheckedColumnProperty, typeof(AOUCheckMultipleBehaviorDruckAktiv)).AddValueChanged(CurrentIsCheckedColumn, IsCheckedColumn_Changed);

            View = CurrentIsCheckedColumn.View as TableView;

            Grid = View.Grid;

            // With no items source, no item, collection or grid events are subscribed and the
            // header keeps its value.
            if (Grid.ItemsSource != null)
            {
                Collection = Grid.ItemsSource as IList;
               
                foreach (object NewItem in Collection)
                {
                    if (NewItem is INotifyPropertyChanged iItem)
                    {
                        iItem.PropertyChanged -= iItem_PropertyChanged;
                        iItem.PropertyChanged += iItem_PropertyChanged;
                    }
                }          

                // The count comes from visible grid rows, so it matches the VisibleRowCount that
                // GeneralCheckBoxSetter compares against. Example: 5 visible rows with 2 ticked
                // give TrueCount 2 and a null header.
                TrueCount = 0;
                for (int i = 0; i < Grid.VisibleRowCount; i++)
                {
                    if ((bool)Grid.GetCellValue(i, CurrentIsCheckedColumn) == true)
                    {
                        TrueCount++;
                    }
                }

                GeneralCheckBoxSetter(sender);

                (Collection as INotifyCollectionChanged).CollectionChanged -= iCollection_CollectionChanged;
                (Collection as INotifyCollectionChanged).CollectionChanged += iCollection_CollectionChanged;
                View.CellValueChanging -= View_CellValueChanging;
                View.CellValueChanging += View_CellValueChanging;
                Grid.ItemsSourceChanged -= Grid_ItemsSourceChanged;
                Grid.ItemsSourceChanged += Grid_ItemsSourceChanged;
            }
        }

        /// <summary>
        /// On a new source, this commits the pending edit and drops the handlers on the old
        /// collection and its items so they no longer move the count. It then reruns column_Loaded
        /// to subscribe to the new source and recount.
        /// </summary>
        private void Grid_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            View.CommitEditing();
            if (Collection != null)
            {
                (Collection as INotifyCollectionChanged).CollectionChanged -= iCollection_CollectionChanged;
                foreach (object OldItem in Collection)
                {
                    if (OldItem is INotifyPropertyChanged iItem)
                    {
                        iItem.PropertyChanged -= iItem_PropertyChanged;
                    }
                }
                Collection = null;
            }
            column_Loaded(CurrentIsCheckedColumn, null);
        }

        /// <summary>
        /// Commits the cell edit at once, so the row's property changes at the click and its
        /// notification reaches the counter.
        /// </summary>
        private void View_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            View.CommitEditing();
        }

        /// <summary>
        /// Runs on every change of the attached property, from a header click or from code. Only
        /// true and false rewrite rows; null, the mixed state, leaves them as they are.
        /// </summary>
        private void IsCheckedColumn_Changed(object sender, EventArgs e)
        {
            if (sender != null && InGeneralCheck == false)
            {
                // SetCellValue raises row notifications, which are ignored because TrueCount is
                // set straight to its final value.
                InCodeCheck = true;
                if ((CurrentIsCheckedColumn.GetValue(IsCheckedColumnProperty) as bool?) == true)
                {
                    TrueCount = Grid.VisibleRowCount;
                    for (int i = 0; i < Grid.VisibleRowCount; i++)
                    {
                        Grid.SetCellValue(i, CurrentIsCheckedColumn, true);
                    }
                }
                else if ((CurrentIsCheckedColumn.GetValue(IsCheckedColumnProperty) as bool?) == false)
                {
                    TrueCount = 0;
                    for (int i = 0; i < Grid.VisibleRowCount; i++)
                    {
                        Grid.SetCellValue(i, CurrentIsCheckedColumn, false);
                    }
                }
                InCodeCheck = false;
            }
        }

        /// <summary>
        /// Only the first added and first removed item are read, through the bool property named by
        /// the column's FieldName. In a Replace, the removed value and the added value each apply.
        /// </summary>
        private void iCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            string FeldName = CurrentIsCheckedColumn.FieldName;
            object NewFeldName = null;
            object OldFeldName = null;

            if (e.NewItems != null)
            {
                object NewItem = e.NewItems[0];

                NewFeldName = TypeDescriptor.GetProperties(NewItem)[FeldName].GetValue(NewItem);

                if (NewItem is INotifyPropertyChanged iItem)
                {
                    iItem.PropertyChanged += iItem_PropertyChanged;
                }
            }

            if (e.OldItems != null)
            {
                object OldItem = e.OldItems[0];

                // The removed item's value is kept apart from the added item's value.
                OldFeldName = TypeDescriptor.GetProperties(OldItem)[FeldName].GetValue(OldItem);

                // A moved item is both old and new item and stays subscribed.
                if (OldItem is INotifyPropertyChanged iItem && (e.NewItems == null || !e.NewItems.Contains(OldItem)))
                {
                    iItem.PropertyChanged -= iItem_PropertyChanged;
                }
            }

            if (NewFeldName != null && (bool)NewFeldName == true)
            {
                TrueCount++;
            }
            if (OldFeldName != null && (bool)OldFeldName == true)
            {
                TrueCount--;
            }
            // Reset carries no item lists, so the steps above do nothing and the count is rebuilt
            // from the whole collection, counting only values that are true bools.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                TrueCount = 0;
                foreach (object Item in Collection)
                {
                    if (TypeDescriptor.GetProperties(Item)[FeldName].GetValue(Item) is bool Wert && Wert)
                    {
                        TrueCount++;
                    }
                }
            }

            GeneralCheckBoxSetter(sender);
        }

        /// <summary>
        /// The property name is fixed to DruckAktiv here rather than taken from FieldName. Each
        /// notification is read as a flip: a new true adds one and a new false subtracts one, so 3
        /// ticked rows and one row set to false give 2.
        /// </summary>
        private void iItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null && e.PropertyName == "DruckAktiv" && InCodeCheck == false)
            {
                object FeldName = TypeDescriptor.GetProperties(sender)[e.PropertyName].GetValue(sender);

                if (FeldName != null && FeldName.GetType() == typeof(bool))
                {
                    if ((bool)FeldName == true)
                    {
                        TrueCount++;
                    }
                    else if ((bool)FeldName == false)
                    {
                        TrueCount--;
                    }
                }

                GeneralCheckBoxSetter(sender);
            }
        }

        /// <summary>
        /// A count equal to VisibleRowCount gives true, zero gives false and anything else gives
        /// null. The first test wins, so an empty grid (0 of 0) shows the header ticked.
        /// </summary>
        public void GeneralCheckBoxSetter(object sender)
        {
            InGeneralCheck = true;
            if (TrueCount == Grid.VisibleRowCount)
            {
                CurrentIsCheckedColumn.SetValue(IsCheckedColumnProperty, true);
            }
            else if (TrueCount == 0)
            {
                CurrentIsCheckedColumn.SetValue(IsCheckedColumnProperty, false);
            }
            else
            {
                CurrentIsCheckedColumn.SetValue(IsCheckedColumnProperty, null);
            }
            InGeneralCheck = false;
        }
        protected override void OnDetaching()
        {
            base.OnDetaching();
        }
    }
}

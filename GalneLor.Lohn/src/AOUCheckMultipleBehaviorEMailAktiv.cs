/*
 * Keeps the MailAktiv column of AALStrukMitarbeiterLohnabrechnungDruckMail rows and a three-state
 * header check box in step, in the same way as the DruckAktiv behavior. On load it subscribes to
 * the rows, their collection and the view, counts the ticked visible rows into TrueCount1 and sets
 * the header from that count. A header tick or untick writes only to rows whose IsEnabledMailAktiv
 * is true, while row edits and collection changes step the count and refresh the header.
 * InCodeCheck1 and InGeneralCheck1 keep the two directions from feeding back into each other.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using GalneLor.Global;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using System.Collections.Specialized;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Attached to a GridColumn whose FieldName names a bool row property; grid rows are cast to
    /// AALStrukMitarbeiterLohnabrechnungDruckMail when the header is clicked.
    /// </summary>
    public class AOUCheckMultipleBehaviorEMailAktiv : Behavior<GridColumn>
    {
        public GridColumn CurrentIsChecked1Column;
        public IList Collection1;
        public TableView View1;
        public GridControl Grid1;
        /// <summary>
        /// Count of ticked rows compared with Grid1.VisibleRowCount; each row notification and each
        /// collection change moves it by one.
        /// </summary>
        public int TrueCount1;
        public bool InCodeCheck1;
        public bool InGeneralCheck1;

        /// <summary>
        /// Header value: true means all rows are ticked, false means none are and null means a mix;
        /// the default is null.
        /// </summary>
        public static readonly DependencyProperty IsChecked1ColumnProperty = DependencyProperty.RegisterAttached(
            "IsChecked1Column",
            typeof(bool?),
            typeof(AOUCheckMultipleBehaviorEMailAktiv),
            new PropertyMetadata(null));
        public static void SetIsChecked1Column(UIElement element, bool? value)
        {
            element.SetValue(IsChecked1ColumnProperty, value);
        }
        
        public static bool? GetIsChecked1Column(UIElement element)
        {
            return (bool?)element.GetValue(IsChecked1ColumnProperty);
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            CurrentIsChecked1Column = AssociatedObject;
         
            CurrentIsChecked1Column.HeaderTemplate = CreateTemplate1();

            CurrentIsChecked1Column.Loaded += column_Loaded1;
        }

        DataTemplate CreateTemplate1()
        {
            // The label is the column header, and EditValue is bound to IsChecked1Column on the
            // GridColumnHeader's DataContext, so clicking the header check box sets that attached
            // property.
            string xaml = "<DataTemplate><dxe:CheckEdit Content = \"" + CurrentIsChecked1Column.Header + "\" EditValue=\"{Binding Path=DataContext.(local:AOUCheckMultipleBehaviorEMailAktiv.IsChecked1Column), RelativeSource={RelativeSource Mode=FindAncestor, AncestorType=dxg:GridColumnHeader}}\"/></DataTemplate>";

            // These prefix mappings let the parser resolve dxe:CheckEdit, dxg:GridColumnHeader and
            // the local attached property.
            ParserContext c = new ParserContext();
            c.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
            c.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
            c.XmlnsDictionary.Add("dxe", "http://schemas.devexpress.com/winfx/2008/xaml/editors");
            c.XmlnsDictionary.Add("dxg", "http://schemas.devexpress.com/winfx/2008/xaml/grid");
            c.XmlnsDictionary.Add("local", "clr-namespace:GalneLor.Lohn;assembly=GalneLor.Lohn");

            return (DataTemplate)XamlReader.Parse(xaml, c);
        }

        void column_Loaded1(object sender, RoutedEventArgs e)
        {
            // Removing before adding leaves a single handler when Loaded fires more than once; the
            // subscriptions below follow the same pattern.
            DependencyPropertyDescriptor.FromProperty(IsChecked1ColumnProperty, typeof(AOUCheckMultipleBehaviorEMailAktiv)).RemoveValueChanged(CurrentIsChecked1Column, IsChecked1Column_Chenged);
            DependencyPropertyDescriptor.FromProperty(IsChecked1ColumnProperty, typeof(AOUCheckMultipleBehaviorEMailAktiv)).AddValueChanged(CurrentIsChecked1Column, IsChecked1Column_Chenged);

            View1 = CurrentIsChecked1Column.View as TableView;

            Grid1 = View1.Grid;

            if (Grid1.ItemsSource != null)
            {
                Collection1 = Grid1.ItemsSource as IList;
               
                foreach (object NewItem in Collection1)
                {
                    if (NewItem is INotifyPropertyChanged iItem)
                    {
                        iItem.PropertyChanged -= iItem_PropertyChanged1;
                        iItem.PropertyChanged += iItem_PropertyChanged1;
                    }
                }          

                TrueCount1 = 0;
                // The count uses visible rows so that it matches the VisibleRowCount test in
                // GeneralCheckBoxSetter1.
                for (int i = 0; i < Grid1.VisibleRowCount; i++)
                {
                    if ((bool)Grid1.GetCellValue(i, CurrentIsChecked1Column) == true)
                    {
                        TrueCount1++;
                    }
                }

                GeneralCheckBoxSetter1();

                (Collection1 as INotifyCollectionChanged).CollectionChanged -= iCollection_CollectionChanged1;
                (Collection1 as INotifyCollectionChanged).CollectionChanged += iCollection_CollectionChanged1;
                View1.CellValueChanging -= View_CellValueChanging1;
                View1.CellValueChanging += View_CellValueChanging1;
                Grid1.ItemsSourceChanged -= Grid_ItemsSourceChanged1;
                Grid1.ItemsSourceChanged += Grid_ItemsSourceChanged1;
            }
        }

        /// <summary>
        /// When the grid gets a new items source, this commits any pending cell edit.
        /// </summary>
        private void Grid_ItemsSourceChanged1(object sender, ItemsSourceChangedEventArgs e)
        {
            View1.CommitEditing();
        }

        /// <summary>
        /// Commits the check box edit at once, so the row's MailAktiv changes and its notification
        /// reaches the counter.
        /// </summary>
        private void View_CellValueChanging1(object sender, CellValueChangedEventArgs e)
        {
            View1.CommitEditing();
        }

        /// <summary>
        /// Runs on each change of the attached property. Null, the mixed state, matches neither
        /// branch and leaves the rows untouched.
        /// </summary>
        private void IsChecked1Column_Chenged(object sender, EventArgs e)
        {
            if (InGeneralCheck1 == false)
            {
                // Row notifications from SetCellValue are ignored while this is set, because the
                // loop keeps the count itself.
                InCodeCheck1 = true;
                if ((CurrentIsChecked1Column.GetValue(IsChecked1ColumnProperty) as bool?) == true)
                {
                    // Only the rows ticked here are counted; rows with mailing disabled are skipped
                    // and stay unticked.
                    TrueCount1 = 0;
                    for (int i = 0; i < Grid1.VisibleRowCount; i++)
                    {
                        // Null rows are skipped. Example: four visible rows with one disabled for
                        // mail give three ticked cells and TrueCount1 of 3.
                        AALStrukMitarbeiterLohnabrechnungDruckMail iItem = (AALStrukMitarbeiterLohnabrechnungDruckMail)Grid1.GetRow(i);
                        if (iItem != null && iItem.IsEnabledMailAktiv == true)
                        {
                            Grid1.SetCellValue(i, CurrentIsChecked1Column, true);
                            TrueCount1++;
                        }
                    }
                }
                else if ((CurrentIsChecked1Column.GetValue(IsChecked1ColumnProperty) as bool?) == false)
                {
                    // Unticking leaves rows with mailing disabled unchanged and sets the count to
                    // zero.
                    TrueCount1 = 0;
                    for (int i = 0; i < Grid1.VisibleRowCount; i++)
                    {
                        AALStrukMitarbeiterLohnabrechnungDruckMail iItem = (AALStrukMitarbeiterLohnabrechnungDruckMail)Grid1.GetRow(i);
                        if (iItem != null && iItem.IsEnabledMailAktiv == true)
                        {
                            Grid1.SetCellValue(i, CurrentIsChecked1Column, false);
                        }
                    }
                }
                InCodeCheck1 = false;
            }
        }

        /// <summary>
        /// Only the first item of NewItems and OldItems is read, through the bool property named by
        /// the column's FieldName. A Reset carries neither list, so it changes nothing here.
        /// </summary>
        private void iCollection_CollectionChanged1(object sender, NotifyCollectionChangedEventArgs e)
        {
            string FeldName = CurrentIsChecked1Column.FieldName;
            object NewFeldName = null;
            object OldFeldName = null;

            if (e.NewItems != null)
            {
                object NewItem = e.NewItems[0];

                NewFeldName = TypeDescriptor.GetProperties(NewItem)[FeldName].GetValue(NewItem);

                if (NewItem is INotifyPropertyChanged iItem)
                {
                    iItem.PropertyChanged += iItem_PropertyChanged1;
                }
            }

            if (e.OldItems != null)
            {
                object OldItem = e.OldItems[0];

                // The removed item's value is kept apart from the added item's value.
                OldFeldName = TypeDescriptor.GetProperties(OldItem)[FeldName].GetValue(OldItem);

                // A removed row loses its item handler; an added row gets one in the step above.
                if (OldItem is INotifyPropertyChanged iItem)
                {
                    iItem.PropertyChanged -= iItem_PropertyChanged1;
                }
            }

            // A ticked added item raises the count and a ticked removed item lowers it, so Replace
            // counts both and Move leaves the count unchanged.
            if (NewFeldName != null && (bool)NewFeldName == true)
            {
                TrueCount1++;
            }
            if (OldFeldName != null && (bool)OldFeldName == true)
            {
                TrueCount1--;
            }

            GeneralCheckBoxSetter1();
        }

        /// <summary>
        /// Each MailAktiv notification is read as a flip: true adds one and false removes one, so 2
        /// ticked rows and one row set to true give 3.
        /// </summary>
        private void iItem_PropertyChanged1(object sender, PropertyChangedEventArgs e)
        {
            if (e != null && e.PropertyName == "MailAktiv" && InCodeCheck1 == false)
            {
                object FeldName = TypeDescriptor.GetProperties(sender)[e.PropertyName].GetValue(sender);

                if (FeldName.GetType() == typeof(bool))
                {
                    if ((bool)FeldName == true)
                    {
                        TrueCount1++;
                    }
                    else if ((bool)FeldName == false)
                    {
                        TrueCount1--;
                    }
                }
            
                GeneralCheckBoxSetter1();
            }
        }

        /// <summary>
        /// A count equal to VisibleRowCount gives true, zero gives false and anything else null;
        /// with zero rows the first test wins and the header shows ticked. InGeneralCheck1 stops
        /// IsChecked1Column_Chenged from treating this as a click.
        /// </summary>
        public void GeneralCheckBoxSetter1()
        {
            InGeneralCheck1 = true;
            if (TrueCount1 == Grid1.VisibleRowCount)
            {
                CurrentIsChecked1Column.SetValue(IsChecked1ColumnProperty, true);
            }
            else if (TrueCount1 == 0)
            {
                CurrentIsChecked1Column.SetValue(IsChecked1ColumnProperty, false);
            }
            else
            {
                CurrentIsChecked1Column.SetValue(IsChecked1ColumnProperty, null);
            }
            InGeneralCheck1 = false;
        }
        protected override void OnDetaching()
        {
            base.OnDetaching();
        }
    }
}

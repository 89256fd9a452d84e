/*
 * Extends the DevExpress GridControl so that its VisibleRowCount is mirrored into a registered
 * dependency property, VisibleRowCount2, which WPF bindings and styles can target. The constructor
 * wires the handlers, so the copy runs for every change after construction.
 */
using GalneLor.Global;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.RichEdit;
using RestSharp;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Utilities
{
    public class AOUGrid : GridControl
    {
        public AOUGrid()
        {
            this.PropertyChanged += AOUGrid_PropertyChanged;
            this.ItemsSourceChanged += AOUGrid_ItemsSourceChanged;
        }

        /// <summary>
        /// Defaults to 0 until the grid first reports a VisibleRowCount change.
        /// </summary>
        public static readonly DependencyProperty VisibleRowCount2Property =
            DependencyProperty.Register(
                "VisibleRowCount2",
                typeof(int), typeof(AOUGrid),
                new PropertyMetadata(0));
        public int VisibleRowCount2
        {
            get => (int)GetValue(VisibleRowCount2Property);
            set => SetValue(VisibleRowCount2Property, value);
        }

        private void AOUGrid_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Other property notifications are ignored; only a change of VisibleRowCount is copied
            // across.
            if (e.PropertyName == nameof(VisibleRowCount))
            {
                this.VisibleRowCount2 = VisibleRowCount;
            }
        }
        void AOUGrid_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
        }
    }
}

using System.Windows.Controls;
using static GalneLor.Fibu.AOFIStrukturen;

namespace GalneLor.Fibu
{
    /// <summary>First page of the chart-of-accounts import (its view model comes from the wizard's page list).</summary>
    public partial class UCKontenImportGrunddatenView : UserControl
    {
        public UCKontenImportGrunddatenView()
        {
            InitializeComponent();
        }

        /// <summary>Keeps the view model's list of selected files in step with the grid's selection.</summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DataContext is not UCKontenImportGrunddatenViewModel viewModel)
                return;
            foreach (AFIStrukKontenImportDateien datei in e.RemovedItems)
                viewModel.ListKontenplanImportDateinMultiSelected.Remove(datei);
            foreach (AFIStrukKontenImportDateien datei in e.AddedItems)
                viewModel.ListKontenplanImportDateinMultiSelected.Add(datei);
        }
    }
}

using System.Windows.Controls;

namespace GalneLor.Fibu
{
    /// <summary>A page of the chart-of-accounts import (its view model comes from the wizard's page list).</summary>
    public partial class UCKontenImportValidierungView : UserControl
    {
        public UCKontenImportValidierungView()
        {
            InitializeComponent();
        }
    }
}

namespace GalneLor.Utilities
{
    /// <summary>The mail template page of the payslip mail wizard (UCEMailVorlagenDetailViewModel).</summary>
    public partial class UCEMailVorlagenDetailView : System.Windows.Controls.UserControl
    {
        public UCEMailVorlagenDetailView()
        {
            InitializeComponent();
        }
    }
}

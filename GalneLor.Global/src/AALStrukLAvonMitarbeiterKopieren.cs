using GalneLor.Model;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows.Input;

namespace GalneLor.Global
{
    public class AALStrukLAvonMitarbeiterKopieren : ObservableRecipient
    {
        public AALStrukLAvonMitarbeiterKopieren()
        {
            DisplayText = string.Empty;
            // Null selects all employees, a value selects one employee.
            MitarbeiterID = null;
            // Copy mode 1 is the default; the meaning of the values is not checked here.
            KopierArt = 1;
            Mitarbeiter = null;
        }

        /// <summary>
        /// Choice shown in the combobox
        /// </summary>
        public string DisplayText { get; set; }

        /// <summary>
        /// use null to select all mitarbeiterlist
        /// use no null to select only ONE particular mitarbeiter
        /// </summary>
        public int? MitarbeiterID { get; set; }

        public int KopierArt { get; set; }

        /// <summary>
        /// Left unset by the constructor, so it stays null until assigned.
        /// </summary>
        public ICommand ItemCommand { get; set; }

        public AMAMOLOMitarbeiter Mitarbeiter { get; set; }
    }
}

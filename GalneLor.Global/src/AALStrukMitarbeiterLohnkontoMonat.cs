/*
 * Represents one month entry in the UI, with a name, a tooltip text, a command to run and an
 * employee wage-data record. All properties are plain auto-properties, so changing them raises no
 * PropertyChanged.
 */
using GalneLor.Model;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows.Input;

namespace GalneLor.Global
{
    public class AALStrukMitarbeiterLohnkontoMonat : ObservableRecipient
    {
        public AALStrukMitarbeiterLohnkontoMonat()
        {
            Name = string.Empty;
            Tooltip = string.Empty;
            ItemCommand = null;
            LohndatenMitarbeiter = null;
        }

        public string Name { get; set; }

        /// <summary>
        /// Tooltip-Text zum Monat
        /// </summary>
        public string Tooltip { get; set; }

        public ICommand ItemCommand { get; set; }

        /// <summary>
        /// Lohndatensatz des Mitarbeiters
        /// </summary>
        public AMAMOLOLohndatenMitarbeiter LohndatenMitarbeiter { get; set; }
    }
}

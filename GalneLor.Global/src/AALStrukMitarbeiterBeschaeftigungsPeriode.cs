/*
 * Holds an employee, their entry and exit records, and the ID of the selected record, for binding
 * in the UI. The list property and the selected ID each raise PropertyChanged only when replaced
 * by a different value. Because the list is an ObservableCollection, adding or removing items
 * notifies through the collection itself instead.
 */
using GalneLor.Model;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;

namespace GalneLor.Global
{
    /// <summary>
    /// Zeitperiode einer Mitarbeiterbeschäftigung (Mitarbeiter interne Datenstruktur)
    /// </summary>
    public class AALStrukMitarbeiterBeschaeftigungsPeriode : ObservableRecipient
    {
        public AALStrukMitarbeiterBeschaeftigungsPeriode()
        {
            Mitarbeiter = null;
            SelektierteEinAustrittID = null;
            // This assignment goes through the setter. The backing field is still null at this
            // point, so the setter stores the new collection and fires a notification before
            // anyone can have subscribed.
            ListMitarbeiterEinAustritt = new ObservableCollection<AMAMOLOMitarbeiterEinAustritt>();
        }

        public AMAMOLOMitarbeiter Mitarbeiter { get; set; }

        public const string ListMitarbeiterEinAustrittPropertyName = nameof(ListMitarbeiterEinAustritt);

        private ObservableCollection<AMAMOLOMitarbeiterEinAustritt> _listMitarbeiterEinAustritt;

        /// <summary>
        /// Ein- und Austritte des Mitarbeiters
        /// </summary>
        public ObservableCollection<AMAMOLOMitarbeiterEinAustritt> ListMitarbeiterEinAustritt
        {
            get => _listMitarbeiterEinAustritt;
            set
            {
                // This compares references, so assigning the same collection instance is ignored
                // even if its contents changed.
                if (_listMitarbeiterEinAustritt == value)
                    return;

                _listMitarbeiterEinAustritt = value;
                OnPropertyChanged(ListMitarbeiterEinAustrittPropertyName);
            }
        }

        public const string SelektierteEinAustrittIDPropertyName = nameof(SelektierteEinAustrittID);

        private int? _selektierteEinAustrittID;

        public int? SelektierteEinAustrittID
        {
            get => _selektierteEinAustrittID;
            set
            {
                // Nullable ints are compared here: null to null counts as no change, while null to
                // a value, or a value back to null, notifies.
                if (_selektierteEinAustrittID == value)
                    return;

                _selektierteEinAustrittID = value;
                OnPropertyChanged(SelektierteEinAustrittIDPropertyName);
            }
        }
    }
}

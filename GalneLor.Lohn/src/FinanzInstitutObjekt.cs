/*
 * Top node of the tree, wrapping one institution model and the list of title nodes beneath it. The
 * title nodes point back here through their ParentObject field.
 */
using System.Collections.ObjectModel;
using GalneLor.Model;

namespace GalneLor.Lohn
{
    #region PublicClasses
    public class FinanzInstitutObjekt : BaseObjekt
    {
        #region Eigenschaften FinanzInstitut
        public const string FinanzInstitutPropertyName = "FinanzInstitut";
        /// <summary>
        /// Starts as null until it is assigned, unlike the account and contract models, which are
        /// created eagerly.
        /// </summary>
        private AMAMOLOFinanzInstitut _finanzInstitut;
        public AMAMOLOFinanzInstitut FinanzInstitut
        {
            get { return _finanzInstitut; }
            set
            {
                if (_finanzInstitut == value) return;
                _finanzInstitut = value;
                OnPropertyChanged(FinanzInstitutPropertyName);
            }
        }
        #endregion

        #region Eigenschaften ListTitel
        public const string ListTitelPropertyName = "ListTitel";
        private ObservableCollection<TitelObjekt> _istTitel = new ObservableCollection<TitelObjekt>();
        public ObservableCollection<TitelObjekt> ListTitel
        {
            get { return _istTitel; }
            set
            {
                // Replacing the whole collection raises ListTitel's notification. Adding or
                // removing items raises only the collection's own CollectionChanged event.
                if (_istTitel == value) return;
                _istTitel = value;
                OnPropertyChanged(ListTitelPropertyName);
            }
        }
        #endregion
        
    }
    #endregion
}

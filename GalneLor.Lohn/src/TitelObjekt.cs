/*
 * Middle level of the tree. A title node sits in an institution's ListTitel and groups leaf nodes:
 * the Belastungskonto subclass holds account nodes and the Vertrag subclass holds contract nodes.
 * Each collection starts empty rather than null, so bindings and loops can use it at once.
 */
using System.Collections.ObjectModel;

namespace GalneLor.Lohn
{
    #region PublicClasses
    public class TitelObjekt : BaseObjekt
    {
        /// <summary>
        /// Back link to the owning institution node. As a plain field it is neither set
        /// automatically on insertion nor change-notified.
        /// </summary>
        public FinanzInstitutObjekt ParentObject;
    }
    public class TitelObjektBelastungskonto : TitelObjekt
    {
        #region Eigenschaften ListBelastungskonto
        public const string ListBelastungskontoPropertyName = "ListBelastungskonto";
        /// <summary>
        /// Typed to the base account class, so it can hold Konto and Bar nodes side by side.
        /// </summary>
        private ObservableCollection<FinanzInstitutBelastungskonto> _listBelastungskonto = new ObservableCollection<FinanzInstitutBelastungskonto>();
        public ObservableCollection<FinanzInstitutBelastungskonto> ListBelastungskonto
        {
            get { return _listBelastungskonto; }
            set
            {
                if (_listBelastungskonto == value) return;
                _listBelastungskonto = value;
                OnPropertyChanged(ListBelastungskontoPropertyName);
            }
        }
        #endregion
    }
    public class TitelObjektVertrag : TitelObjekt
    {
        #region Eigenschaften ListVertrag
        public const string ListVertragPropertyName = "ListVertrag";
        private ObservableCollection<FinanzInstitutVertrag> _listVertrag = new ObservableCollection<FinanzInstitutVertrag>();
        public ObservableCollection<FinanzInstitutVertrag> ListVertrag
        {
            get { return _listVertrag; }
            set
            {
                // Assigning the same collection instance again returns here and raises nothing.
                if (_listVertrag == value) return;
                _listVertrag = value;
                OnPropertyChanged(ListVertragPropertyName);
            }
        }
        #endregion
    }
    #endregion
}

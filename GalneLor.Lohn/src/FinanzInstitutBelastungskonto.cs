/*
 * Leaf nodes of the account branch. Each holds one account model, a visibility flag for a view
 * element, and a back link to the title node that lists it. The Konto subclass adds an account
 * holder text, while the Bar subclass adds nothing and differs only by its runtime type.
 */
using System.Windows;
using GalneLor.Model;

namespace GalneLor.Lohn
{
    #region PublicClasses
    public class FinanzInstitutBelastungskonto: BaseObjekt
    {
        /// <summary>
        /// Plain field, so assigning it raises no change notification. Nothing here sets it when
        /// the node is added to ListBelastungskonto, so the code building the tree must keep both
        /// sides in step.
        /// </summary>
        public TitelObjektBelastungskonto ParentObject;

        #region Eigenschaften Model
        public const string BelastungskontoPropertyName = "Belastungskonto";
        /// <summary>
        /// Created eagerly so that a new node has a non-null model before any assignment.
        /// </summary>
        private AMAMOLOFinanzInstitutKonto _belastungskonto = new AMAMOLOFinanzInstitutKonto();
        public AMAMOLOFinanzInstitutKonto Belastungskonto
        { 
            get { return _belastungskonto; }
            set 
            {  
                if (_belastungskonto == value)  return; 
                _belastungskonto = value;
                OnPropertyChanged(BelastungskontoPropertyName);
            }
        }
        #endregion
            
        #region Eigenschaften IsVisibleFibuKonto
        public const string IsVisibleFibuKontoPropertyName = "IsVisibleFibuKonto";
        /// <summary>
        /// Defaults to Visibility.Visible, the enum's zero value, until it is set.
        /// </summary>
        private Visibility _isVisibleFibuKonto;
        public Visibility IsVisibleFibuKonto
        {
            get { return _isVisibleFibuKonto; }
            set
            {
                if (_isVisibleFibuKonto == value) return;
                _isVisibleFibuKonto = value;
                OnPropertyChanged(IsVisibleFibuKontoPropertyName);
            }
        }
        #endregion
    }
    public class FinanzInstitutBelastungskontoKonto: FinanzInstitutBelastungskonto
    {
        #region Eigenschaften KontoInhaberText
        public const string KontoInhaberTextPropertyName = "KontoInhaberText";
        private string _kontoInhaberText = string.Empty;
        public string KontoInhaberText
        {
            get { return _kontoInhaberText; }
            set
            {
                if (_kontoInhaberText == value) return;
                _kontoInhaberText = value;
                OnPropertyChanged(KontoInhaberTextPropertyName);
            }
        }
        #endregion
    }
    /// <summary>
    /// Type checks or type-based templates can tell these nodes apart from Konto nodes, since the
    /// class declares no members of its own.
    /// </summary>
    public class FinanzInstitutBelastungskontoBar: FinanzInstitutBelastungskonto
    {
    }
    #endregion
}

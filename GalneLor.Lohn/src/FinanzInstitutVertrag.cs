/*
 * Leaf node of the contract branch. It wraps one contract model, which is created eagerly so it is
 * not null before assignment, and links back to its title node.
 */
using GalneLor.Model;

namespace GalneLor.Lohn
{
    #region PublicClasses
    public class FinanzInstitutVertrag: BaseObjekt
    {
        /// <summary>
        /// Whoever adds this node to ListVertrag must set this field; assigning it raises no
        /// notification.
        /// </summary>
        public TitelObjektVertrag ParentObject;

        #region Eigenschaften Vertrag
        public const string VertragPropertyName = "Vertrag";
        private AMAMOLOFinanzInstitutVertrag _vertrag = new AMAMOLOFinanzInstitutVertrag();
        public AMAMOLOFinanzInstitutVertrag Vertrag
        { 
            get { return _vertrag; }
            set 
            {  
                if (_vertrag == value)  return; 
                _vertrag = value;
                OnPropertyChanged(VertragPropertyName);
            }
        }
        #endregion
    }
    #endregion
}

namespace GalneLor.Lohn.Version_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class KindOfResidenceType : EntityBase<KindOfResidenceType> {
        
        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("Daily", typeof(EmptyType1), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Weekly", typeof(AddressType), Order=0)]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}

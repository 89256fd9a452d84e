namespace GalneLor.Lohn.Version_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TaxAtSourceCategoryType : EntityBase<TaxAtSourceCategoryType> {
        
        private object itemField;
        
        private ItemChoiceType1 itemElementNameField;
        
        [System.Xml.Serialization.XmlElementAttribute("CategoryOpen", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CategoryPredefined", typeof(CategoryPredefinedType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("TaxAtSourceCode", typeof(string), DataType="NMTOKEN", Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
    }
}

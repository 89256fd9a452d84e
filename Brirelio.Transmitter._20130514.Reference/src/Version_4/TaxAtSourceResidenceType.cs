namespace GalneLor.Lohn.Version_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TaxAtSourceResidenceType : EntityBase<TaxAtSourceResidenceType> {
        
        private object[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("AbroadCountry", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CantonCH", typeof(CantonAddressType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("KindOfResidence", typeof(KindOfResidenceType), Order=0)]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
}

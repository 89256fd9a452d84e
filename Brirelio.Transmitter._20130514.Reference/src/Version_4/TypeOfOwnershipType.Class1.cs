namespace GalneLor.Lohn.Version_4 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public partial class TypeOfOwnershipType : EntityBase<TypeOfOwnershipType> {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CategoryOpen", typeof(string), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("CategoryPredefined", typeof(CategoryPredefinedTaxType), Order=0)]
        public object Item {
            get;
            set;
        }
    }
}

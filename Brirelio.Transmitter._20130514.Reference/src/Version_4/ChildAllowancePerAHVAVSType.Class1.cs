namespace GalneLor.Lohn.Version_4 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ChildAllowancePerAHV-AVSType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public partial class ChildAllowancePerAHVAVSType : EntityBase<ChildAllowancePerAHVAVSType> {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public decimal FamilyIncome {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FamilyIncomeSpecified {
            get;
            set;
        }
    }
}

namespace GalneLor.Lohn.Version_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class CorrectionConfirmedType : EntityBase<CorrectionConfirmedType> {
        
        private string monthField;
        
        private decimal taxableEarningField;
        
        private decimal taxAtSourceField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="gYearMonth", Order=0)]
        public string Month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal TaxableEarning {
            get {
                return this.taxableEarningField;
            }
            set {
                this.taxableEarningField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaxableEarningSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public decimal TaxAtSource {
            get {
                return this.taxAtSourceField;
            }
            set {
                this.taxAtSourceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaxAtSourceSpecified {
            get;
            set;
        }
    }
}

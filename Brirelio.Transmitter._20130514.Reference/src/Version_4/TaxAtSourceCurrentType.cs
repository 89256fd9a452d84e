namespace GalneLor.Lohn.Version_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TaxAtSourceCurrentType : EntityBase<TaxAtSourceCurrentType> {
        
        private DeclarationCategoryType declarationCategoryField;
        
        private TaxAtSourceResidenceType residenceField;
        
        private TaxAtSourceCategoryType taxAtSourceCategoryField;
        
        private decimal taxableEarningField;
        
        private decimal ascertainedTaxableEarningField;
        
        private decimal taxAtSourceField;
        
        private string workplaceIDRefField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DeclarationCategoryType DeclarationCategory {
            get {
                return this.declarationCategoryField;
            }
            set {
                this.declarationCategoryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public TaxAtSourceResidenceType Residence {
            get {
                return this.residenceField;
            }
            set {
                this.residenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public TaxAtSourceCategoryType TaxAtSourceCategory {
            get {
                return this.taxAtSourceCategoryField;
            }
            set {
                this.taxAtSourceCategoryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal TaxableEarning {
            get {
                return this.taxableEarningField;
            }
            set {
                this.taxableEarningField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal AscertainedTaxableEarning {
            get {
                return this.ascertainedTaxableEarningField;
            }
            set {
                this.ascertainedTaxableEarningField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AscertainedTaxableEarningSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal TaxAtSource {
            get {
                return this.taxAtSourceField;
            }
            set {
                this.taxAtSourceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string workplaceIDRef {
            get {
                return this.workplaceIDRefField;
            }
            set {
                this.workplaceIDRefField = value;
            }
        }
    }
}

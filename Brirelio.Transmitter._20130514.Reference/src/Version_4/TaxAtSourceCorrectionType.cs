namespace GalneLor.Lohn.Version_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TaxAtSourceCorrectionType : EntityBase<TaxAtSourceCorrectionType> {
        
        private string monthField;
        
        private TaxAtSourceCorrectionBaseType itemField;
        
        private TaxAtSourceCorrectionNewType newField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="gYearMonth", Order=0)]
        public string Month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Difference", typeof(TaxAtSourceCorrectionDifferenceType), Order=1)]
        [System.Xml.Serialization.XmlElementAttribute("Old", typeof(TaxAtSourceCorrectionOldType), Order=1)]
        public TaxAtSourceCorrectionBaseType Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public TaxAtSourceCorrectionNewType New {
            get {
                return this.newField;
            }
            set {
                this.newField = value;
            }
        }
    }
    
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TaxAtSourceCorrectionDifferenceType : TaxAtSourceCorrectionBaseType {
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxAtSourceOldNewResultType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxAtSourceCorrectionNewType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxAtSourceCorrectionDifferenceType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxAtSourceCorrectionOldType))]
    public class TaxAtSourceCorrectionBaseType : EntityBase<TaxAtSourceCorrectionBaseType> {
        
        private DeclarationCategoryType declarationCategoryField;
        
        private TaxAtSourceCategoryType taxAtSourceCategoryField;
        
        private decimal taxableEarningField;
        
        private decimal ascertainedTaxableEarningField;
        
        private decimal taxAtSourceField;
        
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
        public TaxAtSourceCategoryType TaxAtSourceCategory {
            get {
                return this.taxAtSourceCategoryField;
            }
            set {
                this.taxAtSourceCategoryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
    
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TaxAtSourceOldNewResultType : TaxAtSourceCorrectionBaseType {
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TaxAtSourceCorrectionNewType : TaxAtSourceCorrectionBaseType {
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TaxAtSourceCorrectionOldType : TaxAtSourceCorrectionBaseType {
    }
}

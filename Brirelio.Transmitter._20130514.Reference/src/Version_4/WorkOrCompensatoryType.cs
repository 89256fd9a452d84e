namespace GalneLor.Lohn.Version_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class WorkOrCompensatoryType : EntityBase<WorkOrCompensatoryType> {
        
        private EmploymentType employmentField;
        
        private CantonAndEXType workplaceField;
        
        private System.DateTime startField;
        
        private System.DateTime endField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EmploymentType Employment {
            get {
                return this.employmentField;
            }
            set {
                this.employmentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EmploymentSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CantonAndEXType Workplace {
            get {
                return this.workplaceField;
            }
            set {
                this.workplaceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=2)]
        public System.DateTime Start {
            get {
                return this.startField;
            }
            set {
                this.startField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=3)]
        public System.DateTime End {
            get {
                return this.endField;
            }
            set {
                this.endField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndSpecified {
            get;
            set;
        }
    }
}

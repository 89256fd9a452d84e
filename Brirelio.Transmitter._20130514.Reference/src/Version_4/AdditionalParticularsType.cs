namespace GalneLor.Lohn.Version_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class AdditionalParticularsType : EntityBase<AdditionalParticularsType> {
        
        private DenominationType denominationField;
        
        private EmploymentType employmentField;
        
        private OtherActivitiesType otherActivitiesField;
        
        private EmptyType1 annuityField;
        
        private ConcubinageType concubinageField;
        
        private MarriagePartnerType marriagePartnerField;
        
        private ChildType[] childrenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DenominationType Denomination {
            get {
                return this.denominationField;
            }
            set {
                this.denominationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DenominationSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public OtherActivitiesType OtherActivities {
            get {
                return this.otherActivitiesField;
            }
            set {
                this.otherActivitiesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherActivitiesSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public EmptyType1 Annuity {
            get {
                return this.annuityField;
            }
            set {
                this.annuityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public ConcubinageType Concubinage {
            get {
                return this.concubinageField;
            }
            set {
                this.concubinageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConcubinageSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public MarriagePartnerType MarriagePartner {
            get {
                return this.marriagePartnerField;
            }
            set {
                this.marriagePartnerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Children", Order=6)]
        public ChildType[] Children {
            get {
                return this.childrenField;
            }
            set {
                this.childrenField = value;
            }
        }
    }
}

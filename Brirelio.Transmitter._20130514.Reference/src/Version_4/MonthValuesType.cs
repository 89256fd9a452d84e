namespace GalneLor.Lohn.Version_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class MonthValuesType : EntityBase<MonthValuesType> {
        
        private string activityRateField;
        
        private decimal totalHoursOfWorkField;
        
        private string totalLessonsOfWorkField;
        
        private decimal grossEarningsField;
        
        private decimal socialContributionsField;
        
        private decimal allowancesField;
        
        private decimal paymentsByThirdField;
        
        private decimal familyIncomeSupplementField;
        
        private decimal bVGLPPRegularContributionField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=0)]
        public string ActivityRate {
            get {
                return this.activityRateField;
            }
            set {
                this.activityRateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal TotalHoursOfWork {
            get {
                return this.totalHoursOfWorkField;
            }
            set {
                this.totalHoursOfWorkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalHoursOfWorkSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=2)]
        public string TotalLessonsOfWork {
            get {
                return this.totalLessonsOfWorkField;
            }
            set {
                this.totalLessonsOfWorkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal GrossEarnings {
            get {
                return this.grossEarningsField;
            }
            set {
                this.grossEarningsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GrossEarningsSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal SocialContributions {
            get {
                return this.socialContributionsField;
            }
            set {
                this.socialContributionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SocialContributionsSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal Allowances {
            get {
                return this.allowancesField;
            }
            set {
                this.allowancesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllowancesSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public decimal PaymentsByThird {
            get {
                return this.paymentsByThirdField;
            }
            set {
                this.paymentsByThirdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PaymentsByThirdSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal FamilyIncomeSupplement {
            get {
                return this.familyIncomeSupplementField;
            }
            set {
                this.familyIncomeSupplementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FamilyIncomeSupplementSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-RegularContribution", Order=8)]
        public decimal BVGLPPRegularContribution {
            get {
                return this.bVGLPPRegularContributionField;
            }
            set {
                this.bVGLPPRegularContributionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BVGLPPRegularContributionSpecified {
            get;
            set;
        }
    }
}

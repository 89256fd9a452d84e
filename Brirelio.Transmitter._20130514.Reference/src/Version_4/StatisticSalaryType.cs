namespace GalneLor.Lohn.Version_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class StatisticSalaryType : EntityBase<StatisticSalaryType> {
        
        private MonthValuesType octoberField;
        
        private TimePeriodType periodField;
        
        private decimal totalHoursOfWorkField;
        
        private string totalLessonsOfWorkField;
        
        private decimal grossEarningsField;
        
        private decimal socialContributionsField;
        
        private decimal allowancesField;
        
        private decimal overtimeField;
        
        private decimal earnings13thField;
        
        private decimal sporadicBenefitsField;
        
        private decimal paymentsByThirdField;
        
        private decimal familyIncomeSupplementField;
        
        private decimal fringeBenefitsField;
        
        private decimal capitalPaymentField;
        
        private decimal otherBenefitsField;
        
        private decimal bVGLPPRegularContributionField;
        
        private decimal bVGLPPPurchaseContributionField;
        
        private EducationType educationField;
        
        private PositionType positionField;
        
        private EmploymentContractType contractField;
        
        private string jobTitleField;
        
        private string workplaceIDRefField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public MonthValuesType October {
            get {
                return this.octoberField;
            }
            set {
                this.octoberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public TimePeriodType Period {
            get {
                return this.periodField;
            }
            set {
                this.periodField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=3)]
        public string TotalLessonsOfWork {
            get {
                return this.totalLessonsOfWorkField;
            }
            set {
                this.totalLessonsOfWorkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal Overtime {
            get {
                return this.overtimeField;
            }
            set {
                this.overtimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OvertimeSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public decimal Earnings13th {
            get {
                return this.earnings13thField;
            }
            set {
                this.earnings13thField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Earnings13thSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public decimal SporadicBenefits {
            get {
                return this.sporadicBenefitsField;
            }
            set {
                this.sporadicBenefitsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SporadicBenefitsSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public decimal FringeBenefits {
            get {
                return this.fringeBenefitsField;
            }
            set {
                this.fringeBenefitsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FringeBenefitsSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public decimal CapitalPayment {
            get {
                return this.capitalPaymentField;
            }
            set {
                this.capitalPaymentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CapitalPaymentSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public decimal OtherBenefits {
            get {
                return this.otherBenefitsField;
            }
            set {
                this.otherBenefitsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherBenefitsSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-RegularContribution", Order=15)]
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
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-PurchaseContribution", Order=16)]
        public decimal BVGLPPPurchaseContribution {
            get {
                return this.bVGLPPPurchaseContributionField;
            }
            set {
                this.bVGLPPPurchaseContributionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BVGLPPPurchaseContributionSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public EducationType Education {
            get {
                return this.educationField;
            }
            set {
                this.educationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public PositionType Position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public EmploymentContractType Contract {
            get {
                return this.contractField;
            }
            set {
                this.contractField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string JobTitle {
            get {
                return this.jobTitleField;
            }
            set {
                this.jobTitleField = value;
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

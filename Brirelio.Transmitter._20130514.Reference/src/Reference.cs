namespace Brirelio.Transmitter._20130514.Reference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class PartnerPaymentType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private object itemField;
        
        private ItemChoiceType itemElementNameField;
        
        [System.Xml.Serialization.XmlElementAttribute("Annuity", typeof(EmptyType1), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("WorkOrCompensatory", typeof(WorkOrCompensatoryType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("WorkOrCompensatoryAndAnnuity", typeof(WorkOrCompensatoryType), Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
                this.RaisePropertyChanged("ItemElementName");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class MarriagePartnerType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private SocialInsuranceIdentificationType socialInsuranceIdentificationField;
        
        private string lastnameField;
        
        private string firstnameField;
        
        private System.DateTime dateOfBirthField;
        
        private AddressType separateAddressField;
        
        private PartnerPaymentType paymentField;
        
        [System.Xml.Serialization.XmlElementAttribute("Social-InsuranceIdentification", Order=0)]
        public SocialInsuranceIdentificationType SocialInsuranceIdentification {
            get {
                return this.socialInsuranceIdentificationField;
            }
            set {
                this.socialInsuranceIdentificationField = value;
                this.RaisePropertyChanged("SocialInsuranceIdentification");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Lastname {
            get {
                return this.lastnameField;
            }
            set {
                this.lastnameField = value;
                this.RaisePropertyChanged("Lastname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Firstname {
            get {
                return this.firstnameField;
            }
            set {
                this.firstnameField = value;
                this.RaisePropertyChanged("Firstname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=3)]
        public System.DateTime DateOfBirth {
            get {
                return this.dateOfBirthField;
            }
            set {
                this.dateOfBirthField = value;
                this.RaisePropertyChanged("DateOfBirth");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public AddressType SeparateAddress {
            get {
                return this.separateAddressField;
            }
            set {
                this.separateAddressField = value;
                this.RaisePropertyChanged("SeparateAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public PartnerPaymentType Payment {
            get {
                return this.paymentField;
            }
            set {
                this.paymentField = value;
                this.RaisePropertyChanged("Payment");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class AdditionalParticularsType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private DenominationType denominationField;
        
        private bool denominationFieldSpecified;
        
        private EmploymentType employmentField;
        
        private bool employmentFieldSpecified;
        
        private OtherActivitiesType otherActivitiesField;
        
        private bool otherActivitiesFieldSpecified;
        
        private EmptyType1 annuityField;
        
        private ConcubinageType concubinageField;
        
        private bool concubinageFieldSpecified;
        
        private MarriagePartnerType marriagePartnerField;
        
        private ChildType[] childrenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DenominationType Denomination {
            get {
                return this.denominationField;
            }
            set {
                this.denominationField = value;
                this.RaisePropertyChanged("Denomination");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DenominationSpecified {
            get {
                return this.denominationFieldSpecified;
            }
            set {
                this.denominationFieldSpecified = value;
                this.RaisePropertyChanged("DenominationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EmploymentType Employment {
            get {
                return this.employmentField;
            }
            set {
                this.employmentField = value;
                this.RaisePropertyChanged("Employment");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EmploymentSpecified {
            get {
                return this.employmentFieldSpecified;
            }
            set {
                this.employmentFieldSpecified = value;
                this.RaisePropertyChanged("EmploymentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public OtherActivitiesType OtherActivities {
            get {
                return this.otherActivitiesField;
            }
            set {
                this.otherActivitiesField = value;
                this.RaisePropertyChanged("OtherActivities");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherActivitiesSpecified {
            get {
                return this.otherActivitiesFieldSpecified;
            }
            set {
                this.otherActivitiesFieldSpecified = value;
                this.RaisePropertyChanged("OtherActivitiesSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public EmptyType1 Annuity {
            get {
                return this.annuityField;
            }
            set {
                this.annuityField = value;
                this.RaisePropertyChanged("Annuity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public ConcubinageType Concubinage {
            get {
                return this.concubinageField;
            }
            set {
                this.concubinageField = value;
                this.RaisePropertyChanged("Concubinage");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConcubinageSpecified {
            get {
                return this.concubinageFieldSpecified;
            }
            set {
                this.concubinageFieldSpecified = value;
                this.RaisePropertyChanged("ConcubinageSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public MarriagePartnerType MarriagePartner {
            get {
                return this.marriagePartnerField;
            }
            set {
                this.marriagePartnerField = value;
                this.RaisePropertyChanged("MarriagePartner");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Children", Order=6)]
        public ChildType[] Children {
            get {
                return this.childrenField;
            }
            set {
                this.childrenField = value;
                this.RaisePropertyChanged("Children");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TaxAtSourceSalaryType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private AdditionalParticularsType additionalParticularsField;
        
        private CantonAddressType taxAtSourceCantonField;
        
        private int taxAtSourceMunicipalityIDField;
        
        private string currentMonthField;
        
        private TaxAtSourceCurrentType currentField;
        
        private TaxAtSourceCorrectionType[] correctionField;
        
        private CorrectionConfirmedType[] correctionConfirmedField;
        
        private TaxAtSourceHistoryType[] historyField;
        
        private TaxAtSourceRecapitulationType[] recapitulationField;
        
        private string institutionIDRefField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AdditionalParticularsType AdditionalParticulars {
            get {
                return this.additionalParticularsField;
            }
            set {
                this.additionalParticularsField = value;
                this.RaisePropertyChanged("AdditionalParticulars");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CantonAddressType TaxAtSourceCanton {
            get {
                return this.taxAtSourceCantonField;
            }
            set {
                this.taxAtSourceCantonField = value;
                this.RaisePropertyChanged("TaxAtSourceCanton");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int TaxAtSourceMunicipalityID {
            get {
                return this.taxAtSourceMunicipalityIDField;
            }
            set {
                this.taxAtSourceMunicipalityIDField = value;
                this.RaisePropertyChanged("TaxAtSourceMunicipalityID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="gYearMonth", Order=3)]
        public string CurrentMonth {
            get {
                return this.currentMonthField;
            }
            set {
                this.currentMonthField = value;
                this.RaisePropertyChanged("CurrentMonth");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public TaxAtSourceCurrentType Current {
            get {
                return this.currentField;
            }
            set {
                this.currentField = value;
                this.RaisePropertyChanged("Current");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Correction", Order=5)]
        public TaxAtSourceCorrectionType[] Correction {
            get {
                return this.correctionField;
            }
            set {
                this.correctionField = value;
                this.RaisePropertyChanged("Correction");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CorrectionConfirmed", Order=6)]
        public CorrectionConfirmedType[] CorrectionConfirmed {
            get {
                return this.correctionConfirmedField;
            }
            set {
                this.correctionConfirmedField = value;
                this.RaisePropertyChanged("CorrectionConfirmed");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("History", Order=7)]
        public TaxAtSourceHistoryType[] History {
            get {
                return this.historyField;
            }
            set {
                this.historyField = value;
                this.RaisePropertyChanged("History");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Recapitulation", Order=8)]
        public TaxAtSourceRecapitulationType[] Recapitulation {
            get {
                return this.recapitulationField;
            }
            set {
                this.recapitulationField = value;
                this.RaisePropertyChanged("Recapitulation");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef {
            get {
                return this.institutionIDRefField;
            }
            set {
                this.institutionIDRefField = value;
                this.RaisePropertyChanged("institutionIDRef");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class MonthValuesType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string activityRateField;
        
        private decimal totalHoursOfWorkField;
        
        private bool totalHoursOfWorkFieldSpecified;
        
        private string totalLessonsOfWorkField;
        
        private decimal grossEarningsField;
        
        private bool grossEarningsFieldSpecified;
        
        private decimal socialContributionsField;
        
        private bool socialContributionsFieldSpecified;
        
        private decimal allowancesField;
        
        private bool allowancesFieldSpecified;
        
        private decimal paymentsByThirdField;
        
        private bool paymentsByThirdFieldSpecified;
        
        private decimal familyIncomeSupplementField;
        
        private bool familyIncomeSupplementFieldSpecified;
        
        private decimal bVGLPPRegularContributionField;
        
        private bool bVGLPPRegularContributionFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=0)]
        public string ActivityRate {
            get {
                return this.activityRateField;
            }
            set {
                this.activityRateField = value;
                this.RaisePropertyChanged("ActivityRate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal TotalHoursOfWork {
            get {
                return this.totalHoursOfWorkField;
            }
            set {
                this.totalHoursOfWorkField = value;
                this.RaisePropertyChanged("TotalHoursOfWork");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalHoursOfWorkSpecified {
            get {
                return this.totalHoursOfWorkFieldSpecified;
            }
            set {
                this.totalHoursOfWorkFieldSpecified = value;
                this.RaisePropertyChanged("TotalHoursOfWorkSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=2)]
        public string TotalLessonsOfWork {
            get {
                return this.totalLessonsOfWorkField;
            }
            set {
                this.totalLessonsOfWorkField = value;
                this.RaisePropertyChanged("TotalLessonsOfWork");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal GrossEarnings {
            get {
                return this.grossEarningsField;
            }
            set {
                this.grossEarningsField = value;
                this.RaisePropertyChanged("GrossEarnings");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GrossEarningsSpecified {
            get {
                return this.grossEarningsFieldSpecified;
            }
            set {
                this.grossEarningsFieldSpecified = value;
                this.RaisePropertyChanged("GrossEarningsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal SocialContributions {
            get {
                return this.socialContributionsField;
            }
            set {
                this.socialContributionsField = value;
                this.RaisePropertyChanged("SocialContributions");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SocialContributionsSpecified {
            get {
                return this.socialContributionsFieldSpecified;
            }
            set {
                this.socialContributionsFieldSpecified = value;
                this.RaisePropertyChanged("SocialContributionsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal Allowances {
            get {
                return this.allowancesField;
            }
            set {
                this.allowancesField = value;
                this.RaisePropertyChanged("Allowances");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllowancesSpecified {
            get {
                return this.allowancesFieldSpecified;
            }
            set {
                this.allowancesFieldSpecified = value;
                this.RaisePropertyChanged("AllowancesSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public decimal PaymentsByThird {
            get {
                return this.paymentsByThirdField;
            }
            set {
                this.paymentsByThirdField = value;
                this.RaisePropertyChanged("PaymentsByThird");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PaymentsByThirdSpecified {
            get {
                return this.paymentsByThirdFieldSpecified;
            }
            set {
                this.paymentsByThirdFieldSpecified = value;
                this.RaisePropertyChanged("PaymentsByThirdSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal FamilyIncomeSupplement {
            get {
                return this.familyIncomeSupplementField;
            }
            set {
                this.familyIncomeSupplementField = value;
                this.RaisePropertyChanged("FamilyIncomeSupplement");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FamilyIncomeSupplementSpecified {
            get {
                return this.familyIncomeSupplementFieldSpecified;
            }
            set {
                this.familyIncomeSupplementFieldSpecified = value;
                this.RaisePropertyChanged("FamilyIncomeSupplementSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-RegularContribution", Order=8)]
        public decimal BVGLPPRegularContribution {
            get {
                return this.bVGLPPRegularContributionField;
            }
            set {
                this.bVGLPPRegularContributionField = value;
                this.RaisePropertyChanged("BVGLPPRegularContribution");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BVGLPPRegularContributionSpecified {
            get {
                return this.bVGLPPRegularContributionFieldSpecified;
            }
            set {
                this.bVGLPPRegularContributionFieldSpecified = value;
                this.RaisePropertyChanged("BVGLPPRegularContributionSpecified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class StatisticSalaryType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private MonthValuesType octoberField;
        
        private TimePeriodType periodField;
        
        private decimal totalHoursOfWorkField;
        
        private bool totalHoursOfWorkFieldSpecified;
        
        private string totalLessonsOfWorkField;
        
        private decimal grossEarningsField;
        
        private bool grossEarningsFieldSpecified;
        
        private decimal socialContributionsField;
        
        private bool socialContributionsFieldSpecified;
        
        private decimal allowancesField;
        
        private bool allowancesFieldSpecified;
        
        private decimal overtimeField;
        
        private bool overtimeFieldSpecified;
        
        private decimal earnings13thField;
        
        private bool earnings13thFieldSpecified;
        
        private decimal sporadicBenefitsField;
        
        private bool sporadicBenefitsFieldSpecified;
        
        private decimal paymentsByThirdField;
        
        private bool paymentsByThirdFieldSpecified;
        
        private decimal familyIncomeSupplementField;
        
        private bool familyIncomeSupplementFieldSpecified;
        
        private decimal fringeBenefitsField;
        
        private bool fringeBenefitsFieldSpecified;
        
        private decimal capitalPaymentField;
        
        private bool capitalPaymentFieldSpecified;
        
        private decimal otherBenefitsField;
        
        private bool otherBenefitsFieldSpecified;
        
        private decimal bVGLPPRegularContributionField;
        
        private bool bVGLPPRegularContributionFieldSpecified;
        
        private decimal bVGLPPPurchaseContributionField;
        
        private bool bVGLPPPurchaseContributionFieldSpecified;
        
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
                this.RaisePropertyChanged("October");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public TimePeriodType Period {
            get {
                return this.periodField;
            }
            set {
                this.periodField = value;
                this.RaisePropertyChanged("Period");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public decimal TotalHoursOfWork {
            get {
                return this.totalHoursOfWorkField;
            }
            set {
                this.totalHoursOfWorkField = value;
                this.RaisePropertyChanged("TotalHoursOfWork");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalHoursOfWorkSpecified {
            get {
                return this.totalHoursOfWorkFieldSpecified;
            }
            set {
                this.totalHoursOfWorkFieldSpecified = value;
                this.RaisePropertyChanged("TotalHoursOfWorkSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=3)]
        public string TotalLessonsOfWork {
            get {
                return this.totalLessonsOfWorkField;
            }
            set {
                this.totalLessonsOfWorkField = value;
                this.RaisePropertyChanged("TotalLessonsOfWork");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal GrossEarnings {
            get {
                return this.grossEarningsField;
            }
            set {
                this.grossEarningsField = value;
                this.RaisePropertyChanged("GrossEarnings");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GrossEarningsSpecified {
            get {
                return this.grossEarningsFieldSpecified;
            }
            set {
                this.grossEarningsFieldSpecified = value;
                this.RaisePropertyChanged("GrossEarningsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal SocialContributions {
            get {
                return this.socialContributionsField;
            }
            set {
                this.socialContributionsField = value;
                this.RaisePropertyChanged("SocialContributions");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SocialContributionsSpecified {
            get {
                return this.socialContributionsFieldSpecified;
            }
            set {
                this.socialContributionsFieldSpecified = value;
                this.RaisePropertyChanged("SocialContributionsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public decimal Allowances {
            get {
                return this.allowancesField;
            }
            set {
                this.allowancesField = value;
                this.RaisePropertyChanged("Allowances");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllowancesSpecified {
            get {
                return this.allowancesFieldSpecified;
            }
            set {
                this.allowancesFieldSpecified = value;
                this.RaisePropertyChanged("AllowancesSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal Overtime {
            get {
                return this.overtimeField;
            }
            set {
                this.overtimeField = value;
                this.RaisePropertyChanged("Overtime");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OvertimeSpecified {
            get {
                return this.overtimeFieldSpecified;
            }
            set {
                this.overtimeFieldSpecified = value;
                this.RaisePropertyChanged("OvertimeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public decimal Earnings13th {
            get {
                return this.earnings13thField;
            }
            set {
                this.earnings13thField = value;
                this.RaisePropertyChanged("Earnings13th");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Earnings13thSpecified {
            get {
                return this.earnings13thFieldSpecified;
            }
            set {
                this.earnings13thFieldSpecified = value;
                this.RaisePropertyChanged("Earnings13thSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public decimal SporadicBenefits {
            get {
                return this.sporadicBenefitsField;
            }
            set {
                this.sporadicBenefitsField = value;
                this.RaisePropertyChanged("SporadicBenefits");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SporadicBenefitsSpecified {
            get {
                return this.sporadicBenefitsFieldSpecified;
            }
            set {
                this.sporadicBenefitsFieldSpecified = value;
                this.RaisePropertyChanged("SporadicBenefitsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public decimal PaymentsByThird {
            get {
                return this.paymentsByThirdField;
            }
            set {
                this.paymentsByThirdField = value;
                this.RaisePropertyChanged("PaymentsByThird");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PaymentsByThirdSpecified {
            get {
                return this.paymentsByThirdFieldSpecified;
            }
            set {
                this.paymentsByThirdFieldSpecified = value;
                this.RaisePropertyChanged("PaymentsByThirdSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public decimal FamilyIncomeSupplement {
            get {
                return this.familyIncomeSupplementField;
            }
            set {
                this.familyIncomeSupplementField = value;
                this.RaisePropertyChanged("FamilyIncomeSupplement");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FamilyIncomeSupplementSpecified {
            get {
                return this.familyIncomeSupplementFieldSpecified;
            }
            set {
                this.familyIncomeSupplementFieldSpecified = value;
                this.RaisePropertyChanged("FamilyIncomeSupplementSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public decimal FringeBenefits {
            get {
                return this.fringeBenefitsField;
            }
            set {
                this.fringeBenefitsField = value;
                this.RaisePropertyChanged("FringeBenefits");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FringeBenefitsSpecified {
            get {
                return this.fringeBenefitsFieldSpecified;
            }
            set {
                this.fringeBenefitsFieldSpecified = value;
                this.RaisePropertyChanged("FringeBenefitsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public decimal CapitalPayment {
            get {
                return this.capitalPaymentField;
            }
            set {
                this.capitalPaymentField = value;
                this.RaisePropertyChanged("CapitalPayment");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CapitalPaymentSpecified {
            get {
                return this.capitalPaymentFieldSpecified;
            }
            set {
                this.capitalPaymentFieldSpecified = value;
                this.RaisePropertyChanged("CapitalPaymentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public decimal OtherBenefits {
            get {
                return this.otherBenefitsField;
            }
            set {
                this.otherBenefitsField = value;
                this.RaisePropertyChanged("OtherBenefits");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherBenefitsSpecified {
            get {
                return this.otherBenefitsFieldSpecified;
            }
            set {
                this.otherBenefitsFieldSpecified = value;
                this.RaisePropertyChanged("OtherBenefitsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-RegularContribution", Order=15)]
        public decimal BVGLPPRegularContribution {
            get {
                return this.bVGLPPRegularContributionField;
            }
            set {
                this.bVGLPPRegularContributionField = value;
                this.RaisePropertyChanged("BVGLPPRegularContribution");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BVGLPPRegularContributionSpecified {
            get {
                return this.bVGLPPRegularContributionFieldSpecified;
            }
            set {
                this.bVGLPPRegularContributionFieldSpecified = value;
                this.RaisePropertyChanged("BVGLPPRegularContributionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-PurchaseContribution", Order=16)]
        public decimal BVGLPPPurchaseContribution {
            get {
                return this.bVGLPPPurchaseContributionField;
            }
            set {
                this.bVGLPPPurchaseContributionField = value;
                this.RaisePropertyChanged("BVGLPPPurchaseContribution");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BVGLPPPurchaseContributionSpecified {
            get {
                return this.bVGLPPPurchaseContributionFieldSpecified;
            }
            set {
                this.bVGLPPPurchaseContributionFieldSpecified = value;
                this.RaisePropertyChanged("BVGLPPPurchaseContributionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public EducationType Education {
            get {
                return this.educationField;
            }
            set {
                this.educationField = value;
                this.RaisePropertyChanged("Education");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public PositionType Position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
                this.RaisePropertyChanged("Position");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public EmploymentContractType Contract {
            get {
                return this.contractField;
            }
            set {
                this.contractField = value;
                this.RaisePropertyChanged("Contract");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string JobTitle {
            get {
                return this.jobTitleField;
            }
            set {
                this.jobTitleField = value;
                this.RaisePropertyChanged("JobTitle");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string workplaceIDRef {
            get {
                return this.workplaceIDRefField;
            }
            set {
                this.workplaceIDRefField = value;
                this.RaisePropertyChanged("workplaceIDRef");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

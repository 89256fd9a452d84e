namespace GalneLor.Lohn.Version_4 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName = "BVG-LPP-PeriodTotalsType", Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class BVGLPPPeriodTotalsType : BVGLPPPeriodTotalsConsumerType {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName = "BVG-LPP-PeriodTotalsConsumerType", Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    [System.Xml.Serialization.XmlInclude(typeof(BVGLPPPeriodTotalsType))]
    public class BVGLPPPeriodTotalsConsumerType: EntityBase<BVGLPPPeriodTotalsConsumerType>  {
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable = false)]
        [System.Xml.Serialization.XmlArray("BVG-LPP-PeriodCategoryTotals", Order = 0)]
        public BVGLPPPeriodCategoryTotal[] BVGLPPPeriodCategoryTotals { get; set; }
        [System.Xml.Serialization.XmlElement("BVG-LPP-PeriodMasterTotal", Order = 1)]
        public decimal BVGLPPPeriodMasterTotal { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName = "BVG-LPP-PeriodCategoryTotal", Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class BVGLPPPeriodCategoryTotal:EntityBase<BVGLPPPeriodCategoryTotal> {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public TimePeriodType AccountingTime { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-Code", Order = 1)]
        public string BVGLPPCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-PeriodBasisTotal", typeof(decimal), Order = 2)]
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-PeriodContributorySalaryTotal", typeof(decimal), Order = 2)]
        [System.Xml.Serialization.XmlElementAttribute("EmployeePeriodContributionTotal", typeof(decimal), Order = 2)]
        [System.Xml.Serialization.XmlElementAttribute("EmployerPeriodContributionTotal", typeof(decimal), Order = 2)]
        [System.Xml.Serialization.XmlElementAttribute("ThirdPartyPeriodContributionTotal", typeof(decimal), Order = 2)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public decimal[] Items { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName", Order = 3)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType1[] ItemsElementName { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName = "FAK-CAF-TotalsType", Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class FAKCAFTotalsType:FAKCAFTotalsConsumerType {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName = "FAK-CAF-TotalsConsumerType", Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    [System.Xml.Serialization.XmlInclude(typeof(FAKCAFTotalsType))]
    public class FAKCAFTotalsConsumerType: EntityBase<FAKCAFTotalsConsumerType>  {
        [System.Xml.Serialization.XmlElementAttribute("Total-FAK-CAF-PerCanton", Order = 0)]
        public TotalFAKCAFPerCantonType[] TotalFAKCAFPerCanton { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName = "Total-FAK-CAF-PerCantonType", Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TotalFAKCAFPerCantonType:EntityBase<TotalFAKCAFPerCantonType> {
        [System.Xml.Serialization.XmlElementAttribute("Total-FAK-CAF-ContributorySalary", Order = 0)]
        public decimal TotalFAKCAFContributorySalary { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Total-FAK-CAF-FamilyIncomeSupplement", Order = 1)]
        public decimal TotalFAKCAFFamilyIncomeSupplement { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalFAKCAFFamilyIncomeSupplementSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public CantonAndEXType Canton { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TaxAtSourceTotalsType:TaxAtSourceTotalsConsumerType {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    [System.Xml.Serialization.XmlInclude(typeof(TaxAtSourceTotalsType))]
    public class TaxAtSourceTotalsConsumerType: EntityBase<TaxAtSourceTotalsConsumerType> {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public TaxAtSourceTotalsMonthType TotalMonth { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("CorrectionMonth", Order = 1)]
        public TaxAtSourceTotalsCorrectionMonthType[] CorrectionMonth { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public TaxAtSourceTotalsPeriodType TotalYear { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TaxAtSourceTotalsMonthType:TaxAtSourceTotalsBaseType {
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    [System.Xml.Serialization.XmlInclude(typeof(TaxAtSourceTotalsPeriodType))]
    [System.Xml.Serialization.XmlInclude(typeof(TaxAtSourceTotalsCorrectionMonthType))]
    [System.Xml.Serialization.XmlInclude(typeof(TaxAtSourceTotalsMonthType))]
    public class TaxAtSourceTotalsBaseType:EntityBase<TaxAtSourceTotalsBaseType> {
        [System.Xml.Serialization.XmlElementAttribute(DataType = "gYearMonth", Order = 0)]
        public string CurrentMonth { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(DataType = "gYearMonth", Order = 1)]
        public string Month { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public TimePeriodType Period { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public decimal TotalTaxableEarning { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public decimal TotalTaxAtSource { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public decimal TotalCommission { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TaxAtSourceTotalsPeriodType:TaxAtSourceTotalsBaseType {
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TaxAtSourceTotalsCorrectionMonthType:TaxAtSourceTotalsBaseType {
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class SalaryCountersType:EntityBase<SalaryCountersType> {
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-AHV-AVS-Salary-Tags", Order = 0)]
        public uint NumberOfAHVAVSSalaryTags { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfAHVAVSSalaryTagsSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-UVG-LAA-Salary-Tags", Order = 1)]
        public uint NumberOfUVGLAASalaryTags { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfUVGLAASalaryTagsSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-UVGZ-LAAC-Salary-Tags", Order = 2)]
        public uint NumberOfUVGZLAACSalaryTags { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfUVGZLAACSalaryTagsSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-KTG-AMC-Salary-Tags", Order = 3)]
        public uint NumberOfKTGAMCSalaryTags { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfKTGAMCSalaryTagsSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-BVG-LPP-Salary-Tags", Order = 4)]
        public uint NumberOfBVGLPPSalaryTags { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfBVGLPPSalaryTagsSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-FAK-CAF-Salary-Tags", Order = 5)]
        public uint NumberOfFAKCAFSalaryTags { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfFAKCAFSalaryTagsSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-TaxAnnuity-Tags", Order = 6)]
        public uint NumberOfTaxAnnuityTags { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfTaxAnnuityTagsSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-TaxSalary-Tags", Order = 7)]
        public uint NumberOfTaxSalaryTags { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfTaxSalaryTagsSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-StatisticSalary-Tags", Order = 8)]
        public uint NumberOfStatisticSalaryTags { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfStatisticSalaryTagsSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-TaxAtSourceSalary-Tags", Order = 9)]
        public uint NumberOfTaxAtSourceSalaryTags { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfTaxAtSourceSalaryTagsSpecified { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class StatisticType:EntityBase<StatisticType> {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public PayAgreementType PayAgreement { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class GeneralSalaryDeclarationDescriptionType:EntityBase<GeneralSalaryDeclarationDescriptionType> {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public System.DateTime CreationDate { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(DataType = "gYear", Order = 1)]
        public string AccountingPeriod { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public ContactPersonType ContactPerson { get; set; }
        [System.Xml.Serialization.XmlArrayAttribute(Order = 3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", IsNullable = false)]
        public NotificationType[] Comment { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class ContactPersonType:EntityBase<ContactPersonType> {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string Name { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string EmailAddress { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string PhoneNumber { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string MobilePhoneNumber { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlRootAttribute("DeclareSalaryResponse", Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsNullable = false)]
    public class DeclareSalaryResponseType:EntityBase<DeclareSalaryResponseType> {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public ResponseContextType ResponseContext { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string JobKey { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public class ResponseContextType:EntityBase<ResponseContextType> {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public UserAgentType UserAgent { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string InstitutionName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public System.DateTime TransmissionDate { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string DeclarationID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string ResponseID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public string RequestID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public EmptyType TestCase { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlRootAttribute("GetStatusFromDeclareSalary", Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsNullable = false)]
    public class GetStatusFromDeclareSalaryType:EntityBase<GetStatusFromDeclareSalaryType> {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public RequestContextType RequestContext { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string JobKey { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlRootAttribute("GetStatusFromDeclareSalaryResponse", Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsNullable = false)]
    public class SalaryDeclarationStatusResponseType:EntityBase<SalaryDeclarationStatusResponseType> {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public ResponseContextType ResponseContext { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public PlausibilityStateType PlausibilityState { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public bool JobFinished { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public class PlausibilityStateType:EntityBase<PlausibilityStateType> {
        [System.Xml.Serialization.XmlElementAttribute("Plausible", typeof(PlausibleNotificationsType), Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute("ValidityPlausibilityChecking", typeof(EmptyType), Order = 0)]
        public object Item { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public class PlausibleNotificationsType:EntityBase<PlausibleNotificationsType> {
        [System.Xml.Serialization.XmlArrayAttribute(Order = 0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", IsNullable = false)]
        public NotificationType1[] Warning { get; set; }
        [System.Xml.Serialization.XmlArrayAttribute(Order = 1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", IsNullable = false)]
        public NotificationType1[] Info { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public JobStateType JobState { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(TypeName = "NotificationType", Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public class NotificationType1:EntityBase<NotificationType1>
        {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public QualityLevelType1 QualityLevel { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger", Order = 1)]
        public string DescriptionCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string Description { get; set; }
        }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public class JobStateType:EntityBase<JobStateType> {
        [System.Xml.Serialization.XmlElementAttribute("AHV-AVS", Order = 0)]
        public WorkingStateMultiType[] AHVAVS { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("UVG-LAA", Order = 1)]
        public WorkingStateMultiType[] UVGLAA { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("UVGZ-LAAC", Order = 2)]
        public WorkingStateMultiType[] UVGZLAAC { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("KTG-AMC", Order = 3)]
        public WorkingStateMultiType[] KTGAMC { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP", Order = 4)]
        public WorkingStateMultiType[] BVGLPP { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF", Order = 5)]
        public WorkingStateMultiType[] FAKCAF { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Tax", Order = 6)]
        public TaxWorkingStateType[] Tax { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public WorkingStateType Statistic { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("TaxAtSource", Order = 8)]
        public WorkingStateMultiType[] TaxAtSource { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlInclude(typeof(ReducedWorkingStateMultiType))]
    public class WorkingStateMultiType:WorkingStateType {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlInclude(typeof(ReducedWorkingStateType))]
    [System.Xml.Serialization.XmlInclude(typeof(WorkingStateMultiType))]
    [System.Xml.Serialization.XmlInclude(typeof(ReducedWorkingStateMultiType))]
    public class WorkingStateType:EntityBase<WorkingStateType> {
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute("Ignored", typeof(EmptyType), Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(EmptyType), Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(SuccessResponseType), Order = 0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType2 ItemElementName { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public class ErrorResponseType:EntityBase<ErrorResponseType>
        {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string EndUserInformation { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string DetailInformation { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public SalaryDeclarationFaultType FaultInformation { get; set; }
        }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlRootAttribute("SalaryDeclarationFault", Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes", IsNullable = false)]
    public class SalaryDeclarationFaultType:EntityBase<SalaryDeclarationFaultType> {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public FaultContextType FaultContext { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public FaultStateType FaultState { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    public class FaultContextType:EntityBase<FaultContextType> {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public UserAgentType UserAgent { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string InstitutionName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public System.DateTime TransmissionDate { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string ResponseID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string RequestID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public EmptyType TestCase { get; set; }
    }
}

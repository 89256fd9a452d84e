using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace GalneLor.Lohn.Version_5_1
{
    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class AdditionalParticularsType : EntityBase<AdditionalParticularsType>
    {

        [XmlElement(Order = 0)]
        public DenominationType Denomination { get; set; }

        [XmlIgnore]
        public bool DenominationSpecified { get; set; }

        [XmlElement(Order = 1)]
        public OtherActivitiesType OtherActivities { get; set; }

        [XmlElement(Order = 2)]
        public SingleParentFamilyType SingleParentFamily { get; set; }

        [XmlElement(Order = 3)]
        public MarriagePartnerType MarriagePartner { get; set; }

        [XmlElement("Children", Order = 4)]
        public List<ChildType> Children { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class OtherActivitiesType : EntityBase<OtherActivitiesType>
    {

        [XmlElement(Order = 0)]
        public decimal TotalActivityRate { get; set; }

        [XmlIgnore]
        public bool TotalActivityRateSpecified { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class SingleParentFamilyType : EntityBase<SingleParentFamilyType>
    {

        [XmlElement("Concubinage", typeof(ConcubinageType), Order = 0)]
        [XmlElement("NoConcubinage", typeof(EmptyType), Order = 0)]
        public object Item { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class ConcubinageType : EntityBase<ConcubinageType>
    {

        [XmlElement("AdultChildAndHigherIncome", typeof(EmptyType), Order = 0)]
        [XmlElement("ShareCustodyAndHigherIncome", typeof(EmptyType), Order = 0)]
        [XmlElement("SoleCustody", typeof(EmptyType), Order = 0)]
        [XmlChoiceIdentifier(nameof(ItemElementName))]
        public EmptyType Item { get; set; }

        [XmlElement(Order = 1)]
        [XmlIgnore]
        public ItemChoiceType7 ItemElementName { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class MarriagePartnerType : EntityBase<MarriagePartnerType>
    {

        [XmlElement("Social-InsuranceIdentification", Order = 0)]
        public SocialInsuranceIdentificationType SocialInsuranceIdentification { get; set; }

        [XmlElement(Order = 1)]
        public string Lastname { get; set; }

        [XmlElement(Order = 2)]
        public string Firstname { get; set; }

        [XmlElement(DataType = "date", Order = 3)]
        public DateTime DateOfBirth { get; set; }

        [XmlElement(Order = 4)]
        public AddressType Address { get; set; }

        [XmlElement(Order = 5)]
        public TaxAtSourceResidencePartnerType Residence { get; set; }

        [XmlElement(Order = 6)]
        public WorkOrCompensatoryType WorkOrCompensatory { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TaxAtSourceResidencePartnerType : EntityBase<TaxAtSourceResidencePartnerType>
    {

        [XmlElement("AbroadCountry", typeof(string), Order = 0)]
        [XmlElement("CantonCH", typeof(CantonAddressType), Order = 0)]
        public object Item { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class WorkOrCompensatoryType : EntityBase<WorkOrCompensatoryType>
    {

        [XmlElement(Order = 0)]
        public CantonAndEXType Workplace { get; set; }

        [XmlElement(DataType = "date", Order = 1)]
        public DateTime Start { get; set; }

        [XmlElement(DataType = "date", Order = 2)]
        public DateTime End { get; set; }

        [XmlIgnore]
        public bool EndSpecified { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class ChildType : EntityBase<ChildType>
    {

        [XmlElement(Order = 0)]
        public string Lastname { get; set; }

        [XmlElement(Order = 1)]
        public string Firstname { get; set; }

        [XmlElement(DataType = "date", Order = 2)]
        public DateTime DateOfBirth { get; set; }

        [XmlElement(DataType = "date", Order = 3)]
        public DateTime Start { get; set; }

        [XmlElement(DataType = "date", Order = 4)]
        public DateTime End { get; set; }

        [XmlIgnore]
        public bool EndSpecified { get; set; }
    }

   
    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TaxAtSourceCurrentType : TaxAtSourceBaseType
    {

        [XmlElement(Order = 0)]
        public TaxAtSourceResidenceType Residence { get; set; }

        [XmlElement(Order = 1)]
        public int WorkMunicipalityID { get; set; }

        [XmlElement(Order = 2)]
        public DeclarationCategoryType DeclarationCategory { get; set; }

        [XmlAttribute]
        public string workplaceIDRef { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TaxAtSourceResidenceType : EntityBase<TaxAtSourceResidenceType>
    {

        [XmlElement("AbroadCountry", typeof(string), Order = 0)]
        [XmlElement("CantonCH", typeof(CantonAddressType), Order = 0)]
        [XmlElement("KindOfResidence", typeof(KindOfResidenceType), Order = 0)]
        public List<object> Items { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class KindOfResidenceType : EntityBase<KindOfResidenceType>
    {

        [XmlElement("Daily", typeof(EmptyType), Order = 0)]
        [XmlElement("Weekly", typeof(AddressType), Order = 0)]
        public object Item { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class DeclarationCategoryType : EntityBase<DeclarationCategoryType>
    {

        [XmlElement(Order = 0)]
        public DeclarationCategoryDetailEntryType Entry { get; set; }

        [XmlElement("Mutation", Order = 1)]
        public List<DeclarationCategoryDetailMutationType> Mutation { get; set; }

        [XmlElement(Order = 2)]
        public DeclarationCategoryDetailWithdrawalType Withdrawal { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [XmlInclude(typeof(TaxAtSourceCorrectionNewType))]
    [XmlInclude(typeof(TaxAtSourceCurrentType))]
    public class TaxAtSourceBaseType : EntityBase<TaxAtSourceBaseType>
    {

        [XmlElement(Order = 0)]
        public TaxAtSourceCategoryType TaxAtSourceCategory { get; set; }

        [XmlElement(Order = 1)]
        public decimal TaxableEarning { get; set; }

        [XmlElement(Order = 2)]
        public decimal AscertainedTaxableEarning { get; set; }

        [XmlElement(Order = 3)]
        public decimal TaxAtSource { get; set; }

        [XmlElement(Order = 4)]
        public decimal SporadicBenefits { get; set; }

        [XmlIgnore]
        public bool SporadicBenefitsSpecified { get; set; }

        [XmlElement(Order = 5)]
        public EmptyType GrantTaxAtSourceCode { get; set; }
    }


    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
    public class TaxAtSourceCategoryType : EntityBase<TaxAtSourceCategoryType>
    {

        [XmlElement("CategoryOpen", typeof(string), Order = 0)]
        [XmlElement("CategoryPredefined", typeof(CategoryPredefinedType), Order = 0)]
        [XmlElement("TaxAtSourceCode", typeof(string), DataType = "NMTOKEN", Order = 0)]
        [XmlChoiceIdentifier(nameof(ItemElementName))]
        public object Item { get; set; }

        [XmlElement(Order = 1)]
        [XmlIgnore]
        public ItemChoiceType8 ItemElementName { get; set; }
    }


    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TaxAtSourceCorrectionNewType : TaxAtSourceBaseType
    {

        [XmlElement(Order = 0)]
        public DeclarationCategoryType DeclarationCategory { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TaxAtSourceCorrectionType : EntityBase<TaxAtSourceCorrectionType>
    {

        [XmlElement(DataType = "gYearMonth", Order = 0)]
        public string Month { get; set; }

        [XmlElement(Order = 1)]
        public TaxAtSourceBaseType Old { get; set; }

        [XmlElement(Order = 2)]
        public TaxAtSourceCorrectionNewType New { get; set; }
    }


    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class CorrectionConfirmedType : EntityBase<CorrectionConfirmedType>
    {

        [XmlElement(DataType = "gYearMonth", Order = 0)]
        public string Month { get; set; }

        [XmlElement(Order = 1)]
        public decimal TaxableEarning { get; set; }

        [XmlIgnore]
        public bool TaxableEarningSpecified { get; set; }

        [XmlElement(Order = 2)]
        public decimal TaxAtSource { get; set; }

        [XmlIgnore]
        public bool TaxAtSourceSpecified { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TaxCrossborderSalaryType : EntityBase<TaxCrossborderSalaryType>
    {

        [XmlElement(Order = 0)]
        public TimePeriodType Period { get; set; }

        [XmlElement(Order = 1)]
        public CantonAddressType TaxAtSourceCanton { get; set; }

        [XmlElement(Order = 2)]
        public string ResidenceAbroadCountry { get; set; }

        [XmlElement(Order = 3)]
        public string PlaceOfBirth { get; set; }

        [XmlElement(Order = 4)]
        public string TaxID { get; set; }

        [XmlElement(DataType = "date", Order = 5)]
        public DateTime CrossborderValidAsOf { get; set; }

        [XmlIgnore]
        public bool CrossborderValidAsOfSpecified { get; set; }

        [XmlElement(Order = 6)]
        public decimal TaxableEarning { get; set; }

        [XmlElement(Order = 7)]
        public decimal DeductionAtSource { get; set; }

        [XmlIgnore]
        public bool DeductionAtSourceSpecified { get; set; }

        [XmlElement("AHV-ALV-NBUV-AVS-AC-AANP-Contribution", Order = 8)]
        public decimal AHVALVNBUVAVSACAANPContribution { get; set; }

        [XmlIgnore]
        public bool AHVALVNBUVAVSACAANPContributionSpecified { get; set; }

        [XmlElement("BVG-LPP-ContributionRegular", Order = 9)]
        public decimal BVGLPPContributionRegular { get; set; }

        [XmlIgnore]
        public bool BVGLPPContributionRegularSpecified { get; set; }

        [XmlAttribute]
        public string institutionIDRef { get; set; }
    }


    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class StatisticSalaryType : EntityBase<StatisticSalaryType>
    {

        [XmlElement(DataType = "gYearMonth", Order = 0)]
        public string CurrentMonth { get; set; }

        [XmlElement(Order = 1)]
        public StatisticAdditionalParticularsType AdditionalParticulars { get; set; }

        [XmlElement(Order = 2)]
        public KindOfWagePaymentType KindOfWagePayment { get; set; }

        [XmlElement(Order = 3)]
        public MonthlyValuesType MonthlyValues { get; set; }

        [XmlElement("AnnualValues", Order = 4)]
        public List<AnnualValuesType> AnnualValues { get; set; }

        [XmlAttribute]
        public string workplaceIDRef { get; set; }

        [XmlAttribute]
        public string institutionIDRef { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class StatisticAdditionalParticularsType : EntityBase<StatisticAdditionalParticularsType>
    {

        [XmlElement(Order = 0)]
        public EducationType Education { get; set; }

        [XmlElement(Order = 1)]
        public PositionType Position { get; set; }

        [XmlElement(Order = 2)]
        public string JobTitle { get; set; }

        [XmlElement(DataType = "integer", Order = 3)]
        public string LeaveEntitlement { get; set; }

        [XmlElement(Order = 4)]
        public EmptyType TemporaryAgencyWorker { get; set; }

        [XmlElement(Order = 5)]
        public EmptyType PermanentStaffPublicAdmin { get; set; }

        [XmlElement(Order = 6)]
        public string FlexProfiling { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class KindOfWagePaymentType : EntityBase<KindOfWagePaymentType>
    {

        [XmlElement("Hourly", typeof(StatisticHourlyType), Order = 0)]
        [XmlElement("Monthly", typeof(StatisticMonthlyType), Order = 0)]
        [XmlElement("NoTimeConstraint", typeof(NoTimeConstraintType), Order = 0)]
        public object Item { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class StatisticHourlyType : EntityBase<StatisticHourlyType>
    {

        [XmlElement(Order = 0)]
        public EmploymentHourlyContractType Contract { get; set; }

        [XmlElement(Order = 1)]
        public ContractualHourlyWageType ContractualHourlyWage { get; set; }

        [XmlElement(Order = 2)]
        public TotallyWorkedType TotallyWorked { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class ContractualHourlyWageType : EntityBase<ContractualHourlyWageType>
    {

        [XmlElement("Salary", Order = 0)]
        public List<SalaryType> Salary { get; set; }

        [XmlElement(Order = 1)]
        public decimal Vacation { get; set; }

        [XmlElement(Order = 2)]
        public decimal PublicHolidayCompensation { get; set; }

        [XmlElement("Contractual13th", Order = 3)]
        public List<decimal> Contractual13th { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class SalaryType : EntityBase<SalaryType>
    {

        [XmlElement(Order = 0)]
        public decimal PaidByHour { get; set; }

        [XmlElement(Order = 1)]
        public decimal PaidByLesson { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TotallyWorkedType : EntityBase<TotallyWorkedType>
    {

        [XmlElement("TotalHoursAndLessonsOfWork", typeof(TotalHoursAndLessonsOfWorkRefType), Order = 0)]
        [XmlElement("TotalHoursOfWork", typeof(HoursRefType), Order = 0)]
        [XmlElement("TotalLessonsOfWork", typeof(LessonsRefType), Order = 0)]
        public object Item { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TotalHoursAndLessonsOfWorkRefType : TotalHoursAndLessonsOfWorkType
    {

        [XmlAttribute]
        public string companyWeeklyHoursAndLessonsIDRef { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [XmlInclude(typeof(TotalHoursAndLessonsOfWorkRefType))]
    public class TotalHoursAndLessonsOfWorkType : EntityBase<TotalHoursAndLessonsOfWorkType>
    {

        [XmlElement(Order = 0)]
        public decimal TotalHoursOfWork { get; set; }

        [XmlElement(Order = 1)]
        public decimal TotalLessonsOfWork { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
    public class HoursRefType : EntityBase<HoursRefType>
    {

        [XmlAttribute]
        public string companyWeeklyHoursIDRef { get; set; }

        [XmlText]
        public decimal Value { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
    public class LessonsRefType : EntityBase<LessonsRefType>
    {

        [XmlAttribute]
        public string companyWeeklyLessonsIDRef { get; set; }

        [XmlText]
        public decimal Value { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class StatisticMonthlyType : EntityBase<StatisticMonthlyType>
    {

        [XmlElement(Order = 0)]
        public EmploymentMonthlyContractType Contract { get; set; }

        [XmlElement(Order = 1)]
        public decimal ContractualMonthlyWage { get; set; }

        [XmlElement("Contractual13th", Order = 2)]
        public List<decimal> Contractual13th { get; set; }

        [XmlElement(Order = 3)]
        public CompanyWorkingTimeRefType WorkingTime { get; set; }

        [XmlElement(Order = 4)]
        public decimal ActivityRate { get; set; }
    }

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
    public class CompanyWorkingTimeRefType : EntityBase<CompanyWorkingTimeRefType>
    {

        [XmlElement("WeeklyHours", typeof(HoursRefType), Order = 0)]
        [XmlElement("WeeklyHoursAndLessons", typeof(WeeklyHoursAndLessonsRefType), Order = 0)]
        [XmlElement("WeeklyLessons", typeof(LessonsRefType), Order = 0)]
        public object Item { get; set; }
    }
}

using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using System.Collections.Generic;

#pragma warning disable 1591

namespace GalneLor.Lohn.Version_5_1 {
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System;

    [GeneratedCode("System.Xml", "4.8.9032.0")]
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(TypeName = "HeaderCommonType", Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [XmlInclude(typeof(HeaderFormCType))]
    public class HeaderCommonType : EntityBase<HeaderCommonType> {
        
        [XmlElement("DocID", Order = 0)]
        public string DocID {
            get;
            set;
        }
        
        [XmlElement("Rectificate", Order=1)]
        public RectificateType Rectificate {
            get;
            set;
        }
        
        [XmlElement("TypeOfOwnership", Order=2)]
        public TypeOfOwnershipType TypeOfOwnership {
            get;
            set;
        }
        
        [XmlElement("DateOfAttestation", DataType="date", Order=3)]
        public System.DateTime DateOfAttestation {
            get;
            set;
        }
        
        [XmlElement("CompanyName", Order=4)]
        public string CompanyName {
            get;
            set;
        }
        
        [XmlElement("ContactName", Order=5)]
        public string ContactName {
            get;
            set;
        }
        
        [XmlElement("ContactPhone", Order=6)]
        public string ContactPhone {
            get;
            set;
        }
        
        [XmlElement("ContactEmail", Order=7)]
        public string ContactEmail {
            get;
            set;
        }
        
        [XmlElement("ConcernName", Order=8)]
        public string ConcernName {
            get;
            set;
        }
        
        [XmlElement("ShareName", Order=9)]
        public string ShareName {
            get;
            set;
        }
        
        [XmlElement("EmployerName", Order=10)]
        public string EmployerName {
            get;
            set;
        }
        
        [XmlElement("Currency", Order=11)]
        public string Currency {
            get;
            set;
        }
        
        [XmlElement("Ruling", Order=12)]
        public GrantType Ruling {
            get;
            set;
        }
        
        [XmlElement("Particulars", Order=13)]
        public ParticularsORDType Particulars {
            get;
            set;
        }
        
        [XmlElement("Period", Order=14)]
        public TimePeriodType Period {
            get;
            set;
        }
        
        [XmlArray("Comment", Order=15)]
        [XmlArrayItem("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        public System.Collections.Generic.List<NotificationType> Comment {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class ParticularsORDType : EntityBase<ParticularsORDType> {
        
        [XmlElement("Social-InsuranceIdentification", Order=0)]
        public SocialInsuranceIdentificationType SocialInsuranceIdentification {
            get;
            set;
        }

        [XmlElement("DateOfBirth", DataType="date", Order=1)]
        public System.DateTime DateOfBirth {
            get;
            set;
        }

        [XmlIgnore()]
        public bool DateOfBirthSpecified {
            get;
            set;
        }

        [XmlElement("Lastname", Order=2)]
        public string Lastname {
            get;
            set;
        }

        [XmlElement("Firstname", Order=3)]
        public string Firstname {
            get;
            set;
        }

        [XmlElement("Address", Order=4)]
        public AddressType Address {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    public class NotificationType : EntityBase<NotificationType> {

        [XmlElement("QualityLevel", Order=0)]
        public QualityLevelType QualityLevel {
            get;
            set;
        }
        
        [XmlElement("DescriptionCode", DataType="nonNegativeInteger", Order=1)]
        public string DescriptionCode {
            get;
            set;
        }
        
        [XmlElement("Description", Order=2)]
        public string Description {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class HeaderFormCType : HeaderCommonType {
        
        [XmlElement("MoveToCH", DataType="date", Order=0)]
        public System.DateTime MoveToCH {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool MoveToCHSpecified {
            get;
            set;
        }
        
        [XmlElement("EntryConcern", DataType="date", Order=1)]
        public System.DateTime EntryConcern {
            get;
            set;
        }
        
        [XmlElement("EntryEmployerCH", DataType="date", Order=2)]
        public System.DateTime EntryEmployerCH {
            get;
            set;
        }
        
        [XmlElement("WithdrawalEmployerCH", DataType="date", Order=3)]
        public System.DateTime WithdrawalEmployerCH {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool WithdrawalEmployerCHSpecified {
            get;
            set;
        }
        
        [XmlElement("WithdrawalConcern", DataType="date", Order=4)]
        public System.DateTime WithdrawalConcern {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool WithdrawalConcernSpecified {
            get;
            set;
        }
        
        [XmlElement("MoveFromCH", DataType="date", Order=5)]
        public System.DateTime MoveFromCH {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool MoveFromCHSpecified {
            get;
            set;
        }
        
        [XmlElement("CountryOfDestinationResidenceOrWorkplace", Order=6)]
        public string CountryOfDestinationResidenceOrWorkplace {
            get;
            set;
        }
        
        [XmlElement("ResidenceAtRealisation", Order=7)]
        public Location2Type ResidenceAtRealisation {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool ResidenceAtRealisationSpecified {
            get;
            set;
        }
        
        [XmlElement("WorkplaceAtRealisation", Order=8)]
        public Location3Type WorkplaceAtRealisation {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool WorkplaceAtRealisationSpecified {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TableAIncomeType : EntityBase<TableAIncomeType> {
        
        [XmlElement("Line", Order=0)]
        public System.Collections.Generic.List<TableAIncomeLineType> Line {
            get;
            set;
        }
        
        [XmlElement("TotalIncomeDeclaredInSalaryCertificate", Order=1)]
        public decimal TotalIncomeDeclaredInSalaryCertificate {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TableAIncomeLineType : FormularRowBaseType {
        
        [XmlElement("AcquisitionDate", DataType="date", Order=0)]
        public System.DateTime AcquisitionDate {
            get;
            set;
        }
        
        [XmlElement("ExpiryDateBlockingPeriod", DataType="date", Order=1)]
        public System.DateTime ExpiryDateBlockingPeriod {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool ExpiryDateBlockingPeriodSpecified {
            get;
            set;
        }
        
        [XmlElement("ReductionIncomePercentage", Order=2)]
        public decimal ReductionIncomePercentage {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool ReductionIncomePercentageSpecified {
            get;
            set;
        }
        
        [XmlElement("NumberOfOwnershipsAcquired", DataType="integer", Order=3)]
        public string NumberOfOwnershipsAcquired {
            get;
            set;
        }
        
        [XmlElement("MarketValueAtAcquisitionDate", Order=4)]
        [XmlElement("MarketValueFormula", Order=4)]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item {
            get;
            set;
        }
        
        [XmlElement(Order=5)]
        [XmlIgnore()]
        public ItemChoiceType3 ItemElementName {
            get;
            set;
        }
        
        [XmlElement("Formula", Order=6)]
        public string Formula {
            get;
            set;
        }
        
        [XmlElement("DurationObligationToReturn", Order=7)]
        public decimal DurationObligationToReturn {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool DurationObligationToReturnSpecified {
            get;
            set;
        }
        
        [XmlElement("AcquisitionPricePerParticipation", Order=8)]
        public decimal AcquisitionPricePerParticipation {
            get;
            set;
        }
        
        [XmlElement("MonetaryValuesServicesPerShare", Order=9)]
        public decimal MonetaryValuesServicesPerShare {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool MonetaryValuesServicesPerShareSpecified {
            get;
            set;
        }
        
        [XmlElement("MonetaryValuesServicesTotal", Order=10)]
        public decimal MonetaryValuesServicesTotal {
            get;
            set;
        }
        
        [XmlElement("CurrencyRate", Order=11)]
        public decimal CurrencyRate {
            get;
            set;
        }
        
        [XmlElement("IncomeDeclaredInSalaryCertificate", Order=12)]
        public decimal IncomeDeclaredInSalaryCertificate {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TableAIncomeLineType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TableAWealthLineType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TableBLineType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TableCIncomeLineType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TableCOwnershipRightPortfolioLineType))]
    public class FormularRowBaseType : EntityBase<FormularRowBaseType> {
        [XmlElement("SharePlanDescription", Order=0)]
        public string SharePlanDescription {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="TableCOwnershipRightPortfolioLineType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TableCOwnershipRightPortfolioLineType : FormularRowBaseType {
        
        [XmlElement("GrantDate", DataType="date", Order=0)]
        public System.DateTime GrantDate {
            get;
            set;
        }
        
        [XmlElement("WorkplaceAtTimeOfGrantedParticipations", Order=1)]
        public string WorkplaceAtTimeOfGrantedParticipations {
            get;
            set;
        }
        
        [XmlElement("NumberOfOwnershipsGranted", DataType="integer", Order=2)]
        public string NumberOfOwnershipsGranted {
            get;
            set;
        }
        
        [XmlElement("VestingDateSpecifiedInPlan", DataType="date", Order=3)]
        public System.DateTime VestingDateSpecifiedInPlan {
            get;
            set;
        }
        
        [XmlElement("ExpiryDateOfPossibleBlockingPeriodOfSharesHeld", DataType="date", Order=4)]
        public System.DateTime ExpiryDateOfPossibleBlockingPeriodOfSharesHeld {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool ExpiryDateOfPossibleBlockingPeriodOfSharesHeldSpecified {
            get;
            set;
        }
        
        [XmlElement("PotentialExercisePrice", Order=5)]
        public decimal PotentialExercisePrice {
            get;
            set;
        }
        
        [XmlElement("ExpiryDate", DataType="date", Order=6)]
        public System.DateTime ExpiryDate {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool ExpiryDateSpecified {
            get;
            set;
        }
        
        [XmlElement("VestingDate", DataType="date", Order=7)]
        public System.DateTime VestingDate {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool VestingDateSpecified {
            get;
            set;
        }
        
        [XmlElement("WorkplaceAtVestingDate", Order=8)]
        public Location2Type WorkplaceAtVestingDate {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool WorkplaceAtVestingDateSpecified {
            get;
            set;
        }
        
        [XmlElement("NumberOfOwnershipsRealizedSinceGrant", DataType="integer", Order=9)]
        public string NumberOfOwnershipsRealizedSinceGrant {
            get;
            set;
        }
        
        [XmlElement("NumberCancelled", DataType="integer", Order=10)]
        public string NumberCancelled {
            get;
            set;
        }
        
        [XmlElement("WorkingDaysInCH-Emission-Vesting", DataType="integer", Order=11)]
        public string WorkingDaysInCHEmissionVesting {
            get;
            set;
        }
        
        [XmlElement("DaysEmission-Vesting", DataType="integer", Order=12)]
        public string DaysEmissionVesting {
            get;
            set;
        }
        
        [XmlElement("PartRealizedInCH-Percentage", Order=13)]
        public decimal PartRealizedInCHPercentage {
            get;
            set;
        }

        [XmlIgnore()]
        public bool PartRealizedInCHPercentageSpecified {
            get;
            set;
        }
        
        [XmlElement("NumberOfOwnershipsAtEndOfPeriod", DataType="integer", Order=14)]
        public string NumberOfOwnershipsAtEndOfPeriod {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="TableCIncomeLineType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TableCIncomeLineType : FormularRowBaseType {
        
        [XmlElement("RealizationDate", DataType="date", Order=0)]
        public System.DateTime RealizationDate {
            get;
            set;
        }
        
        [XmlElement("NumberOfOwnershipsRealizedDuringPeriod", DataType="integer", Order=1)]
        public string NumberOfOwnershipsRealizedDuringPeriod {
            get;
            set;
        }
        
        [XmlElement("GrantDate", DataType="date", Order=2)]
        public System.DateTime GrantDate {
            get;
            set;
        }
        
        [XmlElement("VestingDate", DataType="date", Order=3)]
        public System.DateTime VestingDate {
            get;
            set;
        }
        
        [XmlElement("PotentialExercisePrice", Order=4)]
        public decimal PotentialExercisePrice {
            get;
            set;
        }
        
        [XmlElement("MarketValueAtTimeOfRealization", Order=5)]
        [XmlElement("MarketValueFormula", Order=5)]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item {
            get;
            set;
        }
        
        [XmlElement(Order=6)]
        [XmlIgnore()]
        public ItemChoiceType6 ItemElementName {
            get;
            set;
        }
        
        [XmlElement("ExpiryDateOfPossibleBlockingPeriodOfSharesHeld", DataType="date", Order=7)]
        public System.DateTime ExpiryDateOfPossibleBlockingPeriodOfSharesHeld {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool ExpiryDateOfPossibleBlockingPeriodOfSharesHeldSpecified {
            get;
            set;
        }
        
        [XmlElement("DurationBlockingPeriod", Order=8)]
        public decimal DurationBlockingPeriod {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool DurationBlockingPeriodSpecified {
            get;
            set;
        }
        
        [XmlElement("ReductionIncomePercentage", Order=9)]
        public decimal ReductionIncomePercentage {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool ReductionIncomePercentageSpecified {
            get;
            set;
        }
        
        [XmlElement("IncomeTimeOfRealisation", Order=10)]
        public decimal IncomeTimeOfRealisation {
            get;
            set;
        }
        
        [XmlElement("CurrencyRateAtRealization", Order=11)]
        public decimal CurrencyRateAtRealization {
            get;
            set;
        }
        
        [XmlElement("TotalIncomeAtRealization", Order=12)]
        public decimal TotalIncomeAtRealization {
            get;
            set;
        }
        
        [XmlElement("PartInCH-Percentage", Order=13)]
        public decimal PartInCHPercentage {
            get;
            set;
        }
        
        [XmlElement("PartIncomeCH", Order=14)]
        public decimal PartIncomeCH {
            get;
            set;
        }
        
        [XmlElement("PartIncomeAbroad", Order=15)]
        public decimal PartIncomeAbroad {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="TableBLineType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TableBLineType : FormularRowBaseType {
        
        [XmlElement("ExpiryDateBeforeReleaseBlockingPeriod", DataType="date", Order=0)]
        public System.DateTime ExpiryDateBeforeReleaseBlockingPeriod {
            get;
            set;
        }
        
        [XmlElement("NumberOfOwnershipsUnlockedOrReturned", DataType="integer", Order=1)]
        public string NumberOfOwnershipsUnlockedOrReturned {
            get;
            set;
        }
        
        [XmlElement("MarketValueAtTimeOfUnlockingOrRestitution", Order=2)]
        [XmlElement("MarketValueFormula", Order=2)]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item {
            get;
            set;
        }
        
        [XmlElement(Order=3)]
        [XmlIgnore()]
        public ItemChoiceType5 ItemElementName {
            get;
            set;
        }
        
        [XmlElement("Formula", Order=4)]
        public string Formula {
            get;
            set;
        }
        
        [XmlElement("RestitutionPrice", Order=5)]
        public decimal RestitutionPrice {
            get;
            set;
        }
        
        [XmlElement("AcquisitionDateOfShare", DataType="date", Order=6)]
        public System.DateTime AcquisitionDateOfShare {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool AcquisitionDateOfShareSpecified {
            get;
            set;
        }
        
        [XmlElement("OriginalExpiryDateBlockingPeriod", DataType="date", Order=7)]
        public System.DateTime OriginalExpiryDateBlockingPeriod {
            get;
            set;
        }
        
        [XmlElement("DurationOfRemainingBlockingPeriod", Order=8)]
        public decimal DurationOfRemainingBlockingPeriod {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool DurationOfRemainingBlockingPeriodSpecified {
            get;
            set;
        }
        
        [XmlElement("ReductionAssetPercentage", Order=9)]
        public decimal ReductionAssetPercentage {
            get;
            set;
        }
        
        [XmlElement("ReducedMarketValue", Order=10)]
        public decimal ReducedMarketValue {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool ReducedMarketValueSpecified {
            get;
            set;
        }
        
        [XmlElement("MonetaryValuesAdvantagesPerShare", Order=11)]
        public decimal MonetaryValuesAdvantagesPerShare {
            get;
            set;
        }
        
        [XmlElement("MonetaryValuesAdvantagesTotal", Order=12)]
        public decimal MonetaryValuesAdvantagesTotal {
            get;
            set;
        }
        
        [XmlElement("CurrencyRate", Order=13)]
        public decimal CurrencyRate {
            get;
            set;
        }
        
        [XmlElement("TaxableIncomeOrFiscaleDeduction", Order=14)]
        public decimal TaxableIncomeOrFiscaleDeduction {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="TableAWealthLineType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TableAWealthLineType : FormularRowBaseType {
        
        [XmlElement("AcquisitionDate", DataType="date", Order=0)]
        public System.DateTime AcquisitionDate {
            get;
            set;
        }
        
        [XmlElement("ExpiryDateBlockingPeriod", DataType="date", Order=1)]
        public System.DateTime ExpiryDateBlockingPeriod {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool ExpiryDateBlockingPeriodSpecified {
            get;
            set;
        }
        
        [XmlElement("DurationOfRemainingBlockingPeriod", Order=2)]
        public decimal DurationOfRemainingBlockingPeriod {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool DurationOfRemainingBlockingPeriodSpecified {
            get;
            set;
        }
        
        [XmlElement("ReductionAssetPercentage", Order=3)]
        public decimal ReductionAssetPercentage {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool ReductionAssetPercentageSpecified {
            get;
            set;
        }
        
        [XmlElement("NumberOfOwnershipsAcquired", DataType="integer", Order=4)]
        public string NumberOfOwnershipsAcquired {
            get;
            set;
        }
        
        [XmlElement("DurationObligationToReturn", Order=5)]
        public decimal DurationObligationToReturn {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool DurationObligationToReturnSpecified {
            get;
            set;
        }
        
        [XmlElement("NumberOfOwnershipsAtEndOfPeriod", DataType="integer", Order=6)]
        public string NumberOfOwnershipsAtEndOfPeriod {
            get;
            set;
        }
        
        [XmlElement("MarketValueAtEndOfPeriod", Order=7)]
        [XmlElement("MarketValueFormula", Order=7)]
        [XmlChoiceIdentifier("ItemElementName")]
        public decimal Item {
            get;
            set;
        }
        
        [XmlElement(Order=8)]
        [XmlIgnore()]
        public ItemChoiceType4 ItemElementName {
            get;
            set;
        }
        
        [XmlElement("DiscountedMarketValue", Order=9)]
        public decimal DiscountedMarketValue {
            get;
            set;
        }
        
        [XmlIgnore()]
        public bool DiscountedMarketValueSpecified {
            get;
            set;
        }
        
        [XmlElement("TotalValueExpected", Order=10)]
        public decimal TotalValueExpected {
            get;
            set;
        }
        
        [XmlElement("CurrencyRate", Order=11)]
        public decimal CurrencyRate {
            get;
            set;
        }
        
        [XmlElement("TaxableWealthInCH", Order=12)]
        public decimal TaxableWealthInCH {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TableAWealthType : EntityBase<TableAWealthType> {
        
        [XmlElement("Line", Order=0)]
        public System.Collections.Generic.List<TableAWealthLineType> Line {
            get;
            set;
        }
        
        [XmlElement("TotalTaxableWealthInCH", Order=1)]
        public decimal TotalTaxableWealthInCH {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class FormularBType : EntityBase<FormularBType> {
        
        [XmlElement("Header", Order=0)]
        public HeaderCommonType Header {
            get;
            set;
        }
        
        [XmlElement("Line", Order=1)]
        public System.Collections.Generic.List<TableBLineType> Line {
            get;
            set;
        }
        
        [XmlElement("TotalFiscaleDeduction", Order=2)]
        public decimal TotalFiscaleDeduction {
            get;
            set;
        }
        
        [XmlElement("TotalTaxableIncome", Order=3)]
        public decimal TotalTaxableIncome {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class FormularCType : EntityBase<FormularCType> {
        
        [XmlElement("Header", Order=0)]
        public HeaderFormCType Header {
            get;
            set;
        }
        
        [XmlElement("TableCIncome", Order=1)]
        public TableCIncomeType TableCIncome {
            get;
            set;
        }
        
        [XmlElement("TableCOwnershipRightPortfolio", Order=2)]
        public TableCOwnershipRightPortfolioType TableCOwnershipRightPortfolio {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TableCIncomeType : EntityBase<TableCIncomeType> {
        
        [XmlElement("Line", Order=0)]
        public System.Collections.Generic.List<TableCIncomeLineType> Line {
            get;
            set;
        }
        
        [XmlElement("GrandTotalIncomeAtRealization", Order=1)]
        public decimal GrandTotalIncomeAtRealization {
            get;
            set;
        }
        
        [XmlElement("TotalPartIncomeCH", Order=2)]
        public decimal TotalPartIncomeCH {
            get;
            set;
        }
        
        [XmlElement("TotalPartIncomeAbroad", Order=3)]
        public decimal TotalPartIncomeAbroad {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TableCOwnershipRightPortfolioType : EntityBase<TableCOwnershipRightPortfolioType> {
        
        [XmlElement("Line", Order=0)]
        public System.Collections.Generic.List<TableCOwnershipRightPortfolioLineType> Line {
            get;
            set;
        }
        
        [XmlElement("TotalNumberOfOwnershipsAtEndOfPeriod", DataType="integer", Order=1)]
        public string TotalNumberOfOwnershipsAtEndOfPeriod {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TaxAtSourceSalaryType : EntityBase<TaxAtSourceSalaryType> {
        
        [XmlElement("AdditionalParticulars", Order=0)]
        public AdditionalParticularsType AdditionalParticulars {
            get;
            set;
        }
        
        [XmlElement("TaxAtSourceCanton", Order=1)]
        public CantonAddressType TaxAtSourceCanton {
            get;
            set;
        }
        
        [XmlElement("TaxAtSourceMunicipalityID", Order=2)]
        public int TaxAtSourceMunicipalityID {
            get;
            set;
        }
        
        [XmlElement("CurrentMonth", DataType="gYearMonth", Order=3)]
        public string CurrentMonth {
            get;
            set;
        }
        
        [XmlElement("Current", Order=4)]
        public TaxAtSourceCurrentType Current {
            get;
            set;
        }
        
        [XmlElement("Correction", Order=5)]
        public System.Collections.Generic.List<TaxAtSourceCorrectionType> Correction {
            get;
            set;
        }
        
        [XmlElement("CorrectionConfirmed", Order=6)]
        public System.Collections.Generic.List<CorrectionConfirmedType> CorrectionConfirmed {
            get;
            set;
        }

        [XmlAttributeAttribute()]
        public string institutionIDRef {
            get;
            set;
        }
    }
}

#pragma warning restore 1591

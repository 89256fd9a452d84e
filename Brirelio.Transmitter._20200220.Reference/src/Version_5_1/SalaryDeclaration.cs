#pragma warning disable CS8618

namespace GalneLor.Lohn.Version_5_1;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class TaxSalariesType : EntityBase<TaxSalariesType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public System.Collections.Generic.List<TaxAnnuityType> TaxAnnuity { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public System.Collections.Generic.List<TaxSalaryType> TaxSalary { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public System.Collections.Generic.List<OwnershipRightDetailType> OwnershipRightDetail { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class TaxAnnuityType : EntityBase<TaxAnnuityType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public string DocID { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public TimePeriodType Period { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public decimal Income { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool IncomeSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
    public SortSumType FringeBenefits { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
    public SortSumType SporadicBenefits { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
    public decimal OwnershipRight { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool OwnershipRightSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
    public SortSumType OtherBenefits { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
    public decimal GrossIncome { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
    public decimal NetIncome { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
    public decimal DeductionAtSource { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DeductionAtSourceSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
    public string Remark { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
    public StandardRemarkAnnuityType StandardRemark { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class SortSumType : EntityBase<SortSumType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public string Text { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public decimal Sum { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class StandardRemarkAnnuityType : EntityBase<StandardRemarkAnnuityType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public RectificateType Rectificate { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class RectificateType : EntityBase<RectificateType>
{
    [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 0)]
    public System.DateTime OriginalDate { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public string OriginalDocID { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class TaxSalaryType : EntityBase<TaxSalaryType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public string DocID { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public TimePeriodType Period { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public EmptyType FreeTransport { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
    public EmptyType CanteenLunchCheck { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
    public decimal Income { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool IncomeSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
    public FringeBenefitsType FringeBenefits { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
    public SortSumType SporadicBenefits { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
    public SortSumType CapitalPayment { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
    public decimal OwnershipRight { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool OwnershipRightSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
    public decimal BoardOfDirectorsRemuneration { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool BoardOfDirectorsRemunerationSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
    public SortSumType OtherBenefits { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
    public decimal GrossIncome { get; set; }

    [System.Xml.Serialization.XmlElementAttribute("AHV-ALV-NBUV-AVS-AC-AANP-Contribution", Order = 12)]
    public decimal AHVALVNBUVAVSACAANPContribution { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool AHVALVNBUVAVSACAANPContributionSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-Contribution", Order = 13)]
    public TaxBVGLPPContributionType BVGLPPContribution { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 14)]
    public decimal NetIncome { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 15)]
    public decimal DeductionAtSource { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DeductionAtSourceSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 16)]
    public ChargesRuleType ChargesRule { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 17)]
    public ChargesType Charges { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 18)]
    public string OtherFringeBenefits { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 19)]
    public StandardRemarkType StandardRemark { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 20)]
    public string Remark { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 21)]
    public ContactType Contact { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class FringeBenefitsType : EntityBase<FringeBenefitsType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public decimal FoodLodging { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool FoodLodgingSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public decimal CompanyCar { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool CompanyCarSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public SortSumType Other { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName = "Tax-BVG-LPP-ContributionType", Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class TaxBVGLPPContributionType : EntityBase<TaxBVGLPPContributionType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public decimal Regular { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RegularSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public decimal Purchase { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PurchaseSpecified { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class ChargesRuleType : EntityBase<ChargesRuleType>
{
    [System.Xml.Serialization.XmlElementAttribute("Guidance", typeof(EmptyType), Order = 0)]
    [System.Xml.Serialization.XmlElementAttribute("WithRegulation", typeof(GrantType), Order = 0)]
    public object Item { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class GrantType : EntityBase<GrantType>
{
    [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 0)]
    public System.DateTime Allowed { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public CantonAddressType Canton { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class ChargesType : EntityBase<ChargesType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public EffectiveType Effective { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public LumpSumType LumpSum { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public decimal Education { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EducationSpecified { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class EffectiveType : EntityBase<EffectiveType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public decimal TravelFoodAccommodation { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TravelFoodAccommodationSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public SortSumOptionalType Other { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class SortSumOptionalType : EntityBase<SortSumOptionalType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public string Text { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public decimal Sum { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SumSpecified { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class LumpSumType : EntityBase<LumpSumType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public decimal Representation { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RepresentationSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public decimal Car { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool CarSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public SortSumType Other { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class StandardRemarkType : EntityBase<StandardRemarkType>
{
    [System.Xml.Serialization.XmlElementAttribute("ChildAllowancePerAHV-AVS", Order = 0)]
    public EmptyType ChildAllowancePerAHVAVS { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public decimal RelocationCosts { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RelocationCostsSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public GrantType StaffShareMarketValue { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
    public ReasonType StaffShareWithoutTaxableIncome { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
    public EmptyType CompanyCarClarify { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
    public EmptyType MinimalEmployeeCarPartPercentage { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
    public PercentageExternalWorkType PercentageExternalWork { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
    public EmptyType TaxAtSourcePeriodForObjection { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
    public ContinuedProvisionOfSalaryType ContinuedProvisionOfSalary { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
    public GrantType ExpatriateRuling { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
    public decimal ActivityRate { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ActivityRateSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(DataType = "integer", Order = 11)]
    public string NumberOfSalaryCertificate { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
    public RectificateType Rectificate { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class ReasonType : EntityBase<ReasonType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public EmptyType BlockedOptions { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public EmptyType UnquotedOptions { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public EmptyType DeferredBenefitsStaffShares { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
    public EmptyType FictitousStaffShare { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class PercentageExternalWorkType : EntityBase<PercentageExternalWorkType>
{
    [System.Xml.Serialization.XmlElementAttribute("Effective", typeof(decimal), Order = 0)]
    [System.Xml.Serialization.XmlElementAttribute("Lump", typeof(decimal), Order = 0)]
    [System.Xml.Serialization.XmlElementAttribute("Ruling", typeof(RulingType), Order = 0)]
    [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
    public object Item { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemChoiceType2 ItemElementName { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class RulingType : EntityBase<RulingType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public decimal Percent { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public CantonAddressType Canton { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class ContinuedProvisionOfSalaryType : EntityBase<ContinuedProvisionOfSalaryType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public string Lastname { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public string Firstname { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public AddressType Address { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class ContactType : EntityBase<ContactType>
{
    [System.Xml.Serialization.XmlElementAttribute("HR-RC-Name", Order = 0)]
    public string HRRCName { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public AddressType Address { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public string Person { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
    public string PhoneNumber { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class OwnershipRightDetailType : EntityBase<OwnershipRightDetailType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public System.Collections.Generic.List<FormularAType> FormularA { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public System.Collections.Generic.List<FormularBType> FormularB { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public System.Collections.Generic.List<FormularCType> FormularC { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class FormularAType : EntityBase<FormularAType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public HeaderCommonType Header { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public TableAIncomeType TableAIncome { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public TableAWealthType TableAWealth { get; set; }
}

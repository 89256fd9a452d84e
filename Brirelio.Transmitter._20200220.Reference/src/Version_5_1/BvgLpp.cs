#pragma warning disable CS8618
#pragma warning disable CS8632

namespace GalneLor.Lohn.Version_5_1;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName = "BVG-LPP-SalariesType", Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class BVGLPPSalariesType : EntityBase<BVGLPPSalariesType>
{
    [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-PeriodSalary", typeof(BVGLPPPeriodSalaryType), Order = 0)]
    [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-Salary", typeof(BVGLPPSalaryType), Order = 0)]
    public System.Collections.Generic.List<object> Items { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName = "BVG-LPP-PeriodSalaryType", Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class BVGLPPPeriodSalaryType : EntityBase<BVGLPPPeriodSalaryType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public BVGLPPDeclarationCategoryType DeclarationCategory { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
    public TimePeriodType AccountingTime { get; set; }

    [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-Code", Order = 2)]
    public string BVGLPPCode { get; set; }

    [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-PeriodBasis", Order = 3)]
    [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-PeriodContributorySalary", Order = 3)]
    [System.Xml.Serialization.XmlElementAttribute("EmployeePeriodContribution", Order = 3)]
    [System.Xml.Serialization.XmlElementAttribute("EmployerPeriodContribution", Order = 3)]
    [System.Xml.Serialization.XmlElementAttribute("ThirdPartyPeriodContribution", Order = 3)]
    [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
    public decimal[] Items { get; set; }

    [System.Xml.Serialization.XmlElementAttribute("ItemsElementName", Order = 4)]
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemsChoiceType[] ItemsElementName { get; set; }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string institutionIDRef { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName = "BVG-LPP-DeclarationCategoryType", Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class BVGLPPDeclarationCategoryType : EntityBase<BVGLPPDeclarationCategoryType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public BVGLPPDeclarationCategoryDetailEntryType Entry { get; set; }

    [System.Xml.Serialization.XmlElementAttribute("Mutation", Order = 1)]
    public System.Collections.Generic.List<BVGLPPDeclarationCategoryDetailMutationType> Mutation { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
    public BVGLPPDeclarationCategoryDetailWithdrawalType Withdrawal { get; set; }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName = "BVG-LPP-SalaryType", Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
public class BVGLPPSalaryType : EntityBase<BVGLPPSalaryType>
{
    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public BVGLPPDeclarationCategoryType DeclarationCategory { get; set; }

    [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-Code", Order = 1)]
    public string BVGLPPCode { get; set; }

    [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-AnnualBasis", Order = 2)]
    public decimal BVGLPPAnnualBasis { get; set; }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string institutionIDRef { get; set; }
}

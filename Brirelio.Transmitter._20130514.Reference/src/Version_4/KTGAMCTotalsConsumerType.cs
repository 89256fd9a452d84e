namespace GalneLor.Lohn.Version_4;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(KTGAMCTotalsType))]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="KTG-AMC-TotalsConsumerType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
public partial class KTGAMCTotalsConsumerType : EntityBase<KTGAMCTotalsConsumerType>
{
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute("KTG-AMC-CategoryTotals", Order=0)]
    [System.Xml.Serialization.XmlArrayItemAttribute("KTG-AMC-CategoryTotal", IsNullable=false)]
    public GenericCategoryTotalType[] KTGAMCCategoryTotals { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("KTG-AMC-MasterTotal", Order=1)]
    public decimal KTGAMCMasterTotal { get; set; }
}

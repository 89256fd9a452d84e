namespace GalneLor.Lohn.Version_4;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGZLAACTotalsType))]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="UVGZ-LAAC-TotalsConsumerType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
public partial class UVGZLAACTotalsConsumerType : EntityBase<UVGZLAACTotalsConsumerType>
{
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute("UVGZ-LAAC-CategoryTotals", Order=0)]
    [System.Xml.Serialization.XmlArrayItemAttribute("UVGZ-LAAC-CategoryTotal", IsNullable=false)]
    public GenericCategoryTotalType[] UVGZLAACCategoryTotals { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("UVGZ-LAAC-MasterTotal", Order=1)]
    public decimal UVGZLAACMasterTotal { get; set; }
}

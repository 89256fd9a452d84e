namespace GalneLor.Lohn.Version_4;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGLAATotalsType))]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="UVG-LAA-TotalsConsumerType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
public partial class UVGLAATotalsConsumerType : EntityBase<UVGLAATotalsConsumerType>
{
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayAttribute("UVG-LAA-BranchTotals", Order=0)]
    [System.Xml.Serialization.XmlArrayItemAttribute("UVG-LAA-BranchTotal", IsNullable=false)]
    public UVGLAABranchTotalType[] UVGLAABranchTotals { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("UVG-LAA-MasterTotal", Order=1)]
    public decimal UVGLAAMasterTotal { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=2)]
    public string NumberOfFemalePersons { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=3)]
    public string NumberOfMalePersons { get; set; }
}

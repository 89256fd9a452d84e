namespace GalneLor.Lohn.Version_4;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="UVG-LAA-BranchTotalType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
public partial class UVGLAABranchTotalType : EntityBase<UVGLAABranchTotalType>
{
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="NMTOKEN", Order=0)]
    public string BranchIdentifier { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Female-Totals", Order=1)]
    public UVGLAAGenericTotalType FemaleTotals { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Male-Totals", Order=2)]
    public UVGLAAGenericTotalType MaleTotals { get; set; }
}

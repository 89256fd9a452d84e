namespace GalneLor.Lohn.Version_4;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="UVG-LAA-GenericTotalType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
public partial class UVGLAAGenericTotalType : EntityBase<UVGLAAGenericTotalType>
{
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("NBU-BU-ANP-AP-Total", Order=0)]
    public decimal NBUBUANPAPTotal { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("BU-AP-Total", Order=1)]
    public decimal BUAPTotal { get; set; }
}

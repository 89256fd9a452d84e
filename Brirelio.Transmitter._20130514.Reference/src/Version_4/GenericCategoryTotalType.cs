namespace GalneLor.Lohn.Version_4;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
public partial class GenericCategoryTotalType : EntityBase<GenericCategoryTotalType>
{
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="NMTOKEN", Order=0)]
    public string CategoryCode { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Female-Total", Order=1)]
    public decimal FemaleTotal { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Male-Total", Order=2)]
    public decimal MaleTotal { get; set; }
}

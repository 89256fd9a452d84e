namespace GalneLor.Lohn.Version_4;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="BVG-LPP-CustomerIdentificationMultiType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
public partial class BVGLPPCustomerIdentificationMultiType : BaseCustomerIdentificationMultiType {
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string PayrollUnit { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
    public System.DateTime GeneralValidAsOf { get; set; }
}

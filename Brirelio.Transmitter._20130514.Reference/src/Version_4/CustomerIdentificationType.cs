namespace GalneLor.Lohn.Version_4;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
public partial class CustomerIdentificationType : EntityBase<CustomerIdentificationType>
{
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("AHV-AVS", Order=0)]
    public AHVAVSCustomerIdentificationType[] AHVAVS { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("UVG-LAA", Order=1)]
    public GenericCustomerIdentificationMultiType[] UVGLAA { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("UVGZ-LAAC", Order=2)]
    public GenericCustomerIdentificationMultiType[] UVGZLAAC { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("KTG-AMC", Order=3)]
    public GenericCustomerIdentificationMultiType[] KTGAMC { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("BVG-LPP", Order=4)]
    public BVGLPPCustomerIdentificationMultiType[] BVGLPP { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("FAK-CAF", Order=5)]
    public FAKCAFCustomerIdentificationType[] FAKCAF { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("TaxAtSource", Order=6)]
    public TaxAtSourceCustomerIdentificationType[] TaxAtSource { get; set; }
}

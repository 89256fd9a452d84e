namespace GalneLor.Lohn.Version_5_1;

using System.Xml.Serialization;

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[System.Xml.Serialization.XmlRootAttribute("GetResultFromDeclareSalaryResponse", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsNullable=false)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class GetResultFromDeclareSalaryResponseType : EntityBase<GetResultFromDeclareSalaryResponseType> {

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public ResponseContextType ResponseContext { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public SalaryResultType SalaryResult { get; set; }
}

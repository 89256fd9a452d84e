#pragma warning disable 1591

namespace GalneLor.Lohn.Version_5_1 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UVG-LAA-BranchTotalType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UVGLAABranchTotalType : EntityBase<UVGLAABranchTotalType>
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="NMTOKEN", Order=0)]
        public string BranchIdentifier {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Female-Totals", Order=1)]
        public UVGLAAGenericTotalType FemaleTotals {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Male-Totals", Order=2)]
        public UVGLAAGenericTotalType MaleTotals {get;set;}
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UVG-LAA-GenericTotalType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UVGLAAGenericTotalType : EntityBase<UVGLAAGenericTotalType>
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NBU-BU-ANP-AP-Total", Order=0)]
        public decimal NBUBUANPAPTotal {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BU-AP-Total", Order=1)]
        public decimal BUAPTotal {get;set;}
    }
}

#pragma warning restore 1591

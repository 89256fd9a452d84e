#pragma warning disable 1591

namespace GalneLor.Lohn.Version_5_1 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UVG-LAA-TotalsConsumerType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGLAATotalsType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UVGLAATotalsConsumerType : EntityBase<UVGLAATotalsConsumerType>
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("UVG-LAA-BranchTotals", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("UVG-LAA-BranchTotal", IsNullable=false)]
        public System.Collections.Generic.List<UVGLAABranchTotalType> UVGLAABranchTotals {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("UVG-LAA-MasterTotal", Order=1)]
        public decimal UVGLAAMasterTotal {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=2)]
        public string NumberOfFemalePersons {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=3)]
        public string NumberOfMalePersons {get;set;}
    }
}

#pragma warning restore 1591

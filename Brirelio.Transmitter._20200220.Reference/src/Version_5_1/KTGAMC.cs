#pragma warning disable 1591

namespace GalneLor.Lohn.Version_5_1 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="KTG-AMC-TotalsConsumerType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KTGAMCTotalsType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class KTGAMCTotalsConsumerType : EntityBase<KTGAMCTotalsConsumerType>
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("KTG-AMC-CategoryTotals", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("KTG-AMC-CategoryTotal", IsNullable=false)]
        public System.Collections.Generic.List<GenericCategoryTotalType> KTGAMCCategoryTotals {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("KTG-AMC-MasterTotal", Order=1)]
        public decimal KTGAMCMasterTotal {get;set;}
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="KTG-AMC-TotalsType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class KTGAMCTotalsType : KTGAMCTotalsConsumerType
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef {get;set;}
    }
}

#pragma warning restore 1591

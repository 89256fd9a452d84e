#pragma warning disable 1591

namespace GalneLor.Lohn.Version_5_1 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UVGZ-LAAC-TotalsConsumerType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGZLAACTotalsType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UVGZLAACTotalsConsumerType : EntityBase<UVGZLAACTotalsConsumerType>
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("UVGZ-LAAC-CategoryTotals", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("UVGZ-LAAC-CategoryTotal", IsNullable=false)]
        public System.Collections.Generic.List<GenericCategoryTotalType> UVGZLAACCategoryTotals {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("UVGZ-LAAC-MasterTotal", Order=1)]
        public decimal UVGZLAACMasterTotal {get;set;}
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GenericCategoryTotalType : EntityBase<GenericCategoryTotalType>
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="NMTOKEN", Order=0)]
        public string CategoryCode {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Female-Total", Order=1)]
        public decimal FemaleTotal {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Male-Total", Order=2)]
        public decimal MaleTotal {get;set;}
    }
}

#pragma warning restore 1591

#pragma warning disable 1591

namespace GalneLor.Lohn.Version_5_1 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="BVG-LPP-PeriodTotalsConsumerType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BVGLPPPeriodTotalsType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BVGLPPPeriodTotalsConsumerType : EntityBase<BVGLPPPeriodTotalsConsumerType>
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("BVG-LPP-PeriodCategoryTotals", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public System.Collections.Generic.List<BVGLPPPeriodCategoryTotal> BVGLPPPeriodCategoryTotals {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-PeriodMasterTotal", Order=1)]
        public decimal BVGLPPPeriodMasterTotal {get;set;}
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="BVG-LPP-PeriodTotalsType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BVGLPPPeriodTotalsType : BVGLPPPeriodTotalsConsumerType
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef {get;set;}
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="BVG-LPP-PeriodCategoryTotal", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BVGLPPPeriodCategoryTotal : EntityBase<BVGLPPPeriodCategoryTotal>
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TimePeriodType AccountingTime {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-Code", Order=1)]
        public string BVGLPPCode {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-PeriodBasisTotal", typeof(decimal), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-PeriodContributorySalaryTotal", typeof(decimal), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("EmployeePeriodContributionTotal", typeof(decimal), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("EmployerPeriodContributionTotal", typeof(decimal), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("ThirdPartyPeriodContributionTotal", typeof(decimal), Order=2)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public decimal[] Items {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName", Order=3)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType2[] ItemsElementName {get;set;}
    }
}

#pragma warning restore 1591

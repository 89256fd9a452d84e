#pragma warning disable 1591

namespace GalneLor.Lohn.Version_5_1 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SalaryCountersType : EntityBase<SalaryCountersType>
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-AHV-AVS-Salary-Tags", Order=0)]
        public uint NumberOfAHVAVSSalaryTags {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfAHVAVSSalaryTagsSpecified {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-FAK-CAF-Salary-Tags", Order=1)]
        public uint NumberOfFAKCAFSalaryTags {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfFAKCAFSalaryTagsSpecified {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-UVG-LAA-Salary-Tags", Order=2)]
        public uint NumberOfUVGLAASalaryTags {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfUVGLAASalaryTagsSpecified {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-UVGZ-LAAC-Salary-Tags", Order=3)]
        public uint NumberOfUVGZLAACSalaryTags {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfUVGZLAACSalaryTagsSpecified {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-KTG-AMC-Salary-Tags", Order=4)]
        public uint NumberOfKTGAMCSalaryTags {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfKTGAMCSalaryTagsSpecified {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-BVG-LPP-Salary-Tags", Order=5)]
        public uint NumberOfBVGLPPSalaryTags {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfBVGLPPSalaryTagsSpecified {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-TaxAnnuity-Tags", Order=6)]
        public uint NumberOfTaxAnnuityTags {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfTaxAnnuityTagsSpecified {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-TaxSalary-Tags", Order=7)]
        public uint NumberOfTaxSalaryTags {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfTaxSalaryTagsSpecified {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-OwnershipRightDetail-Tags", Order=8)]
        public uint NumberOfOwnershipRightDetailTags {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfOwnershipRightDetailTagsSpecified {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-TaxAtSourceSalary-Tags", Order=9)]
        public uint NumberOfTaxAtSourceSalaryTags {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfTaxAtSourceSalaryTagsSpecified {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-TaxCrossborderSalary-Tags", Order=10)]
        public uint NumberOfTaxCrossborderSalaryTags {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfTaxCrossborderSalaryTagsSpecified {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-StatisticSalary-Tags", Order=11)]
        public uint NumberOfStatisticSalaryTags {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfStatisticSalaryTagsSpecified {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NumberOf-UnemploymentCertificate-Tags", Order=12)]
        public uint NumberOfUnemploymentCertificateTags {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfUnemploymentCertificateTagsSpecified {get;set;}
    }
}

#pragma warning restore 1591

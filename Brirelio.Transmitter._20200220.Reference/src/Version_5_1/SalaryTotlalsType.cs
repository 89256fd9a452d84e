namespace GalneLor.Lohn.Version_5_1
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class SalaryTotalsType : EntityBase<SalaryTotalsType> {
        
        [System.Xml.Serialization.XmlElementAttribute("AHV-AVS-Totals", Order=0)]
        public System.Collections.Generic.List<AHVAVSTotalsType> AHVAVSTotals {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF-Totals", Order=1)]
        public System.Collections.Generic.List<FAKCAFTotalsType> FAKCAFTotals {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UVG-LAA-Totals", Order=2)]
        public System.Collections.Generic.List<UVGLAATotalsType> UVGLAATotals {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("UVGZ-LAAC-Totals", Order=3)]
        public System.Collections.Generic.List<UVGZLAACTotalsType> UVGZLAACTotals {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("KTG-AMC-Totals", Order=4)]
        public System.Collections.Generic.List<KTGAMCTotalsType> KTGAMCTotals {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-Totals", Order=5)]
        public System.Collections.Generic.List<BVGLPPPeriodTotalsType> BVGLPPTotals {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TaxAtSourceTotals", Order=6)]
        public System.Collections.Generic.List<TaxAtSourceTotalsType> TaxAtSourceTotals {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TaxCrossborderTotals", Order=7)]
        public System.Collections.Generic.List<TaxCrossborderTotalsType> TaxCrossborderTotals {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-TotalsType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSMonthTotalType))]
    public class AHVAVSTotalsType : AHVAVSTotalsConsumerType {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-TotalsConsumerType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSTotalsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSMonthTotalType))]
    public class AHVAVSTotalsConsumerType : EntityBase<AHVAVSTotalsConsumerType> {
        
        [System.Xml.Serialization.XmlElementAttribute("Total-AHV-AVS-Incomes", Order=0)]
        public decimal TotalAHVAVSIncomes {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Total-AHV-AVS-Open", Order=1)]
        public decimal TotalAHVAVSOpen {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Total-ALV-AC-Incomes", Order=2)]
        public decimal TotalALVACIncomes {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Total-ALVZ-ACS-Incomes", Order=3)]
        public decimal TotalALVZACSIncomes {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Total-ALV-AC-Open", Order=4)]
        public decimal TotalALVACOpen {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Total-FLG-LFA-Incomes", Order=5)]
        public decimal TotalFLGLFAIncomes {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalFLGLFAIncomesSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Total-FLG-LFA-FamilyIncome-Supplement", Order=6)]
        public decimal TotalFLGLFAFamilyIncomeSupplement {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalFLGLFAFamilyIncomeSupplementSpecified {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-MonthTotalType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class AHVAVSMonthTotalType : AHVAVSTotalsType {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="gYearMonth", Order=0)]
        public string Month {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FAK-CAF-TotalsType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FAKCAFMonthTotalType))]
    public class FAKCAFTotalsType : FAKCAFTotalsConsumerType {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FAK-CAF-TotalsConsumerType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FAKCAFTotalsType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FAKCAFMonthTotalType))]
    public class FAKCAFTotalsConsumerType : EntityBase<FAKCAFTotalsConsumerType> {
        
        [System.Xml.Serialization.XmlElementAttribute("Total-FAK-CAF-PerCanton", Order=0)]
        public System.Collections.Generic.List<TotalFAKCAFPerCantonType> TotalFAKCAFPerCanton {
            get;
            set;
        }
        
        public FAKCAFTotalsConsumerType() {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Total-FAK-CAF-PerCantonType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class TotalFAKCAFPerCantonType : EntityBase<TotalFAKCAFPerCantonType> {
        
        [System.Xml.Serialization.XmlElementAttribute("Total-FAK-CAF-ContributorySalary", Order=0)]
        public decimal TotalFAKCAFContributorySalary {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Total-FAK-CAF-FamilyIncomeSupplement", Order=1)]
        public decimal TotalFAKCAFFamilyIncomeSupplement {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public CantonAddressType Canton {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FAK-CAF-MonthTotalType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class FAKCAFMonthTotalType : FAKCAFTotalsType {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="gYearMonth", Order=0)]
        public string Month {
            get;
            set;
        }
    }
}

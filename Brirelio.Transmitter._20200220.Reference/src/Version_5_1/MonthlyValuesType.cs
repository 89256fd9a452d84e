namespace GalneLor.Lohn.Version_5_1
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class MonthlyValuesType : EntityBase<MonthlyValuesType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public decimal GrossBaseSalaryAndRegularAllowance {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal Allowances {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public decimal FamilyIncomeSupplement {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal PaymentsByThird {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal SocialContributions {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-RegularContribution", Order=5)]
        public decimal BVGLPPRegularContribution {
            get;
            set;
        }
    }

}

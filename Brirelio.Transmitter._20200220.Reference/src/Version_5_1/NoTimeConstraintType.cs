namespace GalneLor.Lohn.Version_5_1
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public class NoTimeConstraintType : EntityBase<NoTimeConstraintType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EmploymentNoTimeConstraintContractType Contract {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal ContractualAnnualWage {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public CompanyWorkingTimeRefType WorkingTime {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal ActivityRate {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActivityRateSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal Vacation {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VacationSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal PublicHolidayCompensation {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PublicHolidayCompensationSpecified {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Contractual13th", Order=6)]
        public System.Collections.Generic.List<decimal> Contractual13th {
            get;
            set;
        }

        public NoTimeConstraintType()
        {
        }
    }

}

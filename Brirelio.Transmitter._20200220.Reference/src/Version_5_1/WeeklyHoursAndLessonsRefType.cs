namespace GalneLor.Lohn.Version_5_1
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    public class WeeklyHoursAndLessonsRefType : EntityBase<WeeklyHoursAndLessonsRefType> {
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public decimal WeeklyHours {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal WeeklyLessons {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string companyWeeklyHoursAndLessonsIDRef {
            get;
            set;
        }
    }

}

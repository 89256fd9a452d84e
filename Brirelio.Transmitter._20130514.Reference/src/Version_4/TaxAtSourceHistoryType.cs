namespace GalneLor.Lohn.Version_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TaxAtSourceHistoryType : EntityBase<TaxAtSourceHistoryType> {

        private TimePeriodType periodField;

        private TaxAtSourceCategoryType taxAtSourceCategoryField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TimePeriodType Period {
            get {
                return this.periodField;
            }
            set {
                this.periodField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public TaxAtSourceCategoryType TaxAtSourceCategory {
            get {
                return this.taxAtSourceCategoryField;
            }
            set {
                this.taxAtSourceCategoryField = value;
            }
        }
    }
}

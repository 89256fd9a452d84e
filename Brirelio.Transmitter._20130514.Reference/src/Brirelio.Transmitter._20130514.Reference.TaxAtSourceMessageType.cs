namespace GalneLor.Lohn.Version_4 {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaxAtSourceResultSuccessType : TaxAtSourceMinimalResultStateType {
        
        private object[] itemsField;

        [System.Xml.Serialization.XmlElementAttribute("ChangesConsideredUpTo", typeof(System.DateTime), DataType="date", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Staff", typeof(TaxAtSourcePersonsType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Summary", typeof(TaxAtSourceSummaryType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("TaxAtSourceQuittanceWithoutCompletion", typeof(TaxAtSourceTotalsConsumerType), Order=0)]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
                this.RaisePropertyChanged("Items");
            }
        }
    }
}

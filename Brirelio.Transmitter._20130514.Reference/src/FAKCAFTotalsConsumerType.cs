namespace Brirelio.Transmitter._20130514.Reference {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FAKCAFTotalsType))]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FAK-CAF-TotalsConsumerType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public partial class FAKCAFTotalsConsumerType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private TotalFAKCAFPerCantonType[] totalFAKCAFPerCantonField;

        [System.Xml.Serialization.XmlElementAttribute("Total-FAK-CAF-PerCanton", Order=0)]
        public TotalFAKCAFPerCantonType[] TotalFAKCAFPerCanton {
            get {
                return this.totalFAKCAFPerCantonField;
            }
            set {
                this.totalFAKCAFPerCantonField = value;
                this.RaisePropertyChanged("TotalFAKCAFPerCanton");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

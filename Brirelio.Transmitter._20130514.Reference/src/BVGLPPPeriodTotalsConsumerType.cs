namespace Brirelio.Transmitter._20130514.Reference {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BVGLPPPeriodTotalsType))]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="BVG-LPP-PeriodTotalsConsumerType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public partial class BVGLPPPeriodTotalsConsumerType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private BVGLPPPeriodCategoryTotal[] bVGLPPPeriodCategoryTotalsField;
        
        private decimal bVGLPPPeriodMasterTotalField;

        [System.Xml.Serialization.XmlArrayAttribute("BVG-LPP-PeriodCategoryTotals", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public BVGLPPPeriodCategoryTotal[] BVGLPPPeriodCategoryTotals {
            get {
                return this.bVGLPPPeriodCategoryTotalsField;
            }
            set {
                this.bVGLPPPeriodCategoryTotalsField = value;
                this.RaisePropertyChanged("BVGLPPPeriodCategoryTotals");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP-PeriodMasterTotal", Order=1)]
        public decimal BVGLPPPeriodMasterTotal {
            get {
                return this.bVGLPPPeriodMasterTotalField;
            }
            set {
                this.bVGLPPPeriodMasterTotalField = value;
                this.RaisePropertyChanged("BVGLPPPeriodMasterTotal");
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

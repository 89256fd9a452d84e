namespace GalneLor.Lohn.Version_4 {
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-ProcessingType", Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationContainer")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AHVAVSProcessingType : AHVAVSMinimalResultStateType {
        
        private System.DateTime expectedAvailabilityField;
        
        private bool expectedAvailabilityFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=0)]
        public System.DateTime ExpectedAvailability {
            get {
                return this.expectedAvailabilityField;
            }
            set {
                this.expectedAvailabilityField = value;
                this.RaisePropertyChanged("ExpectedAvailability");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpectedAvailabilitySpecified {
            get {
                return this.expectedAvailabilityFieldSpecified;
            }
            set {
                this.expectedAvailabilityFieldSpecified = value;
                this.RaisePropertyChanged("ExpectedAvailabilitySpecified");
            }
        }
    }
}

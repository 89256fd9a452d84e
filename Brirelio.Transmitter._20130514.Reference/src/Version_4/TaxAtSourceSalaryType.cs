namespace GalneLor.Lohn.Version_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class TaxAtSourceSalaryType : EntityBase<TaxAtSourceSalaryType> {
        
        private AdditionalParticularsType additionalParticularsField;
        
        private CantonAddressType taxAtSourceCantonField;
        
        private int taxAtSourceMunicipalityIDField;
        
        private string currentMonthField;
        
        private TaxAtSourceCurrentType currentField;
        
        private TaxAtSourceCorrectionType[] correctionField;
        
        private CorrectionConfirmedType[] correctionConfirmedField;
        
        private TaxAtSourceHistoryType[] historyField;
        
        private TaxAtSourceRecapitulationType[] recapitulationField;
        
        private string institutionIDRefField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AdditionalParticularsType AdditionalParticulars {
            get {
                return this.additionalParticularsField;
            }
            set {
                this.additionalParticularsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CantonAddressType TaxAtSourceCanton {
            get {
                return this.taxAtSourceCantonField;
            }
            set {
                this.taxAtSourceCantonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int TaxAtSourceMunicipalityID {
            get {
                return this.taxAtSourceMunicipalityIDField;
            }
            set {
                this.taxAtSourceMunicipalityIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="gYearMonth", Order=3)]
        public string CurrentMonth {
            get {
                return this.currentMonthField;
            }
            set {
                this.currentMonthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public TaxAtSourceCurrentType Current {
            get {
                return this.currentField;
            }
            set {
                this.currentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Correction", Order=5)]
        public TaxAtSourceCorrectionType[] Correction {
            get {
                return this.correctionField;
            }
            set {
                this.correctionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CorrectionConfirmed", Order=6)]
        public CorrectionConfirmedType[] CorrectionConfirmed {
            get {
                return this.correctionConfirmedField;
            }
            set {
                this.correctionConfirmedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("History", Order=7)]
        public TaxAtSourceHistoryType[] History {
            get {
                return this.historyField;
            }
            set {
                this.historyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Recapitulation", Order=8)]
        public TaxAtSourceRecapitulationType[] Recapitulation {
            get {
                return this.recapitulationField;
            }
            set {
                this.recapitulationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string institutionIDRef {
            get {
                return this.institutionIDRefField;
            }
            set {
                this.institutionIDRefField = value;
            }
        }
    }
}

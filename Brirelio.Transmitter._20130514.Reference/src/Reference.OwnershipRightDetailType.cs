namespace Brirelio.Transmitter._20130514.Reference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class OwnershipRightDetailType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private TypeOfOwnershipType typeOfOwnershipField;
        
        private string shareNameField;
        
        private string sharePlanDescriptionField;
        
        private GrantType rulingField;
        
        private System.DateTime moveToCHField;
        
        private bool moveToCHFieldSpecified;
        
        private System.DateTime moveFromCHField;
        
        private bool moveFromCHFieldSpecified;
        
        private System.DateTime entryConcernField;
        
        private bool entryConcernFieldSpecified;
        
        private System.DateTime withdrawalConcernField;
        
        private bool withdrawalConcernFieldSpecified;
        
        private System.DateTime entrySubcompanyField;
        
        private bool entrySubcompanyFieldSpecified;
        
        private System.DateTime withdrawalSubcompanyField;
        
        private bool withdrawalSubcompanyFieldSpecified;
        
        private string countryOfDestinationWorkplaceField;
        
        private string countryOfDestinationResidenceField;
        
        private System.DateTime appropriationBuyEmissionField;
        
        private bool appropriationBuyEmissionFieldSpecified;
        
        private System.DateTime expiryField;
        
        private bool expiryFieldSpecified;
        
        private decimal durationField;
        
        private bool durationFieldSpecified;
        
        private System.DateTime expiryVestingPeriodField;
        
        private bool expiryVestingPeriodFieldSpecified;
        
        private decimal reductionIncomePercentageField;
        
        private bool reductionIncomePercentageFieldSpecified;
        
        private decimal reductionAssetPercentageField;
        
        private bool reductionAssetPercentageFieldSpecified;
        
        private System.DateTime expiryBeforeReleaseVestingPeriodField;
        
        private bool expiryBeforeReleaseVestingPeriodFieldSpecified;
        
        private decimal durationVestingPeriodField;
        
        private bool durationVestingPeriodFieldSpecified;
        
        private decimal durationObligationToReturnField;
        
        private bool durationObligationToReturnFieldSpecified;
        
        private System.DateTime returnField;
        
        private bool returnFieldSpecified;
        
        private System.DateTime realizationField;
        
        private bool realizationFieldSpecified;
        
        private System.DateTime startVestingPeriodField;
        
        private bool startVestingPeriodFieldSpecified;
        
        private System.DateTime endVestingPeriodField;
        
        private bool endVestingPeriodFieldSpecified;
        
        private string remarkVestingPeriodField;
        
        private string numberToCalculateIncomeField;
        
        private string numberOfOwnershipsField;
        
        private string currencyField;
        
        private decimal currencyRateField;
        
        private bool currencyRateFieldSpecified;
        
        private decimal marketValueField;
        
        private bool marketValueFieldSpecified;
        
        private decimal marketValueFormulaField;
        
        private bool marketValueFormulaFieldSpecified;
        
        private string formulaField;
        
        private decimal reducedMarketValueField;
        
        private bool reducedMarketValueFieldSpecified;
        
        private decimal priceField;
        
        private bool priceFieldSpecified;
        
        private decimal monetaryValuesServicesPerShareField;
        
        private bool monetaryValuesServicesPerShareFieldSpecified;
        
        private decimal monetaryValuesServicesTotalField;
        
        private bool monetaryValuesServicesTotalFieldSpecified;
        
        private decimal reductionCostsField;
        
        private bool reductionCostsFieldSpecified;
        
        private string workplaceField;
        
        private string workingDaysInCHEmissionVestingField;
        
        private string daysEmissionVestingField;
        
        private decimal partInCHPercentageField;
        
        private bool partInCHPercentageFieldSpecified;
        
        private decimal partIncomeAbroadField;
        
        private bool partIncomeAbroadFieldSpecified;
        
        private decimal partIncomeCHField;
        
        private bool partIncomeCHFieldSpecified;
        
        private Location3Type workplaceTimeOfRealisationField;
        
        private bool workplaceTimeOfRealisationFieldSpecified;
        
        private Location2Type residenceTimeOfRealisationField;
        
        private bool residenceTimeOfRealisationFieldSpecified;
        
        private decimal diverseDeductionField;
        
        private bool diverseDeductionFieldSpecified;
        
        private OperationOwnershipRightType operationField;
        
        private bool operationFieldSpecified;
        
        private System.DateTime confirmationField;
        
        private bool confirmationFieldSpecified;
        
        private string companyField;
        
        private string confirmationCompanyField;
        
        private string confirmationConcernField;
        
        private string contactField;
        
        private string phoneField;
        
        private string emailField;
        
        private NotificationType[] commentField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TypeOfOwnershipType TypeOfOwnership {
            get {
                return this.typeOfOwnershipField;
            }
            set {
                this.typeOfOwnershipField = value;
                this.RaisePropertyChanged("TypeOfOwnership");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ShareName {
            get {
                return this.shareNameField;
            }
            set {
                this.shareNameField = value;
                this.RaisePropertyChanged("ShareName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string SharePlanDescription {
            get {
                return this.sharePlanDescriptionField;
            }
            set {
                this.sharePlanDescriptionField = value;
                this.RaisePropertyChanged("SharePlanDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public GrantType Ruling {
            get {
                return this.rulingField;
            }
            set {
                this.rulingField = value;
                this.RaisePropertyChanged("Ruling");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=4)]
        public System.DateTime MoveToCH {
            get {
                return this.moveToCHField;
            }
            set {
                this.moveToCHField = value;
                this.RaisePropertyChanged("MoveToCH");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MoveToCHSpecified {
            get {
                return this.moveToCHFieldSpecified;
            }
            set {
                this.moveToCHFieldSpecified = value;
                this.RaisePropertyChanged("MoveToCHSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=5)]
        public System.DateTime MoveFromCH {
            get {
                return this.moveFromCHField;
            }
            set {
                this.moveFromCHField = value;
                this.RaisePropertyChanged("MoveFromCH");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MoveFromCHSpecified {
            get {
                return this.moveFromCHFieldSpecified;
            }
            set {
                this.moveFromCHFieldSpecified = value;
                this.RaisePropertyChanged("MoveFromCHSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=6)]
        public System.DateTime EntryConcern {
            get {
                return this.entryConcernField;
            }
            set {
                this.entryConcernField = value;
                this.RaisePropertyChanged("EntryConcern");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EntryConcernSpecified {
            get {
                return this.entryConcernFieldSpecified;
            }
            set {
                this.entryConcernFieldSpecified = value;
                this.RaisePropertyChanged("EntryConcernSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=7)]
        public System.DateTime WithdrawalConcern {
            get {
                return this.withdrawalConcernField;
            }
            set {
                this.withdrawalConcernField = value;
                this.RaisePropertyChanged("WithdrawalConcern");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WithdrawalConcernSpecified {
            get {
                return this.withdrawalConcernFieldSpecified;
            }
            set {
                this.withdrawalConcernFieldSpecified = value;
                this.RaisePropertyChanged("WithdrawalConcernSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=8)]
        public System.DateTime EntrySubcompany {
            get {
                return this.entrySubcompanyField;
            }
            set {
                this.entrySubcompanyField = value;
                this.RaisePropertyChanged("EntrySubcompany");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EntrySubcompanySpecified {
            get {
                return this.entrySubcompanyFieldSpecified;
            }
            set {
                this.entrySubcompanyFieldSpecified = value;
                this.RaisePropertyChanged("EntrySubcompanySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=9)]
        public System.DateTime WithdrawalSubcompany {
            get {
                return this.withdrawalSubcompanyField;
            }
            set {
                this.withdrawalSubcompanyField = value;
                this.RaisePropertyChanged("WithdrawalSubcompany");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WithdrawalSubcompanySpecified {
            get {
                return this.withdrawalSubcompanyFieldSpecified;
            }
            set {
                this.withdrawalSubcompanyFieldSpecified = value;
                this.RaisePropertyChanged("WithdrawalSubcompanySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string CountryOfDestinationWorkplace {
            get {
                return this.countryOfDestinationWorkplaceField;
            }
            set {
                this.countryOfDestinationWorkplaceField = value;
                this.RaisePropertyChanged("CountryOfDestinationWorkplace");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string CountryOfDestinationResidence {
            get {
                return this.countryOfDestinationResidenceField;
            }
            set {
                this.countryOfDestinationResidenceField = value;
                this.RaisePropertyChanged("CountryOfDestinationResidence");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=12)]
        public System.DateTime AppropriationBuyEmission {
            get {
                return this.appropriationBuyEmissionField;
            }
            set {
                this.appropriationBuyEmissionField = value;
                this.RaisePropertyChanged("AppropriationBuyEmission");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AppropriationBuyEmissionSpecified {
            get {
                return this.appropriationBuyEmissionFieldSpecified;
            }
            set {
                this.appropriationBuyEmissionFieldSpecified = value;
                this.RaisePropertyChanged("AppropriationBuyEmissionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=13)]
        public System.DateTime Expiry {
            get {
                return this.expiryField;
            }
            set {
                this.expiryField = value;
                this.RaisePropertyChanged("Expiry");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpirySpecified {
            get {
                return this.expiryFieldSpecified;
            }
            set {
                this.expiryFieldSpecified = value;
                this.RaisePropertyChanged("ExpirySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public decimal Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
                this.RaisePropertyChanged("Duration");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DurationSpecified {
            get {
                return this.durationFieldSpecified;
            }
            set {
                this.durationFieldSpecified = value;
                this.RaisePropertyChanged("DurationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=15)]
        public System.DateTime ExpiryVestingPeriod {
            get {
                return this.expiryVestingPeriodField;
            }
            set {
                this.expiryVestingPeriodField = value;
                this.RaisePropertyChanged("ExpiryVestingPeriod");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpiryVestingPeriodSpecified {
            get {
                return this.expiryVestingPeriodFieldSpecified;
            }
            set {
                this.expiryVestingPeriodFieldSpecified = value;
                this.RaisePropertyChanged("ExpiryVestingPeriodSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public decimal ReductionIncomePercentage {
            get {
                return this.reductionIncomePercentageField;
            }
            set {
                this.reductionIncomePercentageField = value;
                this.RaisePropertyChanged("ReductionIncomePercentage");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReductionIncomePercentageSpecified {
            get {
                return this.reductionIncomePercentageFieldSpecified;
            }
            set {
                this.reductionIncomePercentageFieldSpecified = value;
                this.RaisePropertyChanged("ReductionIncomePercentageSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public decimal ReductionAssetPercentage {
            get {
                return this.reductionAssetPercentageField;
            }
            set {
                this.reductionAssetPercentageField = value;
                this.RaisePropertyChanged("ReductionAssetPercentage");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReductionAssetPercentageSpecified {
            get {
                return this.reductionAssetPercentageFieldSpecified;
            }
            set {
                this.reductionAssetPercentageFieldSpecified = value;
                this.RaisePropertyChanged("ReductionAssetPercentageSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=18)]
        public System.DateTime ExpiryBeforeReleaseVestingPeriod {
            get {
                return this.expiryBeforeReleaseVestingPeriodField;
            }
            set {
                this.expiryBeforeReleaseVestingPeriodField = value;
                this.RaisePropertyChanged("ExpiryBeforeReleaseVestingPeriod");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpiryBeforeReleaseVestingPeriodSpecified {
            get {
                return this.expiryBeforeReleaseVestingPeriodFieldSpecified;
            }
            set {
                this.expiryBeforeReleaseVestingPeriodFieldSpecified = value;
                this.RaisePropertyChanged("ExpiryBeforeReleaseVestingPeriodSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public decimal DurationVestingPeriod {
            get {
                return this.durationVestingPeriodField;
            }
            set {
                this.durationVestingPeriodField = value;
                this.RaisePropertyChanged("DurationVestingPeriod");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DurationVestingPeriodSpecified {
            get {
                return this.durationVestingPeriodFieldSpecified;
            }
            set {
                this.durationVestingPeriodFieldSpecified = value;
                this.RaisePropertyChanged("DurationVestingPeriodSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public decimal DurationObligationToReturn {
            get {
                return this.durationObligationToReturnField;
            }
            set {
                this.durationObligationToReturnField = value;
                this.RaisePropertyChanged("DurationObligationToReturn");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DurationObligationToReturnSpecified {
            get {
                return this.durationObligationToReturnFieldSpecified;
            }
            set {
                this.durationObligationToReturnFieldSpecified = value;
                this.RaisePropertyChanged("DurationObligationToReturnSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=21)]
        public System.DateTime Return {
            get {
                return this.returnField;
            }
            set {
                this.returnField = value;
                this.RaisePropertyChanged("Return");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReturnSpecified {
            get {
                return this.returnFieldSpecified;
            }
            set {
                this.returnFieldSpecified = value;
                this.RaisePropertyChanged("ReturnSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=22)]
        public System.DateTime Realization {
            get {
                return this.realizationField;
            }
            set {
                this.realizationField = value;
                this.RaisePropertyChanged("Realization");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RealizationSpecified {
            get {
                return this.realizationFieldSpecified;
            }
            set {
                this.realizationFieldSpecified = value;
                this.RaisePropertyChanged("RealizationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=23)]
        public System.DateTime StartVestingPeriod {
            get {
                return this.startVestingPeriodField;
            }
            set {
                this.startVestingPeriodField = value;
                this.RaisePropertyChanged("StartVestingPeriod");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartVestingPeriodSpecified {
            get {
                return this.startVestingPeriodFieldSpecified;
            }
            set {
                this.startVestingPeriodFieldSpecified = value;
                this.RaisePropertyChanged("StartVestingPeriodSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=24)]
        public System.DateTime EndVestingPeriod {
            get {
                return this.endVestingPeriodField;
            }
            set {
                this.endVestingPeriodField = value;
                this.RaisePropertyChanged("EndVestingPeriod");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndVestingPeriodSpecified {
            get {
                return this.endVestingPeriodFieldSpecified;
            }
            set {
                this.endVestingPeriodFieldSpecified = value;
                this.RaisePropertyChanged("EndVestingPeriodSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string RemarkVestingPeriod {
            get {
                return this.remarkVestingPeriodField;
            }
            set {
                this.remarkVestingPeriodField = value;
                this.RaisePropertyChanged("RemarkVestingPeriod");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=26)]
        public string NumberToCalculateIncome {
            get {
                return this.numberToCalculateIncomeField;
            }
            set {
                this.numberToCalculateIncomeField = value;
                this.RaisePropertyChanged("NumberToCalculateIncome");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=27)]
        public string NumberOfOwnerships {
            get {
                return this.numberOfOwnershipsField;
            }
            set {
                this.numberOfOwnershipsField = value;
                this.RaisePropertyChanged("NumberOfOwnerships");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string Currency {
            get {
                return this.currencyField;
            }
            set {
                this.currencyField = value;
                this.RaisePropertyChanged("Currency");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public decimal CurrencyRate {
            get {
                return this.currencyRateField;
            }
            set {
                this.currencyRateField = value;
                this.RaisePropertyChanged("CurrencyRate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CurrencyRateSpecified {
            get {
                return this.currencyRateFieldSpecified;
            }
            set {
                this.currencyRateFieldSpecified = value;
                this.RaisePropertyChanged("CurrencyRateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public decimal MarketValue {
            get {
                return this.marketValueField;
            }
            set {
                this.marketValueField = value;
                this.RaisePropertyChanged("MarketValue");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MarketValueSpecified {
            get {
                return this.marketValueFieldSpecified;
            }
            set {
                this.marketValueFieldSpecified = value;
                this.RaisePropertyChanged("MarketValueSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public decimal MarketValueFormula {
            get {
                return this.marketValueFormulaField;
            }
            set {
                this.marketValueFormulaField = value;
                this.RaisePropertyChanged("MarketValueFormula");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MarketValueFormulaSpecified {
            get {
                return this.marketValueFormulaFieldSpecified;
            }
            set {
                this.marketValueFormulaFieldSpecified = value;
                this.RaisePropertyChanged("MarketValueFormulaSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string Formula {
            get {
                return this.formulaField;
            }
            set {
                this.formulaField = value;
                this.RaisePropertyChanged("Formula");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public decimal ReducedMarketValue {
            get {
                return this.reducedMarketValueField;
            }
            set {
                this.reducedMarketValueField = value;
                this.RaisePropertyChanged("ReducedMarketValue");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReducedMarketValueSpecified {
            get {
                return this.reducedMarketValueFieldSpecified;
            }
            set {
                this.reducedMarketValueFieldSpecified = value;
                this.RaisePropertyChanged("ReducedMarketValueSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public decimal Price {
            get {
                return this.priceField;
            }
            set {
                this.priceField = value;
                this.RaisePropertyChanged("Price");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PriceSpecified {
            get {
                return this.priceFieldSpecified;
            }
            set {
                this.priceFieldSpecified = value;
                this.RaisePropertyChanged("PriceSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public decimal MonetaryValuesServicesPerShare {
            get {
                return this.monetaryValuesServicesPerShareField;
            }
            set {
                this.monetaryValuesServicesPerShareField = value;
                this.RaisePropertyChanged("MonetaryValuesServicesPerShare");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MonetaryValuesServicesPerShareSpecified {
            get {
                return this.monetaryValuesServicesPerShareFieldSpecified;
            }
            set {
                this.monetaryValuesServicesPerShareFieldSpecified = value;
                this.RaisePropertyChanged("MonetaryValuesServicesPerShareSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public decimal MonetaryValuesServicesTotal {
            get {
                return this.monetaryValuesServicesTotalField;
            }
            set {
                this.monetaryValuesServicesTotalField = value;
                this.RaisePropertyChanged("MonetaryValuesServicesTotal");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MonetaryValuesServicesTotalSpecified {
            get {
                return this.monetaryValuesServicesTotalFieldSpecified;
            }
            set {
                this.monetaryValuesServicesTotalFieldSpecified = value;
                this.RaisePropertyChanged("MonetaryValuesServicesTotalSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public decimal ReductionCosts {
            get {
                return this.reductionCostsField;
            }
            set {
                this.reductionCostsField = value;
                this.RaisePropertyChanged("ReductionCosts");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReductionCostsSpecified {
            get {
                return this.reductionCostsFieldSpecified;
            }
            set {
                this.reductionCostsFieldSpecified = value;
                this.RaisePropertyChanged("ReductionCostsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public string Workplace {
            get {
                return this.workplaceField;
            }
            set {
                this.workplaceField = value;
                this.RaisePropertyChanged("Workplace");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("WorkingDaysInCH-Emission-Vesting", DataType="integer", Order=39)]
        public string WorkingDaysInCHEmissionVesting {
            get {
                return this.workingDaysInCHEmissionVestingField;
            }
            set {
                this.workingDaysInCHEmissionVestingField = value;
                this.RaisePropertyChanged("WorkingDaysInCHEmissionVesting");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DaysEmission-Vesting", DataType="integer", Order=40)]
        public string DaysEmissionVesting {
            get {
                return this.daysEmissionVestingField;
            }
            set {
                this.daysEmissionVestingField = value;
                this.RaisePropertyChanged("DaysEmissionVesting");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PartInCH-Percentage", Order=41)]
        public decimal PartInCHPercentage {
            get {
                return this.partInCHPercentageField;
            }
            set {
                this.partInCHPercentageField = value;
                this.RaisePropertyChanged("PartInCHPercentage");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PartInCHPercentageSpecified {
            get {
                return this.partInCHPercentageFieldSpecified;
            }
            set {
                this.partInCHPercentageFieldSpecified = value;
                this.RaisePropertyChanged("PartInCHPercentageSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public decimal PartIncomeAbroad {
            get {
                return this.partIncomeAbroadField;
            }
            set {
                this.partIncomeAbroadField = value;
                this.RaisePropertyChanged("PartIncomeAbroad");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PartIncomeAbroadSpecified {
            get {
                return this.partIncomeAbroadFieldSpecified;
            }
            set {
                this.partIncomeAbroadFieldSpecified = value;
                this.RaisePropertyChanged("PartIncomeAbroadSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=43)]
        public decimal PartIncomeCH {
            get {
                return this.partIncomeCHField;
            }
            set {
                this.partIncomeCHField = value;
                this.RaisePropertyChanged("PartIncomeCH");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PartIncomeCHSpecified {
            get {
                return this.partIncomeCHFieldSpecified;
            }
            set {
                this.partIncomeCHFieldSpecified = value;
                this.RaisePropertyChanged("PartIncomeCHSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public Location3Type WorkplaceTimeOfRealisation {
            get {
                return this.workplaceTimeOfRealisationField;
            }
            set {
                this.workplaceTimeOfRealisationField = value;
                this.RaisePropertyChanged("WorkplaceTimeOfRealisation");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WorkplaceTimeOfRealisationSpecified {
            get {
                return this.workplaceTimeOfRealisationFieldSpecified;
            }
            set {
                this.workplaceTimeOfRealisationFieldSpecified = value;
                this.RaisePropertyChanged("WorkplaceTimeOfRealisationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public Location2Type ResidenceTimeOfRealisation {
            get {
                return this.residenceTimeOfRealisationField;
            }
            set {
                this.residenceTimeOfRealisationField = value;
                this.RaisePropertyChanged("ResidenceTimeOfRealisation");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResidenceTimeOfRealisationSpecified {
            get {
                return this.residenceTimeOfRealisationFieldSpecified;
            }
            set {
                this.residenceTimeOfRealisationFieldSpecified = value;
                this.RaisePropertyChanged("ResidenceTimeOfRealisationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=46)]
        public decimal DiverseDeduction {
            get {
                return this.diverseDeductionField;
            }
            set {
                this.diverseDeductionField = value;
                this.RaisePropertyChanged("DiverseDeduction");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DiverseDeductionSpecified {
            get {
                return this.diverseDeductionFieldSpecified;
            }
            set {
                this.diverseDeductionFieldSpecified = value;
                this.RaisePropertyChanged("DiverseDeductionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=47)]
        public OperationOwnershipRightType Operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
                this.RaisePropertyChanged("Operation");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperationSpecified {
            get {
                return this.operationFieldSpecified;
            }
            set {
                this.operationFieldSpecified = value;
                this.RaisePropertyChanged("OperationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=48)]
        public System.DateTime Confirmation {
            get {
                return this.confirmationField;
            }
            set {
                this.confirmationField = value;
                this.RaisePropertyChanged("Confirmation");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConfirmationSpecified {
            get {
                return this.confirmationFieldSpecified;
            }
            set {
                this.confirmationFieldSpecified = value;
                this.RaisePropertyChanged("ConfirmationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=49)]
        public string Company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
                this.RaisePropertyChanged("Company");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=50)]
        public string ConfirmationCompany {
            get {
                return this.confirmationCompanyField;
            }
            set {
                this.confirmationCompanyField = value;
                this.RaisePropertyChanged("ConfirmationCompany");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=51)]
        public string ConfirmationConcern {
            get {
                return this.confirmationConcernField;
            }
            set {
                this.confirmationConcernField = value;
                this.RaisePropertyChanged("ConfirmationConcern");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=52)]
        public string Contact {
            get {
                return this.contactField;
            }
            set {
                this.contactField = value;
                this.RaisePropertyChanged("Contact");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=53)]
        public string Phone {
            get {
                return this.phoneField;
            }
            set {
                this.phoneField = value;
                this.RaisePropertyChanged("Phone");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=54)]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
                this.RaisePropertyChanged("Email");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=55)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", IsNullable=false)]
        public NotificationType[] Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
                this.RaisePropertyChanged("Comment");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.2152")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class GrantType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.DateTime allowedField;
        
        private CantonAndEXType cantonField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=0)]
        public System.DateTime Allowed {
            get {
                return this.allowedField;
            }
            set {
                this.allowedField = value;
                this.RaisePropertyChanged("Allowed");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CantonAndEXType Canton {
            get {
                return this.cantonField;
            }
            set {
                this.cantonField = value;
                this.RaisePropertyChanged("Canton");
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

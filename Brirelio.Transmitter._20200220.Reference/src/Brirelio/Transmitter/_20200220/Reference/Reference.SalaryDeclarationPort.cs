namespace Brirelio.Transmitter._20200220.Reference {
    using System;
    
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    public enum SexType : int {
        
        F = 0,
        
        M = 1,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public enum StatisticProcessType : int {
        
        finished = 0,
        
        reject = 1,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    public enum TypeOfOwnershipType : int {
        
        staffShares = 0,
        
        publiclyTradedOptions = 1,
        
        otherOptions = 2,
        
        deferredBenefitsStaffShares = 3,
        
        fictitiousStaffShare = 4,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    public enum YesNoUnknownType : int {
        
        yes = 0,
        
        no = 1,
        
        unknown = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationService", ConfigurationName="SalaryDeclarationPort")]
    public interface SalaryDeclarationPort {
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(GalneLor.Lohn.Version_5_1.SalaryDeclarationFaultType), Action="", Name="SalaryDeclarationFault", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StateSuccessBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceTotalsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BVGLPPPeriodTotalsConsumerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FAKCAFCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AHVAVSCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TotalHoursAndLessonsOfWorkType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FormularRowBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DeclarationCategoryGeneralType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ParticularsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AddressWorkplaceType))]
        DeclareSalaryResponse DeclareSalary(DeclareSalaryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<SoapMessage> DeclareSalaryAsync(DeclareSalaryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(GalneLor.Lohn.Version_5_1.SalaryDeclarationFaultType), Action="", Name="SalaryDeclarationFault", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StateSuccessBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceTotalsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BVGLPPPeriodTotalsConsumerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FAKCAFCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AHVAVSCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TotalHoursAndLessonsOfWorkType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FormularRowBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DeclarationCategoryGeneralType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ParticularsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AddressWorkplaceType))]
        GetStatusFromDeclareSalaryResponse GetStatusFromDeclareSalary(GetStatusFromDeclareSalaryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<SoapMessage> GetStatusFromDeclareSalaryAsync(GetStatusFromDeclareSalaryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(GalneLor.Lohn.Version_5_1.SalaryDeclarationFaultType), Action="", Name="SalaryDeclarationFault", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StateSuccessBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceTotalsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BVGLPPPeriodTotalsConsumerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FAKCAFCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AHVAVSCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TotalHoursAndLessonsOfWorkType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FormularRowBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DeclarationCategoryGeneralType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ParticularsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AddressWorkplaceType))]
        GetResultFromDeclareSalaryResponse GetResultFromDeclareSalary(GetResultFromDeclareSalaryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<SoapMessage> GetResultFromDeclareSalaryAsync(GetResultFromDeclareSalaryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(GalneLor.Lohn.Version_5_1.SalaryDeclarationFaultType), Action="", Name="SalaryDeclarationFault", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StateSuccessBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceTotalsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BVGLPPPeriodTotalsConsumerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FAKCAFCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AHVAVSCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TotalHoursAndLessonsOfWorkType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FormularRowBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DeclarationCategoryGeneralType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ParticularsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AddressWorkplaceType))]
        DeclareMonthTotalResponse DeclareMonthTotal(DeclareMonthTotalRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<SoapMessage> DeclareMonthTotalAsync(DeclareMonthTotalRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(GalneLor.Lohn.Version_5_1.SalaryDeclarationFaultType), Action="", Name="SalaryDeclarationFault", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StateSuccessBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceTotalsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BVGLPPPeriodTotalsConsumerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FAKCAFCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AHVAVSCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TotalHoursAndLessonsOfWorkType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FormularRowBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DeclarationCategoryGeneralType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ParticularsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AddressWorkplaceType))]
        GetStatusFromDeclareMonthTotalResponse GetStatusFromDeclareMonthTotal(GetStatusFromDeclareMonthTotalRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<SoapMessage> GetStatusFromDeclareMonthTotalAsync(GetStatusFromDeclareMonthTotalRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(GalneLor.Lohn.Version_5_1.SalaryDeclarationFaultType), Action="", Name="SalaryDeclarationFault", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StateSuccessBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceTotalsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BVGLPPPeriodTotalsConsumerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FAKCAFCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AHVAVSCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TotalHoursAndLessonsOfWorkType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FormularRowBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DeclarationCategoryGeneralType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ParticularsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AddressWorkplaceType))]
        GetResultFromDeclareMonthTotalResponse GetResultFromDeclareMonthTotal(GetResultFromDeclareMonthTotalRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<SoapMessage> GetResultFromDeclareMonthTotalAsync(GetResultFromDeclareMonthTotalRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(GalneLor.Lohn.Version_5_1.SalaryDeclarationFaultType), Action="", Name="SalaryDeclarationFault", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StateSuccessBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceTotalsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BVGLPPPeriodTotalsConsumerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FAKCAFCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AHVAVSCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TotalHoursAndLessonsOfWorkType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FormularRowBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DeclarationCategoryGeneralType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ParticularsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AddressWorkplaceType))]
        GetDialogResponse GetDialog(GetDialogRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<SoapMessage> GetDialogAsync(GetDialogRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(GalneLor.Lohn.Version_5_1.SalaryDeclarationFaultType), Action="", Name="SalaryDeclarationFault", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StateSuccessBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceTotalsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BVGLPPPeriodTotalsConsumerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FAKCAFCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AHVAVSCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TotalHoursAndLessonsOfWorkType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FormularRowBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DeclarationCategoryGeneralType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ParticularsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AddressWorkplaceType))]
        ReplyDialogResponse ReplyDialog(ReplyDialogRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<SoapMessage> ReplyDialogAsync(ReplyDialogRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StateSuccessBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceTotalsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BVGLPPPeriodTotalsConsumerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FAKCAFCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AHVAVSCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TotalHoursAndLessonsOfWorkType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FormularRowBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DeclarationCategoryGeneralType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ParticularsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AddressWorkplaceType))]
        PingResponse Ping(PingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<SoapMessage> PingAsync(PingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StoryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StateSuccessBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceTotalsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BVGLPPPeriodTotalsConsumerType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaxAtSourceCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FAKCAFCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AHVAVSCustomerIdentificationBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TotalHoursAndLessonsOfWorkType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FormularRowBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DeclarationCategoryGeneralType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ParticularsBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AddressWorkplaceType))]
        CheckInteroperabilityResponse CheckInteroperability(CheckInteroperabilityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        System.Threading.Tasks.Task<SoapMessage> CheckInteroperabilityAsync(CheckInteroperabilityRequest request);
    }
}

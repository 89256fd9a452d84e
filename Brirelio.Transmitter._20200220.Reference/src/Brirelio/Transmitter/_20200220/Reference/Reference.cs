namespace Brirelio.Transmitter._20200220.Reference {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckInteroperability", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("CheckInteroperability", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes")]
    public class CheckInteroperabilityRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public UserAgentType UserAgent;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public string UmlautString;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public decimal FirstOperand;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public decimal SecondOperand;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public System.DateTime SystemDateTime;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public string MonitoringID;
        
        public CheckInteroperabilityRequest() {
        }
        
        public CheckInteroperabilityRequest(UserAgentType UserAgent, string UmlautString, decimal FirstOperand, decimal SecondOperand, System.DateTime SystemDateTime, string MonitoringID) {
            this.UserAgent = UserAgent;
            this.UmlautString = UmlautString;
            this.FirstOperand = FirstOperand;
            this.SecondOperand = SecondOperand;
            this.SystemDateTime = SystemDateTime;
            this.MonitoringID = MonitoringID;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckInteroperabilityResponse", WrapperNamespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsWrapped=true)]
    [System.Xml.Serialization.XmlRootAttribute("CheckInteroperabilityResponse", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsNullable=false)]
    public class CheckInteroperabilityResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public UserAgentType UserAgent;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public bool UmlautStringIsCorrect;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public bool FirstOperandIsCorrect;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public string UmlautString;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public decimal AdditionResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public decimal SubtractionResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
        public System.DateTime SystemDateTime;
        
        public CheckInteroperabilityResponse() {
        }
        
        public CheckInteroperabilityResponse(UserAgentType UserAgent, bool UmlautStringIsCorrect, bool FirstOperandIsCorrect, string UmlautString, decimal AdditionResult, decimal SubtractionResult, System.DateTime SystemDateTime) {
            this.UserAgent = UserAgent;
            this.UmlautStringIsCorrect = UmlautStringIsCorrect;
            this.FirstOperandIsCorrect = FirstOperandIsCorrect;
            this.UmlautString = UmlautString;
            this.AdditionResult = AdditionResult;
            this.SubtractionResult = SubtractionResult;
            this.SystemDateTime = SystemDateTime;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SalaryDeclarationPortClient : System.ServiceModel.ClientBase<Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort>, Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort {
        
        public SalaryDeclarationPortClient() {
        }

#if NETFRAMEWORK // endpoint configuration by name (app.config) exists only in the .NET Framework client
        public SalaryDeclarationPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SalaryDeclarationPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SalaryDeclarationPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
#endif

        public SalaryDeclarationPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Brirelio.Transmitter._20200220.Reference.DeclareSalaryResponse Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort.DeclareSalary(Brirelio.Transmitter._20200220.Reference.DeclareSalaryRequest request) {
            return base.Channel.DeclareSalary(request);
        }
        
        public GalneLor.Lohn.Version_5_1.ResponseContextType DeclareSalary(GalneLor.Lohn.Version_5_1.RequestContextType RequestContext, GalneLor.Lohn.Version_5_1.JobType Job, GalneLor.Lohn.Version_5_1.SubstitutionType Substitution, GalneLor.Lohn.Version_5_1.SalaryDeclarationType SalaryDeclaration, out string JobKey) {
            Brirelio.Transmitter._20200220.Reference.DeclareSalaryRequest inValue = new Brirelio.Transmitter._20200220.Reference.DeclareSalaryRequest();
            inValue.RequestContext = RequestContext;
            inValue.Job = Job;
            inValue.Substitution = Substitution;
            inValue.SalaryDeclaration = SalaryDeclaration;
            Brirelio.Transmitter._20200220.Reference.DeclareSalaryResponse retVal = ((Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort)(this)).DeclareSalary(inValue);
            JobKey = retVal.JobKey;
            return retVal.ResponseContext;
        }
        
        public System.Threading.Tasks.Task<SoapMessage> DeclareSalaryAsync(Brirelio.Transmitter._20200220.Reference.DeclareSalaryRequest request) {
            return base.Channel.DeclareSalaryAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Brirelio.Transmitter._20200220.Reference.GetStatusFromDeclareSalaryResponse Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort.GetStatusFromDeclareSalary(Brirelio.Transmitter._20200220.Reference.GetStatusFromDeclareSalaryRequest request) {
            return base.Channel.GetStatusFromDeclareSalary(request);
        }
        
        public GalneLor.Lohn.Version_5_1.ResponseContextType GetStatusFromDeclareSalary(GalneLor.Lohn.Version_5_1.RequestContextType RequestContext, string JobKey, out GalneLor.Lohn.Version_5_1.PlausibilityStateType PlausibilityState, out bool JobFinished) {
            Brirelio.Transmitter._20200220.Reference.GetStatusFromDeclareSalaryRequest inValue = new Brirelio.Transmitter._20200220.Reference.GetStatusFromDeclareSalaryRequest();
            inValue.RequestContext = RequestContext;
            inValue.JobKey = JobKey;
            Brirelio.Transmitter._20200220.Reference.GetStatusFromDeclareSalaryResponse retVal = ((Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort)(this)).GetStatusFromDeclareSalary(inValue);
            PlausibilityState = retVal.PlausibilityState;
            JobFinished = retVal.JobFinished;
            return retVal.ResponseContext;
        }
        
        public System.Threading.Tasks.Task<SoapMessage> GetStatusFromDeclareSalaryAsync(Brirelio.Transmitter._20200220.Reference.GetStatusFromDeclareSalaryRequest request) {
            return base.Channel.GetStatusFromDeclareSalaryAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Brirelio.Transmitter._20200220.Reference.GetResultFromDeclareSalaryResponse Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort.GetResultFromDeclareSalary(Brirelio.Transmitter._20200220.Reference.GetResultFromDeclareSalaryRequest request) {
            return base.Channel.GetResultFromDeclareSalary(request);
        }
        
        public GalneLor.Lohn.Version_5_1.ResponseContextType GetResultFromDeclareSalary(GalneLor.Lohn.Version_5_1.RequestContextType RequestContext, GalneLor.Lohn.Version_5_1.DomainIdentificationType Domain, out GalneLor.Lohn.Version_5_1.SalaryResultType SalaryResult) {
            Brirelio.Transmitter._20200220.Reference.GetResultFromDeclareSalaryRequest inValue = new Brirelio.Transmitter._20200220.Reference.GetResultFromDeclareSalaryRequest();
            inValue.RequestContext = RequestContext;
            inValue.Domain = Domain;
            Brirelio.Transmitter._20200220.Reference.GetResultFromDeclareSalaryResponse retVal = ((Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort)(this)).GetResultFromDeclareSalary(inValue);
            SalaryResult = retVal.SalaryResult;
            return retVal.ResponseContext;
        }
        
        public System.Threading.Tasks.Task<SoapMessage> GetResultFromDeclareSalaryAsync(Brirelio.Transmitter._20200220.Reference.GetResultFromDeclareSalaryRequest request) {
            return base.Channel.GetResultFromDeclareSalaryAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Brirelio.Transmitter._20200220.Reference.DeclareMonthTotalResponse Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort.DeclareMonthTotal(Brirelio.Transmitter._20200220.Reference.DeclareMonthTotalRequest request) {
            return base.Channel.DeclareMonthTotal(request);
        }
        
        public GalneLor.Lohn.Version_5_1.ResponseContextType DeclareMonthTotal(GalneLor.Lohn.Version_5_1.RequestContextType RequestContext, GalneLor.Lohn.Version_5_1.JobDeclareMonthTotalType JobMonthTotal, GalneLor.Lohn.Version_5_1.SubstitutionType Substitution, GalneLor.Lohn.Version_5_1.MonthTotalDeclarationType MonthTotalDeclaration, out string JobKey) {
            Brirelio.Transmitter._20200220.Reference.DeclareMonthTotalRequest inValue = new Brirelio.Transmitter._20200220.Reference.DeclareMonthTotalRequest();
            inValue.RequestContext = RequestContext;
            inValue.JobMonthTotal = JobMonthTotal;
            inValue.Substitution = Substitution;
            inValue.MonthTotalDeclaration = MonthTotalDeclaration;
            Brirelio.Transmitter._20200220.Reference.DeclareMonthTotalResponse retVal = ((Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort)(this)).DeclareMonthTotal(inValue);
            JobKey = retVal.JobKey;
            return retVal.ResponseContext;
        }
        
        public System.Threading.Tasks.Task<SoapMessage> DeclareMonthTotalAsync(Brirelio.Transmitter._20200220.Reference.DeclareMonthTotalRequest request) {
            return base.Channel.DeclareMonthTotalAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Brirelio.Transmitter._20200220.Reference.GetStatusFromDeclareMonthTotalResponse Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort.GetStatusFromDeclareMonthTotal(Brirelio.Transmitter._20200220.Reference.GetStatusFromDeclareMonthTotalRequest request) {
            return base.Channel.GetStatusFromDeclareMonthTotal(request);
        }
        
        public GalneLor.Lohn.Version_5_1.ResponseContextType GetStatusFromDeclareMonthTotal(GalneLor.Lohn.Version_5_1.RequestContextType RequestContext, string JobKey, out GalneLor.Lohn.Version_5_1.DeclareMonthTotalPlausibilityStateType PlausibilityStateMonthTotal, out bool JobFinished) {
            Brirelio.Transmitter._20200220.Reference.GetStatusFromDeclareMonthTotalRequest inValue = new Brirelio.Transmitter._20200220.Reference.GetStatusFromDeclareMonthTotalRequest();
            inValue.RequestContext = RequestContext;
            inValue.JobKey = JobKey;
            Brirelio.Transmitter._20200220.Reference.GetStatusFromDeclareMonthTotalResponse retVal = ((Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort)(this)).GetStatusFromDeclareMonthTotal(inValue);
            PlausibilityStateMonthTotal = retVal.PlausibilityStateMonthTotal;
            JobFinished = retVal.JobFinished;
            return retVal.ResponseContext;
        }
        
        public System.Threading.Tasks.Task<SoapMessage> GetStatusFromDeclareMonthTotalAsync(Brirelio.Transmitter._20200220.Reference.GetStatusFromDeclareMonthTotalRequest request) {
            return base.Channel.GetStatusFromDeclareMonthTotalAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Brirelio.Transmitter._20200220.Reference.GetResultFromDeclareMonthTotalResponse Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort.GetResultFromDeclareMonthTotal(Brirelio.Transmitter._20200220.Reference.GetResultFromDeclareMonthTotalRequest request) {
            return base.Channel.GetResultFromDeclareMonthTotal(request);
        }
        
        public GalneLor.Lohn.Version_5_1.ResponseContextType GetResultFromDeclareMonthTotal(GalneLor.Lohn.Version_5_1.RequestContextType RequestContext, GalneLor.Lohn.Version_5_1.DeclareMonthTotalDomainIdentificationType DomainMonthTotal, out GalneLor.Lohn.Version_5_1.DeclareMonthTotalSalaryResultType SalaryResultMonthTotal) {
            Brirelio.Transmitter._20200220.Reference.GetResultFromDeclareMonthTotalRequest inValue = new Brirelio.Transmitter._20200220.Reference.GetResultFromDeclareMonthTotalRequest();
            inValue.RequestContext = RequestContext;
            inValue.DomainMonthTotal = DomainMonthTotal;
            Brirelio.Transmitter._20200220.Reference.GetResultFromDeclareMonthTotalResponse retVal = ((Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort)(this)).GetResultFromDeclareMonthTotal(inValue);
            SalaryResultMonthTotal = retVal.SalaryResultMonthTotal;
            return retVal.ResponseContext;
        }
        
        public System.Threading.Tasks.Task<SoapMessage> GetResultFromDeclareMonthTotalAsync(Brirelio.Transmitter._20200220.Reference.GetResultFromDeclareMonthTotalRequest request) {
            return base.Channel.GetResultFromDeclareMonthTotalAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Brirelio.Transmitter._20200220.Reference.GetDialogResponse Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort.GetDialog(Brirelio.Transmitter._20200220.Reference.GetDialogRequest request) {
            return base.Channel.GetDialog(request);
        }
        
        public GalneLor.Lohn.Version_5_1.ResponseContextType GetDialog(GalneLor.Lohn.Version_5_1.RequestContextType RequestContext, GalneLor.Lohn.Version_5_1.DomainIdentificationType Domain, out GalneLor.Lohn.Version_5_1.DialogType Dialog) {
            Brirelio.Transmitter._20200220.Reference.GetDialogRequest inValue = new Brirelio.Transmitter._20200220.Reference.GetDialogRequest();
            inValue.RequestContext = RequestContext;
            inValue.Domain = Domain;
            Brirelio.Transmitter._20200220.Reference.GetDialogResponse retVal = ((Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort)(this)).GetDialog(inValue);
            Dialog = retVal.Dialog;
            return retVal.ResponseContext;
        }
        
        public System.Threading.Tasks.Task<SoapMessage> GetDialogAsync(Brirelio.Transmitter._20200220.Reference.GetDialogRequest request) {
            return base.Channel.GetDialogAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Brirelio.Transmitter._20200220.Reference.ReplyDialogResponse Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort.ReplyDialog(Brirelio.Transmitter._20200220.Reference.ReplyDialogRequest request) {
            return base.Channel.ReplyDialog(request);
        }
        
        public GalneLor.Lohn.Version_5_1.ResponseContextType ReplyDialog(GalneLor.Lohn.Version_5_1.RequestContextType RequestContext, GalneLor.Lohn.Version_5_1.DomainIdentificationType Domain, GalneLor.Lohn.Version_5_1.DialogMessageType[] DialogMessages, out GalneLor.Lohn.Version_5_1.DialogType Dialog) {
            Brirelio.Transmitter._20200220.Reference.ReplyDialogRequest inValue = new Brirelio.Transmitter._20200220.Reference.ReplyDialogRequest();
            inValue.RequestContext = RequestContext;
            inValue.Domain = Domain;
            inValue.DialogMessages = DialogMessages;
            Brirelio.Transmitter._20200220.Reference.ReplyDialogResponse retVal = ((Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort)(this)).ReplyDialog(inValue);
            Dialog = retVal.Dialog;
            return retVal.ResponseContext;
        }
        
        public System.Threading.Tasks.Task<SoapMessage> ReplyDialogAsync(Brirelio.Transmitter._20200220.Reference.ReplyDialogRequest request) {
            return base.Channel.ReplyDialogAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Brirelio.Transmitter._20200220.Reference.PingResponse Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort.Ping(Brirelio.Transmitter._20200220.Reference.PingRequest request) {
            return base.Channel.Ping(request);
        }
        
        public void Ping(ref Brirelio.Transmitter._20200220.Reference.UserAgentType UserAgent, ref System.DateTime SystemDateTime, string MonitoringID) {
            Brirelio.Transmitter._20200220.Reference.PingRequest inValue = new Brirelio.Transmitter._20200220.Reference.PingRequest();
            inValue.UserAgent = UserAgent;
            inValue.SystemDateTime = SystemDateTime;
            inValue.MonitoringID = MonitoringID;
            Brirelio.Transmitter._20200220.Reference.PingResponse retVal = ((Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort)(this)).Ping(inValue);
            UserAgent = retVal.UserAgent;
            SystemDateTime = retVal.SystemDateTime;
        }
        
        public System.Threading.Tasks.Task<SoapMessage> PingAsync(Brirelio.Transmitter._20200220.Reference.PingRequest request) {
            return base.Channel.PingAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Brirelio.Transmitter._20200220.Reference.CheckInteroperabilityResponse Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort.CheckInteroperability(Brirelio.Transmitter._20200220.Reference.CheckInteroperabilityRequest request) {
            return base.Channel.CheckInteroperability(request);
        }
        
        public bool CheckInteroperability(ref Brirelio.Transmitter._20200220.Reference.UserAgentType UserAgent, ref string UmlautString, decimal FirstOperand, decimal SecondOperand, ref System.DateTime SystemDateTime, string MonitoringID, out bool FirstOperandIsCorrect, out decimal AdditionResult, out decimal SubtractionResult) {
            Brirelio.Transmitter._20200220.Reference.CheckInteroperabilityRequest inValue = new Brirelio.Transmitter._20200220.Reference.CheckInteroperabilityRequest();
            inValue.UserAgent = UserAgent;
            inValue.UmlautString = UmlautString;
            inValue.FirstOperand = FirstOperand;
            inValue.SecondOperand = SecondOperand;
            inValue.SystemDateTime = SystemDateTime;
            inValue.MonitoringID = MonitoringID;
            Brirelio.Transmitter._20200220.Reference.CheckInteroperabilityResponse retVal = ((Brirelio.Transmitter._20200220.Reference.SalaryDeclarationPort)(this)).CheckInteroperability(inValue);
            UserAgent = retVal.UserAgent;
            FirstOperandIsCorrect = retVal.FirstOperandIsCorrect;
            UmlautString = retVal.UmlautString;
            AdditionResult = retVal.AdditionResult;
            SubtractionResult = retVal.SubtractionResult;
            SystemDateTime = retVal.SystemDateTime;
            return retVal.UmlautStringIsCorrect;
        }
        
        public System.Threading.Tasks.Task<SoapMessage> CheckInteroperabilityAsync(Brirelio.Transmitter._20200220.Reference.CheckInteroperabilityRequest request) {
            return base.Channel.CheckInteroperabilityAsync(request);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="BVG-LPP-DeclarationCategoryReasonEntryType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Serializable()]
    public enum BVGLPPDeclarationCategoryReasonEntryType {
        
        entryCompany,
        
        interruptionOfEmployment,
        
        others,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="BVG-LPP-DeclarationCategoryReasonMutationType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Serializable()]
    public enum BVGLPPDeclarationCategoryReasonMutationType {
        
        changeSalary,
        
        activityRate,
        
        [System.Xml.Serialization.XmlEnumAttribute("changeBVG-LPP-Code")]
        changeBVGLPPCode,
        
        residence,
        
        others,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="BVG-LPP-DeclarationCategoryReasonWithdrawalType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Serializable()]
    public enum BVGLPPDeclarationCategoryReasonWithdrawalType {
        
        withdrawalCompany,
        
        retirement,
        
        interruptionOfEmployment,
        
        others,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="BVG-LPP-ProcessType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Serializable()]
    public enum BVGLPPProcessType {
        
        finished,
        
        provisional,
        
        reject,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.Serializable()]
    public enum CantonAddressType {
        
        AG,
        
        AI,
        
        AR,
        
        BE,
        
        BL,
        
        BS,
        
        FR,
        
        GE,
        
        GL,
        
        GR,
        
        JU,
        
        LU,
        
        NE,
        
        NW,
        
        OW,
        
        SG,
        
        SH,
        
        SO,
        
        SZ,
        
        TG,
        
        TI,
        
        UR,
        
        VD,
        
        VS,
        
        ZG,
        
        ZH,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.Serializable()]
    public enum CantonAndEXType {
        
        AG,
        
        AI,
        
        AR,
        
        BE,
        
        BL,
        
        BS,
        
        FR,
        
        GE,
        
        GL,
        
        GR,
        
        JU,
        
        LU,
        
        NE,
        
        NW,
        
        OW,
        
        SG,
        
        SH,
        
        SO,
        
        SZ,
        
        TG,
        
        TI,
        
        UR,
        
        VD,
        
        VS,
        
        ZG,
        
        ZH,
        
        EX,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.Serializable()]
    public enum CategoryPredefinedType {
        
        HEN,
        
        HEY,
        
        MEN,
        
        MEY,
        
        NON,
        
        NOY,
        
        SFN,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.Serializable()]
    public enum CivilStatusType {
        
        unknown,
        
        single,
        
        married,
        
        widowed,
        
        divorced,
        
        separated,
        
        registeredPartnership,
        
        partnershipDissolvedByLaw,
        
        partnershipDissolvedByDeath,
        
        partnershipDissolvedByDeclarationOfLost,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Serializable()]
    public enum DeclarationCategoryReasonEntryType {
        
        entryCompany,
        
        cantonChange,
        
        others,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Serializable()]
    public enum DeclarationCategoryReasonMutationType {
        
        civilstate,
        
        partnerWork,
        
        partnerWorkplaceChangeCHAbroad,
        
        residence,
        
        childrenDeduction,
        
        churchTax,
        
        others,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Serializable()]
    public enum DeclarationCategoryReasonWithdrawalType {
        
        withdrawalCompany,
        
        naturalization,
        
        [System.Xml.Serialization.XmlEnumAttribute("settled-C")]
        settledC,
        
        cantonChange,
        
        others,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Serializable()]
    public enum DegreeOfRelationshipType {
        
        unknown,
        
        unrelated,
        
        OwnerWife,
        
        OwnerHusband,
        
        OwnerBloodRelation,
        
        OwnerSiblings,
        
        OwnerFosterChild,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Serializable()]
    public enum DenominationType {
        
        romanCatholic,
        
        christianCatholic,
        
        reformedEvangelical,
        
        jewishCommunity,
        
        otherOrNone,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Serializable()]
    public enum EducationType {
        
        universityMaster,
        
        universityBachelor,
        
        higherEducationMaster,
        
        higherEducationBachelor,
        
        higherVocEducation,
        
        higherVocEducationMaster,
        
        higherVocEducationBachelor,
        
        teacherCertificate,
        
        universityEntranceCertificate,
        
        vocEducationCompl,
        
        enterpriseEducation,
        
        mandatorySchoolOnly,
        
        doctorate,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Serializable()]
    public enum EmploymentHourlyContractType {
        
        indefiniteSalaryHrs,
        
        fixedSalaryHrs,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Serializable()]
    public enum EmploymentMonthlyContractType {
        
        indefiniteSalaryMth,
        
        indefiniteSalaryMthAWT,
        
        fixedSalaryMth,
        
        apprentice,
        
        internshipContract,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Serializable()]
    public enum EmploymentNoTimeConstraintContractType {
        
        indefiniteSalaryNoTimeConstraint,
        
        fixedSalaryNoTimeConstraint,
        
        administrativeBoard,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.Serializable()]
    public enum EmptySimpleType {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FAK-CAF-DeclarationCategoryReasonWithdrawalType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
    [System.Serializable()]
    public enum FAKCAFDeclarationCategoryReasonWithdrawalType {
        
        withdrawalCompany,
        
        cantonChange,
        
        others,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common")]
    [System.Serializable()]
    public enum FaultCodeType {
        
        NOT_accepted,
        
        NOT_plausible,
        
        NOT_valid,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IncludeInSchema=false)]
    [System.Serializable()]
    public enum ItemChoiceType {
        
        [System.Xml.Serialization.XmlEnumAttribute("BUR-REE-Number")]
        BURREENumber,
        
        InHouseID,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IncludeInSchema=false)]
    [System.Serializable()]
    public enum ItemChoiceType1 {
        
        WeeklyHours,
        
        WeeklyHoursAndLessons,
        
        WeeklyLessons,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", IncludeInSchema=false)]
    [System.Serializable()]
    public enum ItemChoiceType10 {
        
        Error,
        
        Ignored,
        
        Processing,
        
        Success,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.4084.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer", IncludeInSchema=false)]
    [System.Serializable()]
    public enum ItemChoiceType11 {
        
        [System.Xml.Serialization.XmlEnumAttribute("AHV-AVS-Identification")]
        AHVAVSIdentification,
        
        [System.Xml.Serialization.XmlEnumAttribute("BVG-LPP-Identification")]
        BVGLPPIdentification,
        
        [System.Xml.Serialization.XmlEnumAttribute("FAK-CAF-Identification")]
        FAKCAFIdentification,
        
        [System.Xml.Serialization.XmlEnumAttribute("KTG-AMC-Identification")]
        KTGAMCIdentification,
        
        StatisticIdentification,
        
        TaxAtSourceIdentification,
        
        TaxCrossborderIdentification,
        
        TaxIdentification,
        
        [System.Xml.Serialization.XmlEnumAttribute("UVG-LAA-Identification")]
        UVGLAAIdentification,
        
        [System.Xml.Serialization.XmlEnumAttribute("UVGZ-LAAC-Identification")]
        UVGZLAACIdentification,
        
        UnemploymentCertificateIdentification,
    }
}

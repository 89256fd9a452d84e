namespace Brirelio.Transmitter._20130514.Reference {
    /// <summary>
    /// WCF client for SalaryDeclarationPort. Each operation appears twice: an explicit interface
    /// member that passes a whole request message to the channel, and a public overload that builds
    /// that message from separate arguments and unpacks the reply into out parameters. ClientBase
    /// opens the channel on first use. Once a call faults the channel, this instance cannot be
    /// reused and must be aborted and replaced.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class SalaryDeclarationPortClient : System.ServiceModel.ClientBase<SalaryDeclarationPort>, SalaryDeclarationPort {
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

        /// <summary>
        /// The binding and address are given directly, so no endpoint configuration is read.
        /// </summary>
        public SalaryDeclarationPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        DeclareSalaryResponse SalaryDeclarationPort.DeclareSalary(DeclareSalaryRequest request) {
            return base.Channel.DeclareSalary(request);
        }

        public ResponseContextType DeclareSalary(RequestContextType RequestContext, JobType Job, SubstitutionType Substitution, SalaryDeclarationType SalaryDeclaration, out string JobKey) {
            DeclareSalaryRequest inValue = new DeclareSalaryRequest();
            inValue.RequestContext = RequestContext;
            inValue.Job = Job;
            inValue.Substitution = Substitution;
            inValue.SalaryDeclaration = SalaryDeclaration;
            // The cast selects the explicit interface member. The public overloads never touch the
            // channel themselves; every call goes through that member.
            DeclareSalaryResponse retVal = ((SalaryDeclarationPort)(this)).DeclareSalary(inValue);
            // This is the key GetStatusFromDeclareSalary takes. It is null if the reply has no
            // JobKey element.
            JobKey = retVal.JobKey;
            return retVal.ResponseContext;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetStatusFromDeclareSalaryResponse SalaryDeclarationPort.GetStatusFromDeclareSalary(GetStatusFromDeclareSalaryRequest request) {
            return base.Channel.GetStatusFromDeclareSalary(request);
        }

        public ResponseContextType GetStatusFromDeclareSalary(RequestContextType RequestContext, string JobKey, out PlausibilityStateType PlausibilityState, out bool JobFinished) {
            GetStatusFromDeclareSalaryRequest inValue = new GetStatusFromDeclareSalaryRequest();
            inValue.RequestContext = RequestContext;
            inValue.JobKey = JobKey;
            GetStatusFromDeclareSalaryResponse retVal = ((SalaryDeclarationPort)(this)).GetStatusFromDeclareSalary(inValue);
            PlausibilityState = retVal.PlausibilityState;
            // A reply without a JobFinished element deserializes as false, so it reads as an
            // unfinished job rather than as an error.
            JobFinished = retVal.JobFinished;
            return retVal.ResponseContext;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetResultFromDeclareSalaryResponse SalaryDeclarationPort.GetResultFromDeclareSalary(GetResultFromDeclareSalaryRequest request) {
            return base.Channel.GetResultFromDeclareSalary(request);
        }

        public ResponseContextType GetResultFromDeclareSalary(RequestContextType RequestContext, DomainIdentificationType Domain, out SalaryResultType SalaryResult) {
            GetResultFromDeclareSalaryRequest inValue = new GetResultFromDeclareSalaryRequest();
            inValue.RequestContext = RequestContext;
            inValue.Domain = Domain;
            GetResultFromDeclareSalaryResponse retVal = ((SalaryDeclarationPort)(this)).GetResultFromDeclareSalary(inValue);
            SalaryResult = retVal.SalaryResult;
            return retVal.ResponseContext;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        SynchronizeContractResponse SalaryDeclarationPort.SynchronizeContract(SynchronizeContractRequest request) {
            return base.Channel.SynchronizeContract(request);
        }

        public ResponseContextType SynchronizeContract(RequestContextType RequestContext, JobType Job, SubstitutionType Substitution, SalaryDeclarationType SalaryDeclaration, out string JobKey) {
            SynchronizeContractRequest inValue = new SynchronizeContractRequest();
            inValue.RequestContext = RequestContext;
            inValue.Job = Job;
            inValue.Substitution = Substitution;
            inValue.SalaryDeclaration = SalaryDeclaration;
            SynchronizeContractResponse retVal = ((SalaryDeclarationPort)(this)).SynchronizeContract(inValue);
            JobKey = retVal.JobKey;
            return retVal.ResponseContext;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetStatusFromSynchronizeContractResponse SalaryDeclarationPort.GetStatusFromSynchronizeContract(GetStatusFromSynchronizeContractRequest request) {
            return base.Channel.GetStatusFromSynchronizeContract(request);
        }

        /// <summary>
        /// This is the same polling call as GetStatusFromDeclareSalary, but it takes the JobKey
        /// returned by SynchronizeContract.
        /// </summary>
        public ResponseContextType GetStatusFromSynchronizeContract(RequestContextType RequestContext, string JobKey, out PlausibilityStateType PlausibilityState, out bool JobFinished) {
            GetStatusFromSynchronizeContractRequest inValue = new GetStatusFromSynchronizeContractRequest();
            inValue.RequestContext = RequestContext;
            inValue.JobKey = JobKey;
            GetStatusFromSynchronizeContractResponse retVal = ((SalaryDeclarationPort)(this)).GetStatusFromSynchronizeContract(inValue);
            PlausibilityState = retVal.PlausibilityState;
            JobFinished = retVal.JobFinished;
            return retVal.ResponseContext;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetResultFromSynchronizeContractResponse SalaryDeclarationPort.GetResultFromSynchronizeContract(GetResultFromSynchronizeContractRequest request) {
            return base.Channel.GetResultFromSynchronizeContract(request);
        }

        public ResponseContextType GetResultFromSynchronizeContract(RequestContextType RequestContext, DomainIdentificationType Domain, out SalaryResultType SalaryResult) {
            GetResultFromSynchronizeContractRequest inValue = new GetResultFromSynchronizeContractRequest();
            inValue.RequestContext = RequestContext;
            inValue.Domain = Domain;
            GetResultFromSynchronizeContractResponse retVal = ((SalaryDeclarationPort)(this)).GetResultFromSynchronizeContract(inValue);
            SalaryResult = retVal.SalaryResult;
            return retVal.ResponseContext;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        PingResponse SalaryDeclarationPort.Ping(PingRequest request) {
            return base.Channel.Ping(request);
        }

        /// <summary>
        /// The argument is overwritten with the time from the reply, so keep a copy beforehand if
        /// the two are to be compared.
        /// </summary>
        public void Ping(ref System.DateTime SystemDateTime) {
            PingRequest inValue = new PingRequest();
            inValue.SystemDateTime = SystemDateTime;
            PingResponse retVal = ((SalaryDeclarationPort)(this)).Ping(inValue);
            SystemDateTime = retVal.SystemDateTime;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        CheckInteroperabilityResponse SalaryDeclarationPort.CheckInteroperability(CheckInteroperabilityRequest request) {
            return base.Channel.CheckInteroperability(request);
        }

        /// <summary>
        /// UmlautString and SystemDateTime are sent and then overwritten with the values the reply
        /// carries. The return value is UmlautStringIsCorrect; FirstOperandIsCorrect comes back
        /// only as an out parameter.
        /// </summary>
        public bool CheckInteroperability(ref string UmlautString, decimal FirstOperand, decimal SecondOperand, ref System.DateTime SystemDateTime, string MonitoringID, out bool FirstOperandIsCorrect, out decimal AdditionResult, out decimal SubtractionResult) {
            CheckInteroperabilityRequest inValue = new CheckInteroperabilityRequest();
            inValue.UmlautString = UmlautString;
            inValue.FirstOperand = FirstOperand;
            inValue.SecondOperand = SecondOperand;
            inValue.SystemDateTime = SystemDateTime;
            inValue.MonitoringID = MonitoringID;
            CheckInteroperabilityResponse retVal = ((SalaryDeclarationPort)(this)).CheckInteroperability(inValue);
            FirstOperandIsCorrect = retVal.FirstOperandIsCorrect;
            UmlautString = retVal.UmlautString;
            // These let the caller check the results against local arithmetic. For example,
            // operands 10.5 and 2.25 should give 12.75 and 8.25.
            AdditionResult = retVal.AdditionResult;
            SubtractionResult = retVal.SubtractionResult;
            SystemDateTime = retVal.SystemDateTime;
            return retVal.UmlautStringIsCorrect;
        }
    }
}

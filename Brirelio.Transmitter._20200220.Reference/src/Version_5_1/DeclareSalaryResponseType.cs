#pragma warning disable 1591

namespace GalneLor.Lohn.Version_5_1 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlRootAttribute("DeclareSalaryResponse", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DeclareSalaryResponseType : EntityBase<DeclareSalaryResponseType>
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ResponseContextType ResponseContext {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string JobKey {get;set;}
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ResponseContextType : EntityBase<ResponseContextType>
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public UserAgentType UserAgent {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string InstitutionName {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime TransmissionDate {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string DeclarationID {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string ResponseID {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string RequestID {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public EmptyType TestCase {get;set;}
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlRootAttribute("GetStatusFromDeclareSalary", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetStatusFromDeclareSalaryType : EntityBase<GetStatusFromDeclareSalaryType>
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public RequestContextType RequestContext {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string JobKey {get;set;}
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.Xml.Serialization.XmlRootAttribute("GetStatusFromDeclareSalaryResponse", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationServiceTypes", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SalaryDeclarationStatusResponseType : EntityBase<SalaryDeclarationStatusResponseType>
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ResponseContextType ResponseContext {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public PlausibilityStateType PlausibilityState {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool JobFinished {get;set;}
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PlausibilityStateType : EntityBase<PlausibilityStateType>
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Plausible", typeof(PlausibleNotificationsType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ValidityPlausibilityChecking", typeof(EmptyType), Order=0)]
        public object Item {get;set;}
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PlausibleNotificationsType : EntityBase<PlausibleNotificationsType>
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        public System.Collections.Generic.List<NotificationType> Warning {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        public System.Collections.Generic.List<NotificationType> Info {get;set;}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public JobStateType JobState {get;set;}
    }
}

#pragma warning restore 1591

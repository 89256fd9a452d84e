namespace GalneLor.Lohn.Version_5_1 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FAKCAFReducedDeclareMonthTotalSalaryResultType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FAK-CAF-DeclareMonthTotalSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class FAKCAFDeclareMonthTotalSalaryResultType: EntityBase<FAKCAFDeclareMonthTotalSalaryResultType>
    {
        
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        public System.Collections.Generic.List<NotificationType> Warning
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
        public System.Collections.Generic.List<NotificationType> Info
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CompletionReleaseIsMissing", typeof(FAKCAFMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("NotSupported", typeof(FAKCAFMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(FAKCAFProcessingType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(FAKCAFDeclareMonthTotalSuccessType), Order=2)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public System.Object Item
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType26 ItemElementName
        {
            get;
            set;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FAK-CAF-ReducedDeclareMonthTotalSalaryResultType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class FAKCAFReducedDeclareMonthTotalSalaryResultType: FAKCAFDeclareMonthTotalSalaryResultType
    {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FAK-CAF-ReducedDialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class FAKCAFReducedDialogType: FAKCAFDialogType
    {
    }
}

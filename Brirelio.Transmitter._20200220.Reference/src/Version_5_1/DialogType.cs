namespace GalneLor.Lohn.Version_5_1 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReducedDialogType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class DialogType: EntityBase<DialogType>
    {
        
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AHV-AVS", typeof(AHVAVSDialogType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("BVG-LPP", typeof(BVGLPPDialogType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("FAK-CAF", typeof(FAKCAFDialogType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("KTG-AMC", typeof(KTGAMCDialogType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Statistic", typeof(StatisticDialogType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Tax", typeof(TaxDialogType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("TaxAtSource", typeof(TaxAtSourceDialogType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("TaxCrossborder", typeof(TaxAtSourceDialogType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("UVG-LAA", typeof(UVGLAADialogType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("UVGZ-LAAC", typeof(UVGZLAACDialogType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("UnemploymentCertificate", typeof(TaxDialogType), Order=0)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public System.Object Item
        {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType27 ItemElementName
        {
            get;
            set;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSReducedDialogType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-DialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class AHVAVSDialogType: EntityBase<AHVAVSDialogType>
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
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("NotSupported", typeof(AHVAVSMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(AHVAVSProcessingType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(AHVAVSSuccessDialogType), Order=2)]
        public System.Object Item
        {
            get;
            set;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-ReducedDialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class AHVAVSReducedDialogType: AHVAVSDialogType
    {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BVGLPPReducedDialogType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="BVG-LPP-DialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class BVGLPPDialogType: EntityBase<BVGLPPDialogType>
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
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("NotSupported", typeof(BVGLPPMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(BVGLPPProcessingType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(BVGLPPSuccessDialogType), Order=2)]
        public System.Object Item
        {
            get;
            set;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="BVG-LPP-ReducedDialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class BVGLPPReducedDialogType: BVGLPPDialogType
    {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FAKCAFReducedDialogType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FAK-CAF-DialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class FAKCAFDialogType: EntityBase<FAKCAFDialogType>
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
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("NotSupported", typeof(FAKCAFMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(FAKCAFProcessingType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(FAKCAFSuccessDialogType), Order=2)]
        public System.Object Item
        {
            get;
            set;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KTGAMCReducedDialogType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="KTG-AMC-DialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class KTGAMCDialogType: EntityBase<KTGAMCDialogType>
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
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("NotSupported", typeof(KTGAMCMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(KTGAMCProcessingType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(KTGAMCSuccessDialogType), Order=2)]
        public System.Object Item
        {
            get;
            set;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="KTG-AMC-ReducedDialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class KTGAMCReducedDialogType: KTGAMCDialogType
    {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StatisticReducedDialogType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class StatisticDialogType: EntityBase<StatisticDialogType>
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
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("NotSupported", typeof(ResultStateBaseType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(StatisticProcessingType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(StatisticSuccessDialogType), Order=2)]
        public System.Object Item
        {
            get;
            set;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class StatisticReducedDialogType: StatisticDialogType
    {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxReducedDialogType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class TaxDialogType: EntityBase<TaxDialogType>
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
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("NotSupported", typeof(TaxNotSupportedType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(TaxProcessingType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(TaxSuccessDialogType), Order=2)]
        public System.Object Item
        {
            get;
            set;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class TaxReducedDialogType: TaxDialogType
    {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxAtSourceReducedDialogType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class TaxAtSourceDialogType: EntityBase<TaxAtSourceDialogType>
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
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("NotSupported", typeof(TaxAtSourceMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(TaxAtSourceProcessingType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(TaxAtSourceSuccessDialogType), Order=2)]
        public System.Object Item
        {
            get;
            set;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class TaxAtSourceReducedDialogType: TaxAtSourceDialogType
    {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGLAAReducedDialogType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UVG-LAA-DialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class UVGLAADialogType: EntityBase<UVGLAADialogType>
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
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("NotSupported", typeof(UVGLAAMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(UVGLAAProcessingType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(UVGLAASuccessDialogType), Order=2)]
        public System.Object Item
        {
            get;
            set;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UVG-LAA-ReducedDialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class UVGLAAReducedDialogType: UVGLAADialogType
    {
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGZLAACReducedDialogType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UVGZ-LAAC-DialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class UVGZLAACDialogType: EntityBase<UVGZLAACDialogType>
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
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("NotSupported", typeof(UVGZLAACMinimalResultStateType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(UVGZLAACProcessingType), Order=2)]
        [System.Xml.Serialization.XmlElementAttribute("Success", typeof(UVGZLAACSuccessDialogType), Order=2)]
        public System.Object Item
        {
            get;
            set;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UVGZ-LAAC-ReducedDialogType", Namespace="http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
    public class UVGZLAACReducedDialogType: UVGZLAACDialogType
    {
    }
}

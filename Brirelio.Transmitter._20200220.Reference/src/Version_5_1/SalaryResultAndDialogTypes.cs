namespace GalneLor.Lohn.Version_5_1;

using System.Xml.Serialization;

[System.Xml.Serialization.XmlIncludeAttribute(typeof(ReducedSalaryResultType))]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class SalaryResultType : EntityBase<SalaryResultType> {

    [System.Xml.Serialization.XmlElementAttribute("AHV-AVS", typeof(AHVAVSSalaryResultType), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("BVG-LPP", typeof(BVGLPPSalaryResultType), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("FAK-CAF", typeof(FAKCAFSalaryResultType), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("KTG-AMC", typeof(KTGAMCSalaryResultType), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("Statistic", typeof(StatisticSalaryResultType), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("Tax", typeof(TaxSalaryResultType), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("TaxAtSource", typeof(TaxAtSourceSalaryResultType), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("TaxCrossborder", typeof(TaxCrossborderSalaryResultType), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("UVG-LAA", typeof(UVGLAASalaryResultType), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("UVGZ-LAAC", typeof(UVGZLAACSalaryResultType), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("UnemploymentCertificate", typeof(TaxSalaryResultType), Order=0)]
    [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
    public object Item { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemChoiceType24 ItemElementName { get; set; }

}

[System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSReducedSalaryResultType))]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-SalaryResultType", Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class AHVAVSSalaryResultType : EntityBase<AHVAVSSalaryResultType> {

    [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    public System.Collections.Generic.List<NotificationType> Warning { get; set; }

    [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    public System.Collections.Generic.List<NotificationType> Info { get; set; }

    [System.Xml.Serialization.XmlElementAttribute("CompletionReleaseIsMissing", typeof(AHVAVSMinimalResultStateType), Order=2)]
    [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorResponseType), Order=2)]
    [System.Xml.Serialization.XmlElementAttribute("NotSupported", typeof(AHVAVSMinimalResultStateType), Order=2)]
    [System.Xml.Serialization.XmlElementAttribute("Processing", typeof(AHVAVSProcessingType), Order=2)]
    [System.Xml.Serialization.XmlElementAttribute("Success", typeof(AHVAVSSuccessType), Order=2)]
    [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
    public object Item { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemChoiceType14 ItemElementName { get; set; }

}

[System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSSuccessDialogType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSDeclareMonthTotalSuccessType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSSuccessType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSProcessingType))]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(TypeName="AHV-AVS-MinimalResultStateType", Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class AHVAVSMinimalResultStateType : ResultStateBaseType {

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public AHVAVSCustomerIdentificationConsumerType Institution { get; set; }
}

[System.Xml.Serialization.XmlIncludeAttribute(typeof(StatisticSuccessDialogType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxSuccessDialogType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(StatisticSuccessType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(StatisticProcessingType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxAtSourceMinimalResultStateType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxAtSourceSuccessDialogType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxCrossborderResultSuccessType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxAtSourceResultSuccessType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxAtSourceProcessingType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxResultSuccessType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxNotSupportedType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(TaxProcessingType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(BVGLPPMinimalResultStateType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(BVGLPPSuccessDialogType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(BVGLPPSuccessType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(BVGLPPProcessingType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(KTGAMCMinimalResultStateType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(KTGAMCSuccessDialogType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(KTGAMCSuccessType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(KTGAMCProcessingType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGZLAACMinimalResultStateType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGZLAACSuccessDialogType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGZLAACSuccessType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGZLAACProcessingType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGLAAMinimalResultStateType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGLAASuccessDialogType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGLAASuccessType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(UVGLAAProcessingType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FAKCAFMinimalResultStateType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FAKCAFSuccessDialogType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FAKCAFDeclareMonthTotalSuccessType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FAKCAFSuccessType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(FAKCAFProcessingType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSMinimalResultStateType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSSuccessDialogType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSDeclareMonthTotalSuccessType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSSuccessType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(AHVAVSProcessingType))]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class ResultStateBaseType : EntityBase<ResultStateBaseType> {

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public AddresseeContextType AddresseeContext { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticSuccessDialogType : ResultStateBaseType {

    [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
    [System.Xml.Serialization.XmlArrayItemAttribute("DialogMessage", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    public System.Collections.Generic.List<DialogMessageType> DialogMessages { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class DialogMessageType : StoryBaseType {

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string StandardDialogID { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public PreviousType Previous { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public string Title { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(DataType="token", Order=3)]
    public string Description { get; set; }

    [System.Xml.Serialization.XmlElementAttribute("Paragraph", Order=4)]
    public System.Collections.Generic.List<ParagraphType> Paragraph { get; set; }

    [System.Xml.Serialization.XmlElementAttribute("Section", Order=5)]
    public System.Collections.Generic.List<SectionType> Section { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class PreviousType : EntityBase<PreviousType> {

    [System.Xml.Serialization.XmlElementAttribute("RequestStoryID", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("ResponseStoryID", Order=0)]
    [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
    public string Item { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemChoiceType12 ItemElementName { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class ParagraphType : EntityBase<ParagraphType> {

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public short ID { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(DataType="token", Order=1)]
    public string Label { get; set; }

    [System.Xml.Serialization.XmlElementAttribute("Answer", typeof(ParagraphAnswerType), Order=2)]
    [System.Xml.Serialization.XmlElementAttribute("Value", typeof(ParagraphValueType), Order=2)]
    public object Item { get; set; }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string sectionIDRef { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class ParagraphAnswerType : EntityBase<ParagraphAnswerType> {

    [System.Xml.Serialization.XmlElementAttribute("Amount", typeof(AnswerAmountType), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("Boolean", typeof(AnswerBooleanType), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("Date", typeof(AnswerDateType), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("DateTime", typeof(AnswerDateTimeType), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("Double", typeof(AnswerDoubleType), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("Integer", typeof(AnswerIntegerType), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("String", typeof(AnswerStringType), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("YesNoUnknown", typeof(AnswerYesNoUnknownType), Order=0)]
    public object Item { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string Problem { get; set; }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public EmptySimpleType optional { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool optionalSpecified { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class AnswerAmountType : EntityBase<AnswerAmountType> {

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public decimal Default { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DefaultSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public decimal Value { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ValueSpecified { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class AnswerBooleanType : EntityBase<AnswerBooleanType> {

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public bool Default { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DefaultSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public bool Value { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ValueSpecified { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class AnswerDateType : EntityBase<AnswerDateType> {

    [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=0)]
    public System.DateTime Default { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DefaultSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
    public System.DateTime Value { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ValueSpecified { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class AnswerDateTimeType : EntityBase<AnswerDateTimeType> {

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public System.DateTime Default { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DefaultSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public System.DateTime Value { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ValueSpecified { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class AnswerDoubleType : EntityBase<AnswerDoubleType> {

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public double Default { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DefaultSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public double Value { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ValueSpecified { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class AnswerIntegerType : EntityBase<AnswerIntegerType> {

    [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=0)]
    public string Default { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=1)]
    public string Value { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class AnswerStringType : EntityBase<AnswerStringType> {

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string Default { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string Value { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class AnswerYesNoUnknownType : EntityBase<AnswerYesNoUnknownType> {

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public YesNoUnknownType Default { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DefaultSpecified { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public YesNoUnknownType Value { get; set; }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ValueSpecified { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class ParagraphValueType : EntityBase<ParagraphValueType> {

    [System.Xml.Serialization.XmlElementAttribute("Amount", typeof(decimal), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("Boolean", typeof(bool), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("Date", typeof(System.DateTime), DataType="date", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("DateTime", typeof(System.DateTime), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("Double", typeof(double), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("Integer", typeof(string), DataType="integer", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("String", typeof(string), Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("YesNoUnknown", typeof(YesNoUnknownType), Order=0)]
    [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
    public object Item { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemChoiceType13 ItemElementName { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class SectionType : EntityBase<SectionType> {

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string Heading { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(DataType="token", Order=1)]
    public string Description { get; set; }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string sectionID { get; set; }
}

[System.Xml.Serialization.XmlIncludeAttribute(typeof(DialogMessageType))]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/common/20200220/Common")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StoryBaseType : EntityBase<StoryBaseType> {

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public System.DateTime Creation { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string StoryID { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class TaxSuccessDialogType : ResultStateBaseType {

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public CantonAddressType InstitutionCantonID { get; set; }

    [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
    [System.Xml.Serialization.XmlArrayItemAttribute("DialogMessage", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    public System.Collections.Generic.List<DialogMessageType> DialogMessages { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclarationContainer")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticSuccessType : ResultStateBaseType {

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public StatisticProcessType Process { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public StatisticNotification ProcessDescriptions { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public CompanyDescriptionType CompanyDescription { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public StatisticPersonsType Staff { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticNotification : EntityBase<StatisticNotification> {

    [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    public System.Collections.Generic.List<NotificationType> Finished { get; set; }

    [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    public System.Collections.Generic.List<NotificationType> Reject { get; set; }

    [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Notification", Namespace="http://www.brirelio.ch/schema/common/20200220/Common", IsNullable=false)]
    public System.Collections.Generic.List<NotificationType> Info { get; set; }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.brirelio.ch/schema/sd/20200220/SalaryDeclaration")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class StatisticPersonsType : EntityBase<StatisticPersonsType> {

    [System.Xml.Serialization.XmlElementAttribute("Person", Order=0)]
    public System.Collections.Generic.List<StatisticPersonType> Person { get; set; }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public StatisticNotification Descriptions { get; set; }
}

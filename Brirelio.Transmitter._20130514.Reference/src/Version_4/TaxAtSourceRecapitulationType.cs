namespace GalneLor.Lohn.Version_4;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
public partial class TaxAtSourceRecapitulationType : EntityBase<TaxAtSourceRecapitulationType>
{
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public TimePeriodType Period { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public decimal LastTax { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public decimal TaxableEarningCumulative { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public decimal TaxAtSourceCumulative { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public decimal ChurchTaxCumulative { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ChurchTaxCumulativeSpecified { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public decimal TerminationPayCumulative { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TerminationPayCumulativeSpecified { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=6)]
    public decimal SporadicBenefitsCumulative { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SporadicBenefitsCumulativeSpecified { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=7)]
    public decimal OwnershipRightCumulative { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool OwnershipRightCumulativeSpecified { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=8)]
    public decimal BoardOfDirectorsRemunerationCumulative { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool BoardOfDirectorsRemunerationCumulativeSpecified { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=9)]
    public decimal FamilyIncomeCumulative { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool FamilyIncomeCumulativeSpecified { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=10)]
    public decimal ChargesEffectiveCumulative { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ChargesEffectiveCumulativeSpecified { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=11)]
    public decimal ChargesLumpSumCumulative { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ChargesLumpSumCumulativeSpecified { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=12)]
    public EmptyType1 GrantTaxAtSourceCode { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=13)]
    public string WorkDaysCumulativeCH { get; set; }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string lastWorkplaceIDRef { get; set; }
}

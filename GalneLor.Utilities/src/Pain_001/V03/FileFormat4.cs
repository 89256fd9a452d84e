namespace GalneLor.Utilities.Pain_001.V03 {
    using System.Xml.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public enum DocumentType5Code {
        
        /// <remarks/>
        MSIN,
        
        /// <remarks/>
        CNFA,
        
        /// <remarks/>
        DNFA,
        
        /// <remarks/>
        CINV,
        
        /// <remarks/>
        CREN,
        
        /// <remarks/>
        DEBN,
        
        /// <remarks/>
        HIRI,
        
        /// <remarks/>
        SBIN,
        
        /// <remarks/>
        CMCN,
        
        /// <remarks/>
        SOAC,
        
        /// <remarks/>
        DISP,
        
        /// <remarks/>
        BOLD,
        
        /// <remarks/>
        VCHR,
        
        /// <remarks/>
        AROI,
        
        /// <remarks/>
        TSUT,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public enum ChequeDelivery1Code {
        
        /// <remarks/>
        MLDB,
        
        /// <remarks/>
        MLCD,
        
        /// <remarks/>
        MLFA,
        
        /// <remarks/>
        CRDB,
        
        /// <remarks/>
        CRCD,
        
        /// <remarks/>
        CRFA,
        
        /// <remarks/>
        PUDB,
        
        /// <remarks/>
        PUCD,
        
        /// <remarks/>
        PUFA,
        
        /// <remarks/>
        RGDB,
        
        /// <remarks/>
        RGCD,
        
        /// <remarks/>
        RGFA,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.six-interbank-clearing.com/de/pain.001.001.03.ch.02.xsd")]
    public enum CashAccountType4Code {
        
        /// <remarks/>
        CASH,
        
        /// <remarks/>
        CHAR,
        
        /// <remarks/>
        COMM,
        
        /// <remarks/>
        TAXE,
        
        /// <remarks/>
        CISH,
        
        /// <remarks/>
        TRAS,
        
        /// <remarks/>
        SACC,
        
        /// <remarks/>
        CACC,
        
        /// <remarks/>
        SVGS,
        
        /// <remarks/>
        ONDP,
        
        /// <remarks/>
        MGLD,
        
        /// <remarks/>
        NREX,
        
        /// <remarks/>
        MOMA,
        
        /// <remarks/>
        LOAN,
        
        /// <remarks/>
        SLRY,
        
        /// <remarks/>
        ODFT,
    }
}

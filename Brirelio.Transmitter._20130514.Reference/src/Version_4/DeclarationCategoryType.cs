namespace GalneLor.Lohn.Version_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.brirelio.ch/schema/sd/20130514/SalaryDeclaration")]
    public class DeclarationCategoryType : EntityBase<DeclarationCategoryType> {
        
        private DeclarationCategoryDetailEntryType entryField;
        
        private DeclarationCategoryDetailMutationType[] mutationField;
        
        private DeclarationCategoryDetailWithdrawalType withdrawalField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DeclarationCategoryDetailEntryType Entry {
            get {
                return this.entryField;
            }
            set {
                this.entryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Mutation", Order=1)]
        public DeclarationCategoryDetailMutationType[] Mutation {
            get {
                return this.mutationField;
            }
            set {
                this.mutationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public DeclarationCategoryDetailWithdrawalType Withdrawal {
            get {
                return this.withdrawalField;
            }
            set {
                this.withdrawalField = value;
            }
        }
    }
}

namespace IxRetail.Namespace {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("AmountType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class AmountType {
        
        private decimal valueField;
        
        private string actionField;
        
        private string currencyField;
        
        private decimal foreignAmountField;
        
        private bool foreignAmountFieldSpecified;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("Action")]
        public string Action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("Currency")]
        public string Currency {
            get {
                return this.currencyField;
            }
            set {
                this.currencyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("ForeignAmount")]
        public decimal ForeignAmount {
            get {
                return this.foreignAmountField;
            }
            set {
                this.foreignAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForeignAmountSpecified {
            get {
                return this.foreignAmountFieldSpecified;
            }
            set {
                this.foreignAmountFieldSpecified = value;
            }
        }
    }
}

namespace IxRetail.Namespace {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("LayawayType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class LayawayType : SaleType {
        
        private string orderTypeField;
        
        private string accountNumberField;
        
        private decimal depositField;
        
        private bool depositFieldSpecified;
        
        private string statusField;
        
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("OrderType", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string OrderType {
            get {
                return this.orderTypeField;
            }
            set {
                this.orderTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AccountNumber")]
        public string AccountNumber {
            get {
                return this.accountNumberField;
            }
            set {
                this.accountNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Deposit")]
        public decimal Deposit {
            get {
                return this.depositField;
            }
            set {
                this.depositField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DepositSpecified {
            get {
                return this.depositFieldSpecified;
            }
            set {
                this.depositFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("Status", Namespace="http://www.datavantagecorp.com/xstore/", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }
}

namespace IxRetail.Namespace {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("TenderExchangeType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class TenderExchangeType {
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<LineItemType> lineItemField;
        
        [System.Xml.Serialization.XmlElementAttribute("LineItem")]
        public System.Collections.ObjectModel.Collection<LineItemType> LineItem {
            get {
                return this.lineItemField;
            }
            private set {
                this.lineItemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineItemSpecified {
            get {
                return LineItem.Count != 0;
            }
        }
        
        public TenderExchangeType() {
            this.lineItemField = new System.Collections.ObjectModel.Collection<LineItemType>();
        }
    }
}

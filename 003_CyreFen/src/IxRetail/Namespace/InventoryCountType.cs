namespace IxRetail.Namespace
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.DataAnnotations;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("InventoryCountType", Namespace = "http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class InventoryCountType {
        
        [System.Xml.Serialization.XmlElementAttribute("CountID")]
        public string CountId {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CountType")]
        public string CountType {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CountStatus")]
        public string CountStatus {
            get;
            set;
        }
    }
}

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
    [System.Xml.Serialization.XmlTypeAttribute("POSLogControlTransactionType", Namespace = "http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class PosLogControlTransactionType {
        
        [System.Xml.Serialization.XmlElementAttribute("OperatorID")]
        public string OperatorId {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AssignTill", Namespace="http://www.datavantagecorp.com/xstore/")]
        public Xstore.AssignTill AssignTill {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AttachTill", Namespace="http://www.datavantagecorp.com/xstore/")]
        public Xstore.AttachTill AttachTill {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RemoveTill", Namespace="http://www.datavantagecorp.com/xstore/")]
        public Xstore.RemoveTill RemoveTill {
            get;
            set;
        }
    }
}

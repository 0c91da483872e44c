namespace IxRetail.Namespace
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.DataAnnotations;
    using System.Xml.Serialization;
    using System.Collections.ObjectModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("PoslogCustomerType", Namespace = "http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class PoslogCustomerType {
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("Name")]
        public string Name {
            get;
            set;
        }
        
        [System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings=true)]
        [System.Xml.Serialization.XmlElementAttribute("ActiveFlag")]
        public bool ActiveFlag {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Address")]
        public PoslogAddressType Address {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TelephoneNumber")]
        public string TelephoneNumber {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("eMail")]
        public string EMail {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AccountNumber")]
        public string AccountNumber {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CustomerID", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string CustomerId {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AlternateKey")]
        public System.Collections.ObjectModel.Collection<PoslogAlternateKeyType> AlternateKey {
            get {
                return _alternateKey;
            }
            private set {
                _alternateKey = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AlternateKeySpecified {
            get {
                return (this.AlternateKey.Count != 0);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private System.Collections.ObjectModel.Collection<PoslogAlternateKeyType> _alternateKey;
        
        public PoslogCustomerType()
        {
            this._alternateKey = new System.Collections.ObjectModel.Collection<PoslogAlternateKeyType>();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("PoslogAlternateKeyType", Namespace = "http://www.nrf-arts.org/IXRetail/namespace/")]
    public partial class PoslogAlternateKeyType {
        
        [System.Xml.Serialization.XmlElementAttribute("AlternateID")]
        public string AlternateId {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("TypeCode")]
        public string TypeCode {
            get;
            set;
        }
    }
}

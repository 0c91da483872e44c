namespace IxRetail.Namespace {
    using System.Xml.Serialization;
    using System.Collections.ObjectModel;
    using Xstore;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class RetailTransactionType {
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private Collection<PosTransactionPropertiesType> _posTransactionProperties;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private Collection<LineItemType> _lineItem;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        private Collection<TotalType> _total;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OrganizationID", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string OrganizationId { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RetailStoreID")]
        public string RetailStoreId { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("WorkstationID")]
        public string WorkstationId { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TillID")]
        public string TillId { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CashDrawerID", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string CashDrawerId { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SequenceNumber")]
        public string SequenceNumber { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime BusinessDayDate { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BusinessDayDateSpecified { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="dateTime")]
        public System.DateTime BeginDateTime { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BeginDateTimeSpecified { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="dateTime")]
        public System.DateTime EndDateTime { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndDateTimeSpecified { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OperatorID")]
        public string OperatorId { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CurrencyCode")]
        public string CurrencyCode { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FiscalNumber", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string FiscalNumber { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DeviceId", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string DeviceId { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FiscalSessionNumber", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string FiscalSessionNumber { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PosTransactionProperties", Namespace="http://www.datavantagecorp.com/xstore/")]
        public Collection<PosTransactionPropertiesType> PosTransactionProperties {
            get {
                return this._posTransactionProperties;
            }
            private set {
                this._posTransactionProperties = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PosTransactionPropertiesSpecified {
            get {
                return this.PosTransactionProperties.Count != 0;
            }
        }
        
        /// <remarks/>
        public RetailTransactionType()
        {
            this._posTransactionProperties = new Collection<PosTransactionPropertiesType>();
            this._lineItem = new Collection<LineItemType>();
            this._total = new Collection<TotalType>();
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LineItem")]
        public Collection<LineItemType> LineItem {
            get {
                return this._lineItem;
            }
            private set {
                this._lineItem = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineItemSpecified {
            get {
                return this.LineItem.Count != 0;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Total")]
        public Collection<TotalType> Total {
            get {
                return this._total;
            }
            private set {
                this._total = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalSpecified {
            get {
                return this.Total.Count != 0;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RoundedTotal")]
        public decimal RoundedTotal { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RoundedTotalSpecified { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Customer")]
        public PoslogCustomerType Customer { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CustomerAccount")]
        public CustomerAccountType CustomerAccount { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EmployeeSaleId", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string EmployeeSaleId { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TransactionLink")]
        public TransactionLinkType TransactionLink { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PostVoidReasonCode", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string PostVoidReasonCode { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TransCancelReasonCode", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string TransCancelReasonCode { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PostVoidComment", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string PostVoidComment { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FlightInformation", Namespace="http://www.datavantagecorp.com/xstore/")]
        public FlightInformation FlightInformation { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("Version")]
        public string Version { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("TypeCode")]
        public string TypeCode { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("TransactionStatus")]
        public string TransactionStatus { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class TotalType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("TotalType")]
        public string TotalTypeProperty { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class CustomerAccountType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LoyaltyAccount")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public LoyaltyAccountType LoyaltyAccount { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class LoyaltyAccountType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LoyaltyAccountID")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string LoyaltyAccountId { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("TypeCode")]
        public string TypeCode { get; set; }
    }
}

namespace IxRetail.Namespace {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "2.1.1183.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("LineItemType", Namespace="http://www.nrf-arts.org/IXRetail/namespace/")]
    public class LineItemType {
        
        private string sequenceNumberField;
        
        private System.DateTime beginDateTimeField;
        
        private bool beginDateTimeFieldSpecified;
        
        private System.DateTime endDateTimeField;
        
        private bool endDateTimeFieldSpecified;
        
        private IxRetail.Namespace.LayawayType layawayField;
        
        private IxRetail.Namespace.PreviousLayawayType previousLayawayField;
        
        private IxRetail.Namespace.PreviousCustomerOrderType previousCustomerOrderField;
        
        private IxRetail.Namespace.CustomerOrderForDeliveryType customerOrderForDeliveryField;
        
        private IxRetail.Namespace.CustomerOrderForPickupType customerOrderForPickupField;
        
        private IxRetail.Namespace.ReturnType returnField;
        
        private IxRetail.Namespace.SaleForDeliveryType saleForDeliveryField;
        
        private IxRetail.Namespace.SaleType saleField;
        
        private IxRetail.Namespace.ExchangeType exchangeField;
        
        private IxRetail.Namespace.TenderType tenderField;
        
        private Xstore.Coupon couponField;
        
        private Xstore.TransactionDeal transactionDealField;
        
        private string documentTypeField;
        
        private string documentIdField;
        
        private string seriesIdField;
        
        private string activityCodeField;
        
        private string lineNumberField;
        
        private string itemIDField;
        
        private decimal quantityShippedField;
        
        private bool quantityShippedFieldSpecified;
        
        private string serialNumbersField;
        
        private string enteredItemIDField;
        
        private string typeCodeField;
        
        private decimal actualCountField;
        
        private bool actualCountFieldSpecified;
        
        private decimal expectedCountField;
        
        private bool expectedCountFieldSpecified;
        
        private decimal postedCountField;
        
        private bool postedCountFieldSpecified;
        
        private SaleLineItemType saleLineItemField;
        
        private string recordCreationTypeField;
        
        private string statusCodeField;
        
        private IxRetail.Namespace.ItemAccountModifierType itemAccountModifierField;
        
        private IxRetail.Namespace.TaxType taxField;
        
        private IxRetail.Namespace.DiscountType discountField;
        
        private decimal quantityOrderedField;
        
        private bool quantityOrderedFieldSpecified;
        
        private decimal quantityReceivedField;
        
        private bool quantityReceivedFieldSpecified;
        
        private string cartonNumberField;
        
        private string lineItemNumberField;
        
        private string descriptionField;
        
        private IxRetail.Namespace.PaymentOnAccountType paymentOnAccountField;
        
        private string entryMethodField;
        
        private bool voidFlagField;
        
        private bool voidFlagFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("SequenceNumber")]
        public string SequenceNumber {
            get {
                return this.sequenceNumberField;
            }
            set {
                this.sequenceNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BeginDateTime", DataType="dateTime")]
        public System.DateTime BeginDateTime {
            get {
                return this.beginDateTimeField;
            }
            set {
                this.beginDateTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BeginDateTimeSpecified {
            get {
                return this.beginDateTimeFieldSpecified;
            }
            set {
                this.beginDateTimeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("EndDateTime", DataType="dateTime")]
        public System.DateTime EndDateTime {
            get {
                return this.endDateTimeField;
            }
            set {
                this.endDateTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndDateTimeSpecified {
            get {
                return this.endDateTimeFieldSpecified;
            }
            set {
                this.endDateTimeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Layaway")]
        public IxRetail.Namespace.LayawayType Layaway {
            get {
                return this.layawayField;
            }
            set {
                this.layawayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PreviousLayaway")]
        public IxRetail.Namespace.PreviousLayawayType PreviousLayaway {
            get {
                return this.previousLayawayField;
            }
            set {
                this.previousLayawayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PreviousCustomerOrder")]
        public IxRetail.Namespace.PreviousCustomerOrderType PreviousCustomerOrder {
            get {
                return this.previousCustomerOrderField;
            }
            set {
                this.previousCustomerOrderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CustomerOrderForDelivery")]
        public IxRetail.Namespace.CustomerOrderForDeliveryType CustomerOrderForDelivery {
            get {
                return this.customerOrderForDeliveryField;
            }
            set {
                this.customerOrderForDeliveryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CustomerOrderForPickup")]
        public IxRetail.Namespace.CustomerOrderForPickupType CustomerOrderForPickup {
            get {
                return this.customerOrderForPickupField;
            }
            set {
                this.customerOrderForPickupField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Return")]
        public IxRetail.Namespace.ReturnType Return {
            get {
                return this.returnField;
            }
            set {
                this.returnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SaleForDelivery")]
        public IxRetail.Namespace.SaleForDeliveryType SaleForDelivery {
            get {
                return this.saleForDeliveryField;
            }
            set {
                this.saleForDeliveryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Sale")]
        public IxRetail.Namespace.SaleType Sale {
            get {
                return this.saleField;
            }
            set {
                this.saleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Exchange")]
        public IxRetail.Namespace.ExchangeType Exchange {
            get {
                return this.exchangeField;
            }
            set {
                this.exchangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Tender")]
        public IxRetail.Namespace.TenderType Tender {
            get {
                return this.tenderField;
            }
            set {
                this.tenderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Coupon", Namespace="http://www.datavantagecorp.com/xstore/")]
        public Xstore.Coupon Coupon {
            get {
                return this.couponField;
            }
            set {
                this.couponField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TransactionDeal", Namespace="http://www.datavantagecorp.com/xstore/")]
        public Xstore.TransactionDeal TransactionDeal {
            get {
                return this.transactionDealField;
            }
            set {
                this.transactionDealField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DocumentType", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string DocumentType {
            get {
                return this.documentTypeField;
            }
            set {
                this.documentTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DocumentId", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string DocumentId {
            get {
                return this.documentIdField;
            }
            set {
                this.documentIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SeriesId", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string SeriesId {
            get {
                return this.seriesIdField;
            }
            set {
                this.seriesIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ActivityCode", Namespace="http://www.datavantagecorp.com/xstore/")]
        public string ActivityCode {
            get {
                return this.activityCodeField;
            }
            set {
                this.activityCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LineNumber")]
        public string LineNumber {
            get {
                return this.lineNumberField;
            }
            set {
                this.lineNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemID")]
        public string ItemId {
            get {
                return this.itemIDField;
            }
            set {
                this.itemIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("QuantityShipped", Namespace="http://www.datavantagecorp.com/xstore/")]
        public decimal QuantityShipped {
            get {
                return this.quantityShippedField;
            }
            set {
                this.quantityShippedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantityShippedSpecified {
            get {
                return this.quantityShippedFieldSpecified;
            }
            set {
                this.quantityShippedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SerialNumbers")]
        public string SerialNumbers {
            get {
                return this.serialNumbersField;
            }
            set {
                this.serialNumbersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("EnteredItemID")]
        public string EnteredItemId {
            get {
                return this.enteredItemIDField;
            }
            set {
                this.enteredItemIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TypeCode")]
        public string TypeCode {
            get {
                return this.typeCodeField;
            }
            set {
                this.typeCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ActualCount")]
        public decimal ActualCount {
            get {
                return this.actualCountField;
            }
            set {
                this.actualCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActualCountSpecified {
            get {
                return this.actualCountFieldSpecified;
            }
            set {
                this.actualCountFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ExpectedCount")]
        public decimal ExpectedCount {
            get {
                return this.expectedCountField;
            }
            set {
                this.expectedCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpectedCountSpecified {
            get {
                return this.expectedCountFieldSpecified;
            }
            set {
                this.expectedCountFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PostedCount")]
        public decimal PostedCount {
            get {
                return this.postedCountField;
            }
            set {
                this.postedCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PostedCountSpecified {
            get {
                return this.postedCountFieldSpecified;
            }
            set {
                this.postedCountFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SaleLineItem")]
        public SaleLineItemType SaleLineItem {
            get {
                return this.saleLineItemField;
            }
            set {
                this.saleLineItemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RecordCreationType")]
        public string RecordCreationType {
            get {
                return this.recordCreationTypeField;
            }
            set {
                this.recordCreationTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StatusCode")]
        public string StatusCode {
            get {
                return this.statusCodeField;
            }
            set {
                this.statusCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemAccountModifier")]
        public IxRetail.Namespace.ItemAccountModifierType ItemAccountModifier {
            get {
                return this.itemAccountModifierField;
            }
            set {
                this.itemAccountModifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Tax")]
        public IxRetail.Namespace.TaxType Tax {
            get {
                return this.taxField;
            }
            set {
                this.taxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Discount")]
        public IxRetail.Namespace.DiscountType Discount {
            get {
                return this.discountField;
            }
            set {
                this.discountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("QuantityOrdered")]
        public decimal QuantityOrdered {
            get {
                return this.quantityOrderedField;
            }
            set {
                this.quantityOrderedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantityOrderedSpecified {
            get {
                return this.quantityOrderedFieldSpecified;
            }
            set {
                this.quantityOrderedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("QuantityReceived")]
        public decimal QuantityReceived {
            get {
                return this.quantityReceivedField;
            }
            set {
                this.quantityReceivedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantityReceivedSpecified {
            get {
                return this.quantityReceivedFieldSpecified;
            }
            set {
                this.quantityReceivedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CartonNumber")]
        public string CartonNumber {
            get {
                return this.cartonNumberField;
            }
            set {
                this.cartonNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LineItemNumber")]
        public string LineItemNumber {
            get {
                return this.lineItemNumberField;
            }
            set {
                this.lineItemNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Description")]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PaymentOnAccount")]
        public IxRetail.Namespace.PaymentOnAccountType PaymentOnAccount {
            get {
                return this.paymentOnAccountField;
            }
            set {
                this.paymentOnAccountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("EntryMethod")]
        public string EntryMethod {
            get {
                return this.entryMethodField;
            }
            set {
                this.entryMethodField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("VoidFlag")]
        public bool VoidFlag {
            get {
                return this.voidFlagField;
            }
            set {
                this.voidFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VoidFlagSpecified {
            get {
                return this.voidFlagFieldSpecified;
            }
            set {
                this.voidFlagFieldSpecified = value;
            }
        }
    }
}
